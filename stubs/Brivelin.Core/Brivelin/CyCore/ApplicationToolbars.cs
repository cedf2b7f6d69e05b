// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The toolbars of the main window that plug-ins add tools to.</summary>
    public enum ApplicationToolbars
    {
        ToolbarStandard,
        Toolbar = ToolbarStandard,
        Edit,
        ModifyGroup,
        ToolbarWindow,
        ToolbarView3D,
        View3D = ToolbarView3D,
        Views,
        ToolbarTaskbar,
        ToolbarSimplePlugIn,
    }
}
