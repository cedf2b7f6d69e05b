// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>A tool that moves an object which snaps to others.</summary>
    public interface ISnapableTool
    {
        ISnapable SnapSource { get; }

        Vector3 RestrictedDir { get; }

        ToolSnapOptions SnapSnapOptions { get; }
    }
}
