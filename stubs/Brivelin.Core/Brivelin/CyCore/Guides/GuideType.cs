// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Guides
{
    /// <summary>The shape of a guide.</summary>
    public enum GuideType
    {
        Line,
        Rectangle,
        Circle,
        Ellipse,
        eFREELINE
    }
}
