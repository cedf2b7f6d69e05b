// Stand-in for the program's missing core framework.

namespace Brivelin.CyCore.V2D
{
    /// <summary>How the ends of a dimension line are marked.</summary>
    public enum MarginStyle
    {
        LineSimple,
        LineOver,
        LineShortend,
        Arrow
    }
}
