// vim: set noet ts=4 sw=4 ai fo=croql ru:
namespace Brivelin.PlugIns.Quantities
{
    #region QuantitiesType
    /// <summary>
    /// Kind of quantity measured.
    /// </summary>
    public enum QuantitiesType
    {
        Length,
        Area,
        Volume,
        Section
    }
    #endregion
}
