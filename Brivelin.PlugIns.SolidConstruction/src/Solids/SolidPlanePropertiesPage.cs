namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a cutting plane node of the CSG tree.
    /// </summary>
    public class SolidPlanePropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidPlanePropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
