// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;

namespace Brivelin.CyCore.Tools
{
    /// <summary>Constraints (guides, angles) that move a tool's point.</summary>
    public class ToolConstraintStack
    {
        /// <summary>Moves the point onto the constraints; constraints need the drawing aids of the views, so the point stays.</summary>
        public void ConstrainPoint(Tool tool, ref Vector3 point)
        {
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
