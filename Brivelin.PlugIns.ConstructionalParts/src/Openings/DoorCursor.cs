using System;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// The cursor of the door tool: it shows the door at the cursor in the wall.
	/// </summary>
	public class DoorCursor : CursorStandard
	{
		/// <summary>
		/// Constructor for DoorCursor
		/// </summary>
		public DoorCursor(Tool tool) : base(tool, CursorType.Standard)
		{
		}
	}
}
