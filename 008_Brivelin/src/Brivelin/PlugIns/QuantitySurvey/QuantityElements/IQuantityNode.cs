namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
    /// <summary>
    /// An element type whose quantities the survey lists (the entries of QuantitySurvey.GetElementList).
    /// </summary>
    public interface IQuantityNode
    {
    }
}
