using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Tool options control: the options of the extend building tool.
	/// </summary>
	public class ToolExtendBuildingOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Constructor for ToolExtendBuildingOptionsControl
		/// </summary>
		public ToolExtendBuildingOptionsControl(Tool parentTool, bool showCopy, bool showMultiple, bool showStories) : base(parentTool)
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

		/// <summary>
		/// The value shown: DZ.
		/// </summary>
		public double CurrentDZ { get; set; }
	}
}
