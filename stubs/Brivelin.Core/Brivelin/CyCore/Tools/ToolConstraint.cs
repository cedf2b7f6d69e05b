// Stand-in for the program's missing core framework.
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A rule that moves a point a tool takes.</summary>
    public abstract class ToolConstraint
    {
        public abstract Vector3 Constrain(Vector3 point);
    }
}
