namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for an extrusion node of the CSG tree.
    /// </summary>
    public class ExtrusionPropertiesPage : SolidPrimitivePropertiesPage
    {
        public ExtrusionPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
