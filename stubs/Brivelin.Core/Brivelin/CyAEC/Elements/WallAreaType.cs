// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>
    /// Which area of a wall is measured: the outside (contact) area or the inside structural (surface) area. Two
    /// spellings of one kind are one value; the order puts Outside and InsideStru where ToString finds them (007
    /// names strip foundation areas "strWallArea" + the name).
    /// </summary>
    public enum WallAreaType
    {
        ContactArea,
        Outside = ContactArea,
        InsideStru,
        SurfaceArea = InsideStru
    }
}
