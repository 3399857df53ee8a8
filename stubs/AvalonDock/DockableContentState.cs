// Stand-in for AvalonDock 1.x, outside code that no package registry serves: the states of a
// dockable panel that the designer names.
namespace AvalonDock
{
    public enum DockableContentState
    {
        Docked,
        Floating,
        AutoHidden,
        Hidden,
    }
}
