// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The groups of the edit ribbon tab.</summary>
    public enum EditRibbonGroups
    {
        Arrange,
        Modify,
        Off,
        Segments,
    }
}
