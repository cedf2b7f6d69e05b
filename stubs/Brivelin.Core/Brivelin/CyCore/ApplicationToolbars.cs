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
        // The group of view toggles (016's ceiling on/off, as 004's cladding toggle) is on the standard toolbar.
        ModifyGroup = ToolbarStandard,
        ToolbarWindow,
        ToolbarView3D,
        View3D = ToolbarView3D,
        Views = ToolbarView3D,
        ToolbarTaskbar,
        ToolbarSimplePlugIn,
    }
}
