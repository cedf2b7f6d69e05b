/*
 * Draws the rubber-band preview for ImageTool once at least one point has been placed, inside a
 * GdiXorDrawing scope. For a diagonal rectangle, it connects the start point with the cursor. For
 * a three-point rectangle, the first two clicks fix one edge, and the cursor sets the width
 * perpendicular to it.
 */
using System;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.Graphics2D
{
	public class CursorImage : Cursor
	{
		public CursorImage(CyCore.Tools.Tool Tool) : base(Tool)
		{
		}

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// The cursor position in device coordinates, used as the far corner or line end.
			Point farCorner = viewMap.WCtoDC(point);

			using (var guard = new GdiXorDrawing(graphics))
			{
				ImageTool tool = Tool as ImageTool;
				if (tool != null && tool.Count > 0)
				{
					switch (tool.Type)
					{
						case CyCore.Tools.ToolRectangle.RectType.DiagonalRect:
							{
								Point startCorner = viewMap.WCtoDC(tool.StartPoint);
								guard.DrawRectangle(startCorner, farCorner);
								break;
							}
						case CyCore.Tools.ToolRectangle.RectType.ThreePoints:
							{
								// After one click, only the first edge from the start point to the
								// cursor is shown.
								if (tool.Count == 1)
								{
									Point startPoint = viewMap.WCtoDC(tool.StartPoint);
									Point secondPoint = viewMap.WCtoDC(point);
									guard.DrawLine(startPoint, secondPoint);
								}
								if (tool.Count == 2)
								{
									Vector2 start = new Vector2(tool.Points[0].x, tool.Points[0].y);
									Vector2 second = new Vector2(tool.Points[1].x, tool.Points[1].y);
									Vector2 third = new Vector2(point.x, point.y);

									Vector2 sec = second.Subtracted(start);
									Vector2 normal;
									// The normal's direction flips with the side of the first edge
									// the cursor is on.
									if (third.OnLeftSide(start, second))
										normal = sec.PerpendicularedRight();
									else
										normal = sec.Perpendiculared();
									normal.Normalize();

									// A line through the cursor along the normal meets the first
									// edge. The cursor's distance to that meeting point is the
									// rectangle's width: with edge (0,0)-(4,0) and cursor (1,2),
									// the width is 2.
									Vector2 fourth = third.AddedToPoint(1, normal);
									var intersectionResult = Intersection2.IntersectionTwoLines(start, second, third, fourth);
									if (intersectionResult.Hit)
									{
										double distance = third.Subtracted(intersectionResult.IntersectionPoint).Length;
										third = second.AddedToPoint(distance, normal.Inverted());
										fourth = start.AddedToPoint(distance, normal.Inverted());

										// The four corners run start, second, third, fourth, and
										// are mapped to device points with z set to 0.
										Point wStart = viewMap.WCtoDC(new Vector3(start.x, start.y, 0));
										Point wEnd = viewMap.WCtoDC(new Vector3(second.x, second.y, 0));
										guard.DrawLine(wStart, wEnd);

										wStart = viewMap.WCtoDC(new Vector3(second.x, second.y, 0));
										wEnd = viewMap.WCtoDC(new Vector3(third.x, third.y, 0));
										guard.DrawLine(wStart, wEnd);

										wStart = viewMap.WCtoDC(new Vector3(third.x, third.y, 0));
										wEnd = viewMap.WCtoDC(new Vector3(fourth.x, fourth.y, 0));
										guard.DrawLine(wStart, wEnd);

										wStart = viewMap.WCtoDC(new Vector3(fourth.x, fourth.y, 0));
										wEnd = viewMap.WCtoDC(new Vector3(start.x, start.y, 0));
										guard.DrawLine(wStart, wEnd);
									}
								}
								break;
							}
					}
				}
			}
		}
	}
}
