// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The groups of the building ribbon tabs; the key of a group is the value's name.</summary>
    public enum BuildingRibbonGroups
    {
        RibbonGroupGewendelsConstructionen,
        Home,
        Polygon,
        BuildingRoof,
        BaseBuildingElements
    }
}
