/*
 * Builds the live preview shown while a stair or landing stair is being drawn. Each update copies
 * the tool's polygon, appends a candidate end point derived from the mouse position, and builds a
 * stair model from it. CreateCursorModel then checks the model and, if the step lines are valid,
 * fills Lines3D with landing and step outlines, the walking line and an end arrow. It also stores
 * a double-sided geometry node as the 3D cursor and records the outlines' bounding box for
 * GetCursorHull. Draw3D only shows visuObject, and only in 3D views.
 */
using System;
using System.Drawing;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements.Stair.StairMath;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Geo3d;

namespace Brivelin.PlugIns.StairConstruction
{
	public class CursorStair: Cursor, ISnapableCursor
	{
		/// <summary>
		/// One id per cursor instance, so every geometry node this cursor builds carries the same
		/// GUID.
		/// </summary>
		private Guid m_guid = Guid.NewGuid();
		/// <summary>
		/// Bounding box of the last successfully built landing and step outlines; GetCursorHull
		/// returns it as a polygon.
		/// </summary>
		private BBox2 mBBox;

		public CursorStair(Tool Tool) : base(Tool) { }

		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// The mouse point is ignored; the base cursor is always drawn at the zero vector.
			base.Draw(graphics, viewMap, Vector3.zeroVector);
		}

		public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
		{
			if (visuObject == null) {
				return;
			}

			ViewMap3D viewMap3 = viewMap as ViewMap3D;
			if (viewMap3 != null) {
				viewMap3.AddVisuObject(visuObject);
			}
		}

		/// <summary>
		/// Same flow as UpdateCursor, but for StairLandingTool, with the model built as a
		/// LandingStaircaseBase of type AscendingStair. Returns false when no valid preview could
		/// be built.
		/// </summary>
		public bool UpdateLandingCursor(Vector3 point)
		{
			// Cleared first so each call starts with empty preview lines, even when it returns
			// false early.
			Lines3D.Clear();

			StairLandingTool stairLandingTool = Tool as StairLandingTool;
			if (stairLandingTool == null) {
				return false;
			}
			if (stairLandingTool.Poly.PointCount <= 0) {
				return false;
			}

			Vector3 lastPoint = new Vector3(stairLandingTool.Poly.Points[stairLandingTool.Poly.PointCount - 1]);
			Vector3 cursorPoint = new Vector3(point);

			// Starts from the stair properties registered for BaseStair, works on their Clone(),
			// and gives them a clone of the tool polygon to extend.
			BaseStairProperties ascendingStair = (BaseStairProperties)(Application.BaseProps.FindBaseProperties(typeof(BaseStair)) as BaseStairProperties).Clone();
			ascendingStair.InputPolygon = stairLandingTool.Poly.Clone() as Poly3;

			// Example: with StairWidth 1.0, minRun is 0.55. A cursor 0.3 from the last point is
			// pushed out to 0.55 along the same direction, and a cursor 2.0 away is taken as is.
			double minRun = 0.55 * ascendingStair.StairWidth;
			double distance = lastPoint.GetDistanceTo(cursorPoint);
			if (distance > minRun) {
				ascendingStair.InputPolygon.Points.Add(cursorPoint);
			} else if (distance > 1E-05) {
				// set 0.55*StairWidth between start and end of stair
				Vector3 minRunOffset = Vector3.Normalize(cursorPoint - lastPoint) * minRun;
				ascendingStair.InputPolygon.Points.Add(lastPoint + minRunOffset);
			} else if (stairLandingTool.Poly.Points.Count == 1) {
				ascendingStair.InputPolygon.Points.Add(lastPoint + new Vector3(0.0, 1.0, 0.0)); // direction north
			} else {
				return false;
			}
			ascendingStair.InputMode = stairLandingTool.Mode;

			var stairBase = new LandingStaircaseBase(ascendingStair, eStairType.AscendingStair);
			return CreateCursorModel(ascendingStair, stairBase);
		}

