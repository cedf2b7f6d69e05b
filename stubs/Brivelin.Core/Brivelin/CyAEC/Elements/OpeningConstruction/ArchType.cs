// Stand-in for the program's missing core framework.
namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The form of an arched casement's top.</summary>
    public enum ArchType
    {
        Centered,
        Pointed,
        ThreeCentered
    }
}
