namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a box node of the CSG tree.
    /// </summary>
    public class SolidBoxPropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidBoxPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
