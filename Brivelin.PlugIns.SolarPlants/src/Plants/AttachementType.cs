namespace Brivelin.PlugIns.SolarPlants.Plants
{
    /// <summary>
    /// The Attachment type which defines the roof type
    /// </summary>
    public enum AttachementType
    {
        /// <summary>
        /// The roof installed slanted on a saddle roof
        /// </summary>
        OnRoof,

        /// <summary>
        /// The roof integrated variant
        /// </summary>
        InRoof,

        /// <summary>
        /// The flat roof type
        /// </summary>
        Flat,

        /// <summary>
        /// Flat, on or in roof iffect all mouting groups
        /// </summary>
        All
    }
}
