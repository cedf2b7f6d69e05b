/*
 * Rubber-band cursor for a ParameterTool once its first point is picked. It only draws in the
 * tool's start view on a construction foil. It marks each corner of the construction frame contour
 * with a small X, skipping the corner at the start point. It also draws a line from the start
 * point that is locked to horizontal or vertical.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
	public class CursorPickFrame : CursorStandard
	{
		/// <summary>
		/// These offsets are half the size of each X mark, in the coordinates passed to
		/// ViewManCtoDC, so each mark spans 0.04 along both axes.
		/// </summary>
		private static readonly Vector2 crossOffsetTopLeft = new Vector2(-0.02, 0.02);
		private static readonly Vector2 crossOffsetTopRight = new Vector2(0.02, 0.02);
		private static readonly Vector2 crossOffsetBottomRight = new Vector2(0.02, -0.02);
		private static readonly Vector2 crossOffsetBottomLeft = new Vector2(-0.02, -0.02);

		public CursorPickFrame(Tool tool): base(tool,CursorType.Simple)
		{
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			if (graphics == null || viewMap == null || point == null)
			{
				return;
			}

			ParameterTool parameterTool = tool as ParameterTool;
			// Nothing is drawn until the tool holds a first point.
			if (parameterTool == null || parameterTool.Count == 0)
			{
				return;
			}

			// Drawing is limited to the view where picking started, so other views show no rubber
			// band.
			if (viewMap != tool.StartViewMap)
			{
				return;
			}

			BViewConstruction viewConstruction = viewMap.ViewFoil as BViewConstruction;
			if (viewConstruction == null)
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

				if (viewMap2D.ViewMan2D == null)
				{
					return;
				}

				Vector2 startPoint = new Vector2(parameterTool.Points[0]);

				foreach (Vector2 contourPoint in viewConstruction.Construction.Frame.Shape.Contour.Points)
				{
					if (!contourPoint.NearEqual(startPoint))
					{
						gdiXorDrawing.DrawLine(viewMap2D.ViewManCtoDC(contourPoint + crossOffsetTopLeft), viewMap2D.ViewManCtoDC(contourPoint + crossOffsetBottomRight));
						gdiXorDrawing.DrawLine(viewMap2D.ViewManCtoDC(contourPoint + crossOffsetBottomLeft), viewMap2D.ViewManCtoDC(contourPoint + crossOffsetTopRight));
					}
				}

				Vector2 endPoint = new Vector2(point);
				Vector2 delta = endPoint - startPoint;

				// The axis with the larger movement wins. Start (0,0) and cursor (5,2) give end
				// (5,0). On a tie such as (3,3) the else branch makes the line vertical, ending at
				// (0,3).
				if (Brivelin.CyMath.Util.Abs(delta.x) > Brivelin.CyMath.Util.Abs(delta.y))
				{
					endPoint.y = startPoint.y;
				}
				else
				{
					endPoint.x = startPoint.x;
				}

				gdiXorDrawing.DrawLine(viewMap2D.ViewManCtoDC(startPoint), viewMap2D.ViewManCtoDC(endPoint));
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
		}
	}
}
