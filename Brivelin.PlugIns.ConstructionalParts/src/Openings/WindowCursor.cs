using System;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// The cursor of the window tool: it shows the window at the cursor in the wall.
	/// </summary>
	public class WindowCursor : CursorStandard
	{
		/// <summary>
		/// Constructor for WindowCursor
		/// </summary>
		public WindowCursor(Tool tool) : base(tool, CursorType.Standard)
		{
		}
	}
}
