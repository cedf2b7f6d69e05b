using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Tool options control: the options of the move and copy building tools.
	/// </summary>
	public class ToolMoveBuildingOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Constructor for ToolMoveBuildingOptionsControl
		/// </summary>
		public ToolMoveBuildingOptionsControl(Tool parentTool, bool showCopy, bool showMultiple, bool showStories) : base(parentTool)
		{
		}

		/// <summary>
		/// The value shown: DX.
		/// </summary>
		public double CurrentDX { get; set; }

		/// <summary>
		/// The value shown: DY.
		/// </summary>
		public double CurrentDY { get; set; }
	}
}
