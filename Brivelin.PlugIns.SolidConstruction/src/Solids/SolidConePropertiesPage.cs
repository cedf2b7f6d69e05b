namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a cone node of the CSG tree.
    /// </summary>
    public class SolidConePropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidConePropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
