// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using System;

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
                constraint.ConstrainPoint(tool, ref point);
            }
        }

        /// <summary>The constraint on top, or null.</summary>
        public virtual ToolConstraint Peek()
        {
            return constraints.Count > 0 ? constraints[constraints.Count - 1] : null;
        }

        /// <summary>Takes the constraint on top off the stack and returns it (null when empty).</summary>
        public virtual ToolConstraint Pop()
        {
            ToolConstraint top = Peek();
            if (top != null)
                constraints.RemoveAt(constraints.Count - 1);
            return top;
        }
    }
}