		/// <summary>
		/// Preview for StairTool, with the model built by BaseStair.NewStairModel. Returns false if
		/// the tool is not a StairTool, its polygon is empty, or no valid model results.
		/// </summary>
		public bool UpdateCursor(Vector3 point)
		{
			Lines3D.Clear();

			StairTool stairTool = Tool as StairTool;
			if (stairTool == null) {
				return false;
			}
			if (stairTool.Poly.PointCount <= 0) {
				return false;
			}

			Vector3 lastPoint = new Vector3(stairTool.Poly.Points[stairTool.Poly.PointCount - 1]);
			Vector3 cursorPoint = new Vector3(point);

			BaseStairProperties ascendingStair = (BaseStairProperties)(Application.BaseProps.FindBaseProperties(typeof(BaseStair)) as BaseStairProperties).Clone();
			ascendingStair.InputPolygon = stairTool.Poly.Clone() as Poly3;

			double minRun = 0.55 * ascendingStair.StairWidth;
			double distance = lastPoint.GetDistanceTo(cursorPoint);
			if (distance > minRun) {
				ascendingStair.InputPolygon.Points.Add(cursorPoint);
			} else if (distance > 1E-05) {
				// set 0.55*StairWidth between start and end of stair
				Vector3 minRunOffset = Vector3.Normalize(cursorPoint - lastPoint) * minRun;
				ascendingStair.InputPolygon.Points.Add(lastPoint + minRunOffset);
			} else if (stairTool.Poly.Points.Count == 1) {
				ascendingStair.InputPolygon.Points.Add(lastPoint + new Vector3(0.0, 1.0, 0.0)); // direction north
			} else {
				return false;
			}
			ascendingStair.InputMode = stairTool.Mode;

			var stairBase = BaseStair.NewStairModel(ascendingStair);
			return CreateCursorModel(ascendingStair, stairBase);
		}

