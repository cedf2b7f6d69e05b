namespace Brivelin.PlugIns.SolarPlants.Plants
{
    using System;

    /// <summary>
    /// The directions in which a mounting can be done.
    /// </summary>
    [Flags]
    public enum MountingDirection
    {
        /// <summary>
        /// No direction.
        /// </summary>
        None = 0,

        /// <summary>
        /// The vertical direction.
        /// </summary>
        Vertical = 1,

        /// <summary>
        /// The horizontal direction.
        /// </summary>
        Horizontal = 2
    }
}
