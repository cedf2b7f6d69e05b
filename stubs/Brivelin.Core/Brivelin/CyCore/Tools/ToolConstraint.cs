// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
	/// <summary>Bends a point handed to a tool (onto a grid, a line ...).</summary>
	public abstract class ToolConstraint
	{
		/// <summary>Bends the point handed to the tool; true when it was changed.</summary>
		public abstract bool ConstrainPoint(Tool tool, ref Vector3 point);
	}
}
