namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// Identifies the used measurement for an article item.
    /// </summary>
    public enum UnitType
    {
        /// <summary>
        /// The piece.
        /// </summary>
        Piece,

        /// <summary>
        /// The mm 200.
        /// </summary>
        Mm200,

        /// <summary>
        /// The set.
        /// </summary>
        Set,

        /// <summary>
        /// The runningmeters.
        /// </summary>
        RunningMeters,

        /// <summary>
        /// Counted by quantity (pieces).
        /// </summary>
        Quantity = Piece

    }
}
