namespace Brivelin.PlugIns.SolarPlants.Plants
{
    using System;

    /// <summary>
    /// The types of roofs.
    /// </summary>
    [Flags]
    public enum RoofType
    {
        /// <summary>
        /// The pitch roof.
        /// </summary>
        PitchRoof = 1,

        /// <summary>
        /// The gable roof.
        /// </summary>
        GableRoof = 2,

        /// <summary>
        /// The flat roof.
        /// </summary>
        FlatRoof = 4,

        /// <summary>
        /// The hipped roof.
        /// </summary>
        HippedRoof = 8
    }
}
