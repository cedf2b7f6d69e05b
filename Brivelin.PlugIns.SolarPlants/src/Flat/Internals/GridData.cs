namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
    using System;

    /// <summary>
    /// Determines the result information of this field.
    /// </summary>
    [Flags]
    public enum GridFieldResultFlags
    {
        /// <summary>
        /// No valid result
        /// </summary>
        None = 0, 

        /// <summary>
        /// Framework module can be placed in this field.
        /// </summary>
        PlaceModule = 1, 

        /// <summary>
        /// Specifies whether a module can be placed in the field.
        /// </summary>
        Assigned = 2
    }

    /// <summary>
    /// Determines the result infos of the three trays inside a grid cell
    /// </summary>
    [Flags]
    public enum GridNodeResultFlags
    {
        /// <summary>
        /// No valid result.
        /// </summary>
        None = 0, 

        /// <summary>
        /// Tray can be placed.
        /// </summary>
        PlaceTray = 1, 

        /// <summary>
        /// Special sealing tray.
        /// </summary>
        PlaceEndTrayAtStart = 2, 

        /// <summary>
        /// Special sealing tray.
        /// </summary>
        PlaceEndTrayAtEnd = 4, 

        /// <summary>
        /// The move tray left.
        /// </summary>
        MoveTrayLeft = 8, 

        /// <summary>
        /// The move tray right.
        /// </summary>
        MoveTrayRight = 16, 

        /// <summary>
        /// A Profile can be placed here.
        /// </summary>
        PlaceProfile = 32
    }

    /// <summary>
    /// Determines whether the grid field should be managed or whether the field should be ignored.
    /// </summary>
    [Flags]
    public enum GridFieldFlags
    {
        /// <summary>
        /// No flag set
        /// </summary>
        None = 0, 

        /// <summary>
        /// This field is not managed by the module manager.
        /// </summary>
        IgnoreField = 1
    }
}
