namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// Represents the interface that allows to access the plant parts list.
    /// </summary>
    public interface IPlantPartsList
    {
        #region Public Properties

        /// <summary> Gets a value indicating to which part list will be added.</summary>
        PlantPartsList PartsList
        {
            // The parts list that the implementer adds its items to.
            get;
        }

        #endregion
    }
}
