namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyCore.Export;
    using Brivelin.PlugIns.SolarPlants.Plants;
    using Brivelin.CyCore;
    using Brivelin.PlugIns.SolarPlants.Properties;
    /// <summary>
    /// Represents column names to use in part lists.
    /// </summary>
    enum ColumnName
    {
        /// <summary>
        /// Net amount of an article.
        /// </summary>
        AmountNet,

        Article,

        SinglePrice,

        Price,

        /// <summary>
        /// GUID of the owning element.
        /// </summary>
        ParentGuid
    }
}
