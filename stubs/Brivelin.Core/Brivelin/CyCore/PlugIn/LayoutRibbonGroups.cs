// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>The groups of the layout ribbon tab.</summary>
    public enum LayoutRibbonGroups
    {
        Basic,
        Categories,
    }
}
