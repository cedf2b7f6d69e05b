using System;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Trims a wall at the wall it meets.
	/// </summary>
	public class TrimWallTool : ChooseWallTool
	{
		/// <summary>
		/// Constructor for TrimWallTool
		/// </summary>
		public TrimWallTool(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, ChooseType.Wall)
		{
		}
	}
}
