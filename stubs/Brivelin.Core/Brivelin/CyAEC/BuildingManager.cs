// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC
{
    public static class BuildingManager
    {
        /// <summary>
        /// Orders buildings by their entry points. The stand-in's buildings have no position, so the
        /// entry point is the base level, then the name.
        /// </summary>
        public static int CompareBuildingEntryPoints(BBuilding building1, BBuilding building2)
        {
            int result = building1.Props.BaseLevel.CompareTo(building2.Props.BaseLevel);
            return result != 0 ? result : string.CompareOrdinal(building1.Props.ObjectName, building2.Props.ObjectName);
        }
    }
}
