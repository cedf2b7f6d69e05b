using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Tool options control: the options of the extend wall tool.
	/// </summary>
	public class ToolExtendWallControl : ToolOptionsControl
	{
		/// <summary>
		/// Constructor for ToolExtendWallControl
		/// </summary>
		public ToolExtendWallControl(Tool parentTool) : base(parentTool)
		{
		}

		/// <summary>
		/// The value shown: Length.
		/// </summary>
		public double CurrentLength { get; set; }
	}
}
