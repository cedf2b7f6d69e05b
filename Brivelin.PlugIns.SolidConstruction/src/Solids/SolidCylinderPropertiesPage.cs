namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a cylinder node of the CSG tree.
    /// </summary>
    public class SolidCylinderPropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidCylinderPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
