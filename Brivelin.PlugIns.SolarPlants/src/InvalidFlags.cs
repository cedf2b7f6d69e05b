namespace Brivelin.PlugIns.SolarPlants
{
    using System;

    /// <summary>
    /// Identifies the components that are invalid.
    /// </summary>
    [Flags]
    public enum InvalidFlags
    {
        /// <summary>
        /// Nothing is invalid.
        /// </summary>
        No = 0,

        /// <summary>
        /// The rafter distance.
        /// </summary>
        RafterDistance = 1,

        /// <summary>
        /// The snow load.
        /// </summary>
        SnowLoad = 2,

        /// <summary>
        /// The wind load.
        /// </summary>
        WindLoad = 4,

        /// <summary>
        /// The module.
        /// </summary>
        Module = 8,

        /// <summary>
        /// The snow load profile.
        /// </summary>
        SnowLoadProfile = 16,

        /// <summary>
        /// The wind load profile.
        /// </summary>
        WindLoadProfile = 32,

        /// <summary>
        /// The anchors are further apart than the rafters allow.
        /// </summary>
        NotEnoughHookSpace = 64
    }
}
