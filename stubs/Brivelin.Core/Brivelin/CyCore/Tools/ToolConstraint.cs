// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A constraint that a tool applies to the points it takes.</summary>
    public abstract class ToolConstraint
    {
        protected ToolConstraint()
        {
        }

        /// <summary>Moves the point onto the constraint; false when the point cannot be taken.</summary>
        public abstract bool ConstrainPoint(Tool tool, ref Vector3 point);
    }
}
