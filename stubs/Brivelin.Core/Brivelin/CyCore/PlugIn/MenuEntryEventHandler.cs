// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Click on a plug-in's main-menu entry.</summary>
    public delegate void MenuEntryEventHandler(IView activeView, string menuEntry);
}
