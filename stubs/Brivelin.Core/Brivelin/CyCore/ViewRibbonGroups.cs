// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>The groups of the View ribbon tab.</summary>
    public enum ViewRibbonGroups
    {
        ViewType,
        Visibility,
    }
}
