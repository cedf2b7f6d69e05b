namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a sphere node of the CSG tree.
    /// </summary>
    public class SolidSpherePropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidSpherePropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
