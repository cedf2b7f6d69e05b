namespace Brivelin.PlugIns.SolarPlants
{
    using System;

    /// <summary>
    /// The types of roof cladding.
    /// </summary>
    [Flags]
    public enum RoofCladdingType
    {
        /// <summary>
        /// The tile.
        /// </summary>
        Tile = 1,

        /// <summary>
        /// The crown tile.
        /// </summary>
        CrownTile = 2,

        /// <summary>
        /// The trapeze.
        /// </summary>
        Trapeze = 4
    }
}
