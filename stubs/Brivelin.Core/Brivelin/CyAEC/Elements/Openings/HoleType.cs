// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The kinds of holes. A hole in a wall and one in a ceiling each go by several names.</summary>
    public enum HoleType
    {
        HoleWall,
        HoleCeiling,
        OPENING = HoleWall,
        SKYLIGHT = HoleCeiling,
        Wall = HoleWall,
        Ceiling = HoleCeiling,
        floor = HoleCeiling,
        eOpeningNotch
    }
}
