namespace Brivelin.PlugIns.SolarPlants.Plants
{
    /// <summary>
    /// Represents a specific type of an assembly system item.
    /// </summary>
    public enum AssemblySystemItemType
    {
        /// <summary>
        /// The profile.
        /// </summary>
        Profile,

        /// <summary>
        /// The clamp.
        /// </summary>
        Clamp,

        /// <summary>
        /// The anchor.
        /// </summary>
        Anchor,

        /// <summary>
        /// The click top anchor.
        /// </summary>
        ClickTopAnchor
    }
}
