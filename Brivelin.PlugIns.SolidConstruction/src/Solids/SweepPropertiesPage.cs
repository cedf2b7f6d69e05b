namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a sweep node of the CSG tree.
    /// </summary>
    public class SweepPropertiesPage : SolidPrimitivePropertiesPage
    {
        public SweepPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
