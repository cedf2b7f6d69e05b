namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a pyramid node of the CSG tree.
    /// </summary>
    public class SolidPyramidPropertiesPage : SolidPrimitivePropertiesPage
    {
        public SolidPyramidPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
