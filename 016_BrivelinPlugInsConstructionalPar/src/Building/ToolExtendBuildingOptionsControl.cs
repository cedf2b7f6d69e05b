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
	}
}
