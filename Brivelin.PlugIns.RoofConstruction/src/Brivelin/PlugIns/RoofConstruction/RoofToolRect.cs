/*
 * A rectangle tool. Once the base ToolRectangle has collected two corner points, it builds a
 * closed four-point outline from them and hands it to RoofInsertion.Insert. TransferPoint acts
 * only when the base reports Finished and passes every other result through unchanged.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>Draws a roof over a rectangle given by two opposite corners.</summary>
	public class RoofToolRect : ToolRectangle
	{
		public RoofToolRect(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Standard)
		{
			// When the base leaves cursor null, a default one is created.
			if (this.cursor == null)
				CreateDefaultCursor();
		}

		protected override Result TransferPoint(Vector3 point)
		{
			Result result = base.TransferPoint(point);
			if (result != Result.Finished)
				return result;
			// count is reset to 0 before the outline is built. The last two entries in Points are
			// the corners used.
			count = 0;
			Vector3 p1 = Points[Points.Count - 2];
			Vector3 p2 = Points[Points.Count - 1];
			// The rectangle lies at the height of the first corner.
			Poly3 outline = new Poly3();
			// The corners go around the rectangle: corners (0,0) and (4,3) give (0,0), (4,0),
			// (4,3), (0,3).
			outline.Points.Add(new Vector3(p1.x, p1.y, p1.z));
			outline.Points.Add(new Vector3(p2.x, p1.y, p1.z));
			outline.Points.Add(new Vector3(p2.x, p2.y, p1.z));
			outline.Points.Add(new Vector3(p1.x, p2.y, p1.z));
			outline.Closed = true;
			RoofInsertion.Insert(document, foil, undoText, outline);
			return Result.Finished;
		}
	}
}
