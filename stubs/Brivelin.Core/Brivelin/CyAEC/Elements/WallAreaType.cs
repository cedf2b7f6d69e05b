// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements
{
    /// <summary>Which area of a wall is measured.</summary>
    public enum WallAreaType
    {
        ContactArea,
        SurfaceArea,
        Outside,
        InsideStru
    }
}
