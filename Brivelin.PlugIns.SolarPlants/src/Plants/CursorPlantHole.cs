/*
 * Draws the cursor of a polygon-area tool in both views. In 2D, Draw outlines the polygon that the
 * tool builds from the cursor point and adds a 20-pixel XOR crosshair. In 3D, Draw3D refills the
 * shared visuObject on each call with a crosswire and a polygon oriented toward the camera.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
	public class CursorPlantHole : Cursor
	{
		public CursorPlantHole(Tool tool)
			: this(tool, false)
		{
		}

		public CursorPlantHole(Tool tool, bool show3D)
			: base(tool)
		{
			if (show3D)
			{
				CreateDefaultCursor3D();
			}
			else
			{
				// With the 3D cursor off, the Polygon flag is cleared, so Draw3D empties its
				// geometry and returns without drawing anything.
				drawFlags = CursorDrawingFlags.None;
			}
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			Point devicePoint = viewMap.WCtoDC(point);
			if (Tool is IPolyAreaTool polyAreaTool)
			{
				Lines3D.Clear();
				Poly3 poly = polyAreaTool.CreatePolygon(point);
				if (poly != null)
				{
					Lines3DAddPoly(poly);
					// The zero vector is passed instead of point because the outline was already
					// built from point.
					base.Draw(graphics, viewMap, Vector3.zeroVector);
				}
			}
			using (GdiXorDrawing gdiXorDrawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
			{
				// Each stroke spans 10 pixels on either side of the cursor; at (100,50) the
				// vertical stroke runs from (100,40) to (100,60).
				Point p = new Point(devicePoint.X, devicePoint.Y - 10);
				Point p2 = new Point(devicePoint.X, devicePoint.Y + 10);
				gdiXorDrawing.DrawLine(p, p2);
				p.X = devicePoint.X - 10;
				p.Y = devicePoint.Y;
				p2.X = devicePoint.X + 10;
				p2.Y = devicePoint.Y;
				gdiXorDrawing.DrawLine(p, p2);
			}
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			ViewMap3D viewMap3D = viewMap as ViewMap3D;
			if (viewMap3D == null)
			{
				return;
			}
			if (visuObject == null)
			{
				return;
			}
			visuObject.Lines3D.Clear();
			visuFaces.ClearGeometry();
			if (!FlagSet.AnyFlagsSet(drawFlags, CursorDrawingFlags.Polygon))
			{
				return;
			}
			DrawCrosswire3D(point, null);
			if (Tool is IPolyAreaTool polyAreaTool)
			{
				Poly3 poly = polyAreaTool.CreatePolygon(point);
				if (poly != null)
				{
					Vector3 normal = null;
					if (poly.PointCount >= 3)
					{
						Plane polygonPlane = poly.GetPolygonPlane();
						if (polygonPlane != null)
						{
							normal = polygonPlane.Normal;
							// A positive dot product means the normal points along the view
							// direction, away from the camera, so it is flipped to face the
							// viewer. Polygons with fewer than three points, or without a plane,
							// fall back to +Z.
							if (viewMap3D.Camera.Direction.DotProduct(normal) > 0.0)
							{
								normal.Invert();
							}
						}
					}
					DrawPolygon3D(poly, normal ?? Vector3.unitZ);
				}
			}
			viewMap3D.AddVisuObject(visuObject);
		}
	}
}
