// Stand-in for the program's missing core framework.
namespace Brivelin.CyCore
{
    /// <summary>Where the pages of properties are shown.</summary>
    public enum DockLocation
    {
        Window,
        Left,
        Right
    }
}
