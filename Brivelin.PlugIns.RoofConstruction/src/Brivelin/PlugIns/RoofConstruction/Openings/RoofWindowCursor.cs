using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	/// <summary>The cursor of the roof window tools: the window's outline on the roof (or plain lines off it).</summary>
	public class RoofWindowCursor : CursorStandard
	{
		public RoofWindowCursor(Tool tool) : base(tool, CursorType.LINES)
		{
		}
	}
}
