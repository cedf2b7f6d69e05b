/*
 * Draws the cursor for the parallel line and polygon tools on top of the base cursor. Once points
 * exist, it previews the offset polygon's edges or the offset line. It then adds a crosshair
 * centred on the cursor. Nothing beyond the base cursor is drawn when the view is not a ViewMan2D.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
	public class CursorParallel : Cursor
	{
		public CursorParallel(Tool tool)
			: base(tool)
		{}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			base.Draw(graphics, viewMap, point);

			ViewMan2D viewMan = viewMap.ViewMan as ViewMan2D;
			if (viewMan == null)
				return;

			Point wCenterDC = viewMap.WCtoDC(point);

			PolyToolParallel polyTool = tool as PolyToolParallel;
			if (polyTool != null && polyTool.Count > 0)
			{
				// Polygon edges are drawn through DrawViewManLines2D with a zero offset, outside
				// the GdiXorDrawing scope.
				DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, polyTool.ParallelPoly.GetEdges());
			}

			using (var guard = new GdiXorDrawing(graphics, lineWidth, lineColor))
			{
				LineToolParallel lineTool = tool as LineToolParallel;
				if (lineTool != null && lineTool.Count > 0)
				{
					// The parallel line is held in view-manager coordinates, so it is mapped to
					// world and then to device points.
					Line3 wLine = viewMan.ViewManCtoWC(lineTool.ParallelLine);
					Point wStart = viewMap.WCtoDC(wLine.p1);
					Point wEnd = viewMap.WCtoDC(wLine.p2);
					guard.DrawLine(wStart, wEnd);
				}

				// The crosshair arms reach 10 device units each way from the cursor, giving
				// 20-unit vertical and horizontal strokes.
				Point pVert1 = new Point(wCenterDC.X, wCenterDC.Y - 10);
				Point pVert2 = new Point(wCenterDC.X, wCenterDC.Y + 10);
				guard.DrawLine(pVert1, pVert2);

				pVert1.X = wCenterDC.X - 10;
				pVert1.Y = wCenterDC.Y;
				pVert2.X = wCenterDC.X + 10;
				pVert2.Y = wCenterDC.Y;
				guard.DrawLine(pVert1, pVert2);
			}
		}
	}
}
