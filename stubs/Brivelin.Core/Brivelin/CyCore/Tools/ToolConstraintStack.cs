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

        public virtual dynamic Push(params object[] args)
        {
            return null;
        }

        public virtual dynamic Peek(params object[] args)
        {
            return null;
        }

        public virtual dynamic Pop(params object[] args)
        {
            return null;
        }
    }
}
