using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>Draws a roof over a polygon: points until the polygon is closed (or Enter).</summary>
	public class RoofToolPoly : ToolPolygon
	{
		public RoofToolPoly(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, PolyType.Closed)
		{
			if (this.cursor == null)
				CreateDefaultCursor(false);
		}

		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			return result == Result.Finished ? InsertRoof() : result;
		}

		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);
			return result == Result.Finished ? InsertRoof() : result;
		}

		/// <summary>A roof over the polygon taken, if it has an area.</summary>
		private Result InsertRoof()
		{
			if (Poly.Points.Count < 3)
				return Result.Abort;
			Poly3 outline = new Poly3();
			foreach (Vector3 p in Poly.Points)
				outline.Points.Add(new Vector3(p));
			outline.Closed = true;
			Poly.Points.Clear();
			RoofInsertion.Insert(document, foil, undoText, outline);
			return Result.Finished;
		}
	}
}
