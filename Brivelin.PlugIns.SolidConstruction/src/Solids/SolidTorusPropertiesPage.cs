namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a torus node of the CSG tree.
    /// </summary>
    public class SolidTorusPropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidTorusPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
