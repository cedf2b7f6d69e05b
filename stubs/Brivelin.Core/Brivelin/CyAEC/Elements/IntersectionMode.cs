// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements
{
    /// <summary>How a new wall is joined with the walls it meets.</summary>
    public enum IntersectionMode
    {
        None,
        DirectConnection,
        CleanGeoProps
    }
}
