// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore.Guides
{
    /// <summary>How far a line guide reaches beyond its points.</summary>
    public enum GuideLineExtensionType
    {
        None,
        Start,
        End,
        Both,
        eHALF, eDOUBLE
    }
}
