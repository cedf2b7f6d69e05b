// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
    /// <summary>Which area of a roof is measured.</summary>
    public enum RoofAreaType
    {
        Whole
    }
}
