namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Dialog page for a rotation node of the CSG tree.
    /// </summary>
    public class RotationPropertiesPage : SolidPrimitivePropertiesPage
    {
        public RotationPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
