// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Sub-menu of a main-menu that a plug-in menu entry goes into.</summary>
    public enum SubMenuCategories
    {
        DefaultMenu,
        FileMenuRoot,
        FileMenuImport,
        Import = FileMenuImport,
        New,
        ViewMenuRoot,
        ViewMenuUserInterfaceTools,
        View3D_ViewSettings,
        SettingsMenuRoot,
        Output2DFormatsRoot,
        Output3DFormatsRoot,
        OutputBatchRoot,
        OutputCNCRoot,
        OutputReportRoot,
        ReportsLists,
        ReportRoomBook,
        ItemList,
        MenuStatisticTimberList,
        HelpMenuRoot,
        HelpMenuPlugIns,
        PlugIns = HelpMenuPlugIns,
        DocumentDataMgmt,
        SpecialTasks,
    }
}
