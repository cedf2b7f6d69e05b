namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    using Brivelin.CyCore.Export;
    using Brivelin.CyMath;
    using Brivelin.CyAEC.Elements;
    using Brivelin.PlugIns.SolarPlants.Plants;
    using Brivelin.PlugIns.SolarPlants.Flat;
    
    /// <summary>
    /// Represents the system type.
    /// </summary>
    public enum SystemType
    {
        /// <summary>
        /// The on roof.
        /// </summary>
        OnRoof,

        /// <summary>
        /// The in roof.
        /// </summary>
        InRoof,

        /// <summary>
        /// The flat.
        /// </summary>
        Flat
    }
}
