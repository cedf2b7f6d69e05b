// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>The constraint of a tool that picks an object: the point goes onto the object under the cursor.</summary>
    public class ToolConstraintChooseObject : ToolConstraint
    {
        public override bool ConstrainPoint(Tool tool, ref Vector3 point)
        {
            return true;
        }
    }
}
