namespace Brivelin.PlugIns.SolidConstruction.Solids
{
    /// <summary>
    /// Top dialog page of a subtraction solid's properties.
    /// </summary>
    public class SolidSubtractionPropertiesPage : SolidConstructionPropertiesPage
    {
        public SolidSubtractionPropertiesPage(bool preInitialize)
            : base(preInitialize)
        {
        }
    }
}
