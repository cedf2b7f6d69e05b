// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyMath;
using System;

namespace Brivelin.CyCore.Tools
{
    /// <summary>The constraints of a tool; each bends the point in turn, the last pushed first.</summary>
    public class ToolConstraintStack
    {
        private readonly Stack<ToolConstraint> m_constraints = new Stack<ToolConstraint>();

        public void Push(ToolConstraint constraint)
        {
            m_constraints.Push(constraint);
        }

        public void Clear()
        {
            m_constraints.Clear();
        }

        public void ConstrainPoint(Tool tool, ref Vector3 point)
        {
            foreach (ToolConstraint constraint in m_constraints)
                constraint.ConstrainPoint(tool, ref point);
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
