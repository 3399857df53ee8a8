// Stand-in for AvalonDock 1.x, outside code that no package registry serves: the main window's
// docking host, here a plain ContentControl with no docking behaviour.
using System.Windows.Controls;

namespace AvalonDock
{
    public class DockingManager : ContentControl
    {
    }
}
