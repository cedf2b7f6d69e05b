/*
 * Rubber-band cursor for a ParameterTool that already holds two points. In the tool's start view
 * it draws a copy of the segment between those points, shifted sideways to follow the cursor. The
 * result is a line parallel to the picked segment at the cursor's offset.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
	public class CursorPlaceParameter : CursorStandard
	{
		public CursorPlaceParameter(Tool tool) : base(tool, CursorType.Simple)
		{
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			if (graphics == null || viewMap == null || point == null)
			{
				return;
			}

			ParameterTool parameterTool = tool as ParameterTool;
			if (parameterTool == null)
			{
				return;
			}

			if (viewMap != tool.StartViewMap)
			{
				return;
			}

			using (GdiXorDrawing gdiXorDrawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
			{
				ViewMap2D viewMap2D = viewMap as ViewMap2D;
				if (viewMap2D == null)
				{
					return;
				}

				ViewMan2D viewMan2D = viewMap2D.ViewMan2D;
				if (viewMan2D == null)
				{
					return;
				}

				// Points[0] and Points[1] are read without checking Count, so this cursor relies
				// on the tool holding two points before it draws.
				Vector2 start = new Vector2(viewMan2D.WCtoViewManC(parameterTool.Points[0]));
				Vector2 end = new Vector2(viewMan2D.WCtoViewManC(parameterTool.Points[1]));
				Vector2 direction = end.SubtractNormalized(start);
				Vector2 cursorPoint = new Vector2(viewMan2D.WCtoViewManC(point));
				Vector2 normal = direction.Perpendiculared();
				normal.Normalize();

				Line2 line = new Line2(start, end);
				// The segment is moved along its unit normal by the cursor's distance to the line.
				// For example, a cursor 3 units away moves the copy 3 units.
				double distance = line.GetDistanceTo(cursorPoint);
				line.Translate(normal*distance);

				gdiXorDrawing.DrawLine(viewMap2D.ViewManCtoDC(line.p1), viewMap2D.ViewManCtoDC(line.p2));
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
		}
	}
}
