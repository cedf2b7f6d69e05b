// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.PlugIn
{
    /// <summary>The groups of the create ribbon tab that construction tools go to.</summary>
    public enum ConstructionRibbonGroups
    {
        Solids,
    }
}
