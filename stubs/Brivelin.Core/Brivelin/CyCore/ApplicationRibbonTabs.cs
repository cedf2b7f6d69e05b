// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The ribbon tabs of the main window that plug-ins add tools to.</summary>
    public enum ApplicationRibbonTabs
    {
        None,
        none = None,
        NOT_SET = None,
        Home,
        Building,
        RibbonBuilding = Building,
        BuildingCreation,
        Create,
        RibbonConstruction = Create,
        Drawing,
        Edit,
        RibbonEdit = Edit,
        Modify,
        Layout,
        RibbonLayout = Layout,
        View,
        Viewing = View,
        RibbonView = View,
        RibbonTerrain,
        // 009's terrain tools go to the window's terrain tab.
        Architectural = RibbonTerrain,
        RibbonHelp,
    }
}
