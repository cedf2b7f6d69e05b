// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.Roof
{
    /// <summary>Which edges of a roof are measured.</summary>
    public enum RoofLengthType
    {
        Drip,
        Ridge,
        Verge,
        Valley,
        Hip,
        Eaves = Drip,
        Water = Drip,
        Border = Verge,
        Crease = Valley
    }
}
