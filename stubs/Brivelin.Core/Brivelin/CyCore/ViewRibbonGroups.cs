// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The groups of the ribbon's view tab.</summary>
    public enum ViewRibbonGroups
    {
        Visibility,
    }
}
