// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>The constraints that move a tool's points, applied bottom to top.</summary>
    public class ToolConstraintStack
    {
        private readonly List<ToolConstraint> constraints = new List<ToolConstraint>();

        public void Push(ToolConstraint constraint)
        {
            constraints.Add(constraint);
        }

        public void Clear()
        {
            constraints.Clear();
        }

        public void ConstrainPoint(Tool tool, ref Vector3 point)
        {
            foreach (ToolConstraint constraint in constraints)
            {
                point = constraint.Constrain(point);
            }
        }
    }
}
