using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// The slope tool that the slope command starts by default: a slope by two corners and the
	/// point of the edge it falls from, as the rectangle tool takes them.
	/// </summary>
	public class TerrainFormSlopeTool : TerrainFormSlopeToolRect
	{
		public TerrainFormSlopeTool(Document doc, BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
		}
	}
}
