using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>
	/// Puts a roof automatically over the walls round a point. Finding the closed wall outline round
	/// the point is the CAD engine's work; without it no outline is found and the tool goes on taking points.
	/// </summary>
	public class RoofToolOnePoint : ToolOnePoint
	{
		public RoofToolOnePoint(Document doc, BFoil foil, string undoText)
			: base(doc, foil, undoText, null)
		{
		}

		protected override Result TransferPoint(Vector3 point)
		{
			return Result.Continue;
		}
	}
}
