// Stand-in for the program's missing core framework.

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>The kinds of foundations.</summary>
    public enum FoundationType
    {
        Flat,
        Plate,
        BasePlate = Plate,
        Strip
    }
}
