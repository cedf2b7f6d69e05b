// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Support
{
    /// <summary>The cross sections of supports.</summary>
    public enum SupportType
    {
        Circular,
        Rectangular,
        CIRCULAR_SUPPORT = Circular,
        RECTANGULAR_SUPPORT = Rectangular,
        Typical
    }
}
