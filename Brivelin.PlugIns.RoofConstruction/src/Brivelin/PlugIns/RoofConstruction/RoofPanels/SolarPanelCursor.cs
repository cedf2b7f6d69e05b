using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>The cursor of the solar panel tools: the panel's outline on the roof (or plain lines off it).</summary>
	public class SolarPanelCursor : CursorStandard
	{
		public SolarPanelCursor(Tool tool) : base(tool, CursorType.LINES)
		{
		}
	}
}
