namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
    /// <summary>
    /// An element type whose quantities the survey lists (the entries of QuantitySurvey.GetElementList).
    /// </summary>
    public interface IQuantityNode
    {
        /// <summary>The element type whose quantities the node lists.</summary>
        System.Type Type { get; }

        /// <summary>The name shown for <paramref name="element"/>.</summary>
        string GetName(CyCore.IBaseObject element);
    }
}
