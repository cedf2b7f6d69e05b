using System;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Places a cut-out into a wall.
	/// </summary>
	public class CutOutTool : WallElementTool
	{
		/// <summary>
		/// Constructor for CutOutTool
		/// </summary>
		public CutOutTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 1)
		{
			CreateDefaultCursor();
		}
	}
}
