// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The toolbars of the main window that plug-ins add tools to.</summary>
    public enum ApplicationToolbars
    {
        ToolbarStandard,
        Toolbar = ToolbarStandard,
        // The edit tools (undo, cut, copy, paste, move to foil) sit on the standard toolbar.
        Edit = ToolbarStandard,
        ModifyGroup,
        ToolbarWindow,
        ToolbarView3D,
        View3D = ToolbarView3D,
        Views = ToolbarView3D,
        ToolbarTaskbar,
        ToolbarSimplePlugIn,
    }
}
