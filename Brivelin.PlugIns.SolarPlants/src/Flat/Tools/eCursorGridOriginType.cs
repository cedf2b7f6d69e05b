namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    using Brivelin.CyCore;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyCore.Picks;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyUtil;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.PlugIns.SolarPlants.Flat.Cursors;
    using Brivelin.PlugIns.SolarPlants.PartsList;
    using Brivelin.PlugIns.SolarPlants.Resources;
    using static Brivelin.PlugIns.SolarPlants.Resources.Strings;

    /// <summary>
    /// Identifies the origin type that have to be set by selecting the origin for aligning grids.
    /// </summary>
    internal enum eCursorGridOriginType
    {
        /// <summary>
        /// Indicates that the new origin has to be set.
        /// </summary>
        setOrigin,

        /// <summary>
        /// Indicates that a new rotation point has to be selected.
        /// </summary>
        rotateOrigin
    }
}
