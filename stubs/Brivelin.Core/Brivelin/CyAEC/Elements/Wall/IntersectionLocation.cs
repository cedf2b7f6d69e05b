// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Wall
{
    /// <summary>Where a wall meets another.</summary>
    public enum IntersectionLocation
    {
        None,
        Front,
        Back,
        Inner,
        P1End,
        P2End
    }
}
