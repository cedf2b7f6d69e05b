// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Tools
{
    /// <summary>How a rectangle tool reads its points.</summary>
    public enum RectType
    {
        /// <summary>Two opposite corners of an axis-parallel rectangle.</summary>
        Rectangle,
        /// <summary>A rectangle given by two points.</summary>
        Poly2Pts,
    }
}
