// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The shape of a sill.</summary>
    public enum SillType
    {
        eSOLID,
        eBEVELED
    }
}