		/// <summary>
		/// Bounding-box test only. It returns true when point lies inside the box spanned by p1 and
		/// p2, widened by distTest on every side.
		/// </summary>
		static private bool IntersectPoint(Vector2 point, Vector2 p1, Vector2 p2, double distTest)
		{
			if (point.x < Math.Min(p1.x, p2.x) - distTest) {
				return false;
			}
			if (point.y < Math.Min(p1.y, p2.y) - distTest) {
				return false;
			}
			if (point.x > Math.Max(p1.x, p2.x) + distTest) {
				return false;
			}
			if (point.y > Math.Max(p1.y, p2.y) + distTest) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when point lies within distTest of the segment: the box test first, then the
		/// distance to the perpendicular foot on the line. Segments of length 1E-05 or less never
		/// match.
		/// </summary>
		static private bool IsPointTouchingLine(Vector2 point, Line2 line, double distTest)
		{
			if (line.Length > 1E-05 && IntersectPoint(point, line.p1, line.p2, distTest)) {
				// we have a possible collision.
				var perpPoint = line.PerpendicularPoint(point);
				if (perpPoint != null && perpPoint.GetDistanceTo(point) < distTest) {
					// here we have collision.
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns -1 for parallel, non-touching lines and 2 for parallel lines where line2.p1
		/// touches line1. It returns 0 when the intersection lies outside either segment's widened
		/// box, or within 2*distTest of an end of line2. It returns 1 for a true crossing, and also
		/// when the computation throws.
		/// </summary>
		static private int LineIntersection(Line2 line1, Line2 line2, double distTest)
		{
			try {
				Vector2 ip = new Vector2();
				if (line1.IntersectLine(line2, ip) == Line2.IntersectLineResult.eParalel) {
					// parallell.
					// check the endpoint of line 2 against line1.
					if (IsPointTouchingLine(line2.p1, line1, distTest)) {
						return 2;
					} else {
						return -1;
					}
				}

				// IntersectLine use unlimited lines. So we need to chek if the intersection point is not on line segment.
				double minx = Util.Min(line1.p1.x, line1.p2.x) - distTest;
				double miny = Util.Min(line1.p1.y, line1.p2.y) - distTest;
				double maxx = Util.Max(line1.p1.x, line1.p2.x) + distTest;
				double maxy = Util.Max(line1.p1.y, line1.p2.y) + distTest;
				if (ip.x < minx || ip.x > maxx || ip.y < miny || ip.y > maxy) {
					return 0;
				} else {
					minx = Util.Min(line2.p1.x, line2.p2.x) - distTest;
					miny = Util.Min(line2.p1.y, line2.p2.y) - distTest;
					maxx = Util.Max(line2.p1.x, line2.p2.x) + distTest;
					maxy = Util.Max(line2.p1.y, line2.p2.y) + distTest;
					if (ip.x < minx || ip.x > maxx || ip.y < miny || ip.y > maxy) {
						return 0;
					}
				}

				// line1 and line2 cross.
				// check that ip is on borders
				double dx = ip.x - line2.p1.x;
				double dy = ip.y - line2.p1.y;
				double d1 = Util.Sqrt(dx * dx + dy * dy);
				dx = ip.x - line2.p2.x;
				dy = ip.y - line2.p2.y;
				double d2 = Util.Sqrt(dx * dx + dy * dy);
				// With distTest 0.01, an intersection 0.015 from line2.p1 is treated as touching
				// at the border (0), not a crossing.
				if (d1 > distTest * 2.0 && d2 > distTest * 2.0) {
					return 1;
				} else {
					return 0;
				}
			} catch {
				return 1; // we have problem to compute intersection then we say that we have intersection
			}
		}

		/// <summary>
		/// Makes at most two attempts. The first passes true as CreateCurves' third argument and
		/// the second passes false. Every failed check removes the last input polygon point, which
		/// the update methods appended. A null step collection ends at once with false.
		/// </summary>
		private bool CreateCursorModel(BaseStairProperties ascendingStair, StaircaseBase ascendingStairBase)
		{
			StairStepBaseCollection collSteps = null;
			int cntLoops = 0;
			while (true) {
				if (cntLoops > 1) {
					return false;
				}
				cntLoops++;

				// for safe remove just added point.
				int removePointAt = ascendingStair.InputPolygon.Points.Count - 1;

				// create curve
				if (!ascendingStairBase.CreateCurves(true, true, cntLoops == 1)) {
					ascendingStair.InputPolygon.Points.RemoveAt(removePointAt);
					continue;
				}
				if (!ascendingStairBase.CurveWalkingLine.AreAllArcElementsTangential()) {
					ascendingStair.InputPolygon.Points.RemoveAt(removePointAt);
					continue;
				}

				// compute steps and landings
				ascendingStairBase.mProps.StairLength = ascendingStairBase.CurveWalkingLine.Lenght;
				ascendingStairBase.mProps.StairSteps = 0;
				if (!ascendingStairBase.Compute()) {
					ascendingStair.InputPolygon.Points.RemoveAt(removePointAt);
					continue;
				}

				collSteps = ascendingStairBase.GetSteps(new StairStepBase(null, 0));
				if (collSteps == null) {
					return false;
				}

				// Check line cross
				var borderLeft = ascendingStairBase.CurveBorderLeft;
				var borderRight = ascendingStairBase.CurveBorderRight;
				var listLines = new Line2List();
				int cntSteps = ascendingStairBase.CurveWalkingLine.CntSteps;
				// Each step edge is a line from the left border's point to the right border's
				// point at the same index. Only a result of 1 from LineIntersection between
				// neighbouring edges counts as overlap and rejects the attempt.
				for (int i = 0; i < cntSteps; i++) {
					// Make line from left to right
					var point1 = borderLeft.Stairs[i];
					var point2 = borderRight.Stairs[i];
					var p1 = new Vector2(point1.mKoord);
					var p2 = new Vector2(point2.mKoord);
					listLines.Add(new Line2(p1, p2));
				}
				double minLineDist = 0.01;
				bool isCrossing = false;

				for (int i = 1; i < listLines.Count; i++) {
					Line2 line1 = listLines[i - 1];
					Line2 line2 = listLines[i];
					int cross = LineIntersection(line1, line2, minLineDist);
					if (cross == 1) {
						isCrossing = true;
						break;
					}
				}
				if (!isCrossing) {
					break;
				}
				ascendingStair.InputPolygon.Points.RemoveAt(removePointAt);
			}

			Poly3List polyList3 = new Poly3List();

			// collect landings
			for (CurveBaseEle cr = ascendingStairBase.CurveWalkingLine.Elements[0]; cr != null; cr = cr.NextChainLink) {
				if (cr.Tag is LandingElement) {
					Vector2 pp1 = new Vector2();
					Vector2 pp2 = new Vector2();
					cr.GetPositionXY(cr.StartX, ref pp1);
					cr.GetPositionXY(cr.EndX, ref pp2);
					LandingElement sp = cr.Tag as LandingElement;
					var landingOutline = sp.GetPoly2(ascendingStairBase);
					if (landingOutline == null) {
						continue;
					}
					var poly3 = new Poly3(landingOutline, sp.mLevelZ);
					Lines3DAddPoly(poly3);
					polyList3.Add(poly3);
				}
			}

			// collect steps
			foreach (StairStepBase stairStepBase in collSteps) {
				Poly2 poly2 = stairStepBase.GetPoly2();
				// Outlines with fewer than three points cannot form a face and are skipped.
				if (poly2 == null || poly2.Points.Count <= 2) {
					continue;
				}
				// The step height is the step's ZLevel above the stair's LevelStart.
				double ltz = stairStepBase.Parent.mProps.LevelStart;
				Poly3 poly3 = new Poly3(poly2, stairStepBase.ZLevel + ltz);
				// Outlines with negative signed area are reversed so every step outline shares the
				// same orientation.
				if (poly2.SignedArea < 0.0) {
					poly3.Revert();
				}

				// we need closed polly for boss
				poly3.Closed = true;
				Lines3DAddPoly(poly3);
				polyList3.Add(poly3);
			}

			var bb2 = new Poly2List(polyList3);
			mBBox = bb2.GetBBox();

			// draw walking line
			Poly2 walkingLine = ascendingStairBase.CurveWalkingLine.GetPointsXY();
			for (int i = 1; i < walkingLine.Points.Count; i++) {
				Vector3 p1 = new Vector3(walkingLine.Points[i - 1]);
				Vector3 p2 = new Vector3(walkingLine.Points[i]);
				var cl = new Line3(p1, p2);
				Lines3DAddLine(cl);
			}

			// We draw poly at stair end for selset direction of winding
			Vector3 p = new Vector3(walkingLine.Points[walkingLine.Points.Count - 2]);
			Vector3 p13 = new Vector3(walkingLine.Points[walkingLine.Points.Count - 1]);
			Matrix34 matrix34 = Matrix34.FromTwoPoints(p, p13);
			double dd = p.GetDistanceTo(p13);
			Poly3 cp = new Poly3();
			cp.Points.Add(matrix34.MultPoint(new Vector3(dd, 0, 0)));
			cp.Points.Add(matrix34.MultPoint(new Vector3(dd - 0.5, 0.25, 0)));
			cp.Points.Add(matrix34.MultPoint(new Vector3(dd - 0.5, -0.25, 0)));
			cp.Points.Add(matrix34.MultPoint(new Vector3(dd, 0, 0)));
			Lines3DAddPoly(cp);

			// create geometry to cases
			IGeometryNode geometryNode = SceneManager.CreateGeometryNode();
			geometryNode.GUID = m_guid;

			// Add TOP and Botom 3D surface
			foreach (Poly3 item in polyList3) {
				foreach (Vector3 vertex in item.Points) {
					geometryNode.AddVertex(vertex.x, vertex.y, vertex.z, vertex.x, vertex.y);
				}
				geometryNode.AddFace();

				for (int i = item.Points.Count - 1; i >= 0; i--) {
					Vector3 vertex = item.Points[i];
					geometryNode.AddVertex(vertex.x, vertex.y, vertex.z, vertex.x, vertex.y);
				}
				geometryNode.AddFace();
			}

			base.Cursor3D = geometryNode;
			return true;
		}

		/// <summary>
		/// Both arguments are ignored; the hull is the stored box from the last successful
		/// CreateCursorModel.
		/// </summary>
		public IGeo3D GetCursorHull(Vector3 point, ViewMapGeo viewMap)
		{
			return new Poly3(mBBox.CreatePolygon());
		}
	}
}
