// Stand-in for AvalonDock 1.x, outside code that no package registry serves: the windows that
// float or fly out of the main window, here plain Windows with no docking behaviour.
using System.Windows;

namespace AvalonDock
{
    public class DockableFloatingWindow : Window
    {
    }

    public class DocumentFloatingWindow : Window
    {
    }

    public class FlyoutPaneWindow : Window
    {
    }
}
