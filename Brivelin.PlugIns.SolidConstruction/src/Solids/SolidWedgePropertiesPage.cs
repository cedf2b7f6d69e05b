namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a wedge node of the CSG tree.
    /// </summary>
    public class SolidWedgePropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidWedgePropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
