// Stand-in for the program's missing core framework.
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using System;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Joins a wall with the walls of its foil. Cutting and extending the walls' layers at their joints is
	/// the CAD engine's work: the wall stays as it is and is listed among the resulting walls.
	/// </summary>
	public static class WallIntersector
	{
		public static void AddOneWall(BaseWall wall, BFoil foil, IntersectionMode mode, bool createUndoEntry, bool update, BaseObjectCollList newWalls, double tolerance = 0.001)
		{
			if (!newWalls.Contains(wall))
				newWalls.Add(wall);
		}

		/// <summary>
		/// Where the first wall meets the second in plan: at its beginning (Front) or its end (Back) when that end of its
		/// axis (the one of its outline) lies within the second wall's outline, inside it (Inner) when the second wall's axis ends on its axis, else None.
		/// </summary>
		public static IntersectionLocation GetIntersectionLocationW1W2(BaseWall wall1, BaseWall wall2, bool strict)
		{
			Brivelin.CyMath.Geo3D.Line3 axis1 = Axis(wall1), axis2 = Axis(wall2);
			if (axis1 == null || axis2 == null)
				return IntersectionLocation.None;
			double reach = wall2.Thickness / 2 + 0.001;
			if (Distance(axis1.p1, axis2) <= reach)
				return IntersectionLocation.Front;
			if (Distance(axis1.p2, axis2) <= reach)
				return IntersectionLocation.Back;
			reach = wall1.Thickness / 2 + 0.001;
			return Distance(axis2.p1, axis1) <= reach || Distance(axis2.p2, axis1) <= reach ? IntersectionLocation.Inner : IntersectionLocation.None;
		}

		/// <summary>The axis of the wall's outline in plan (which a tool may have joined), from the middle of its start to the middle of its end; null without one.</summary>
		private static Brivelin.CyMath.Geo3D.Line3 Axis(BaseWall wall)
		{
			Brivelin.CyMath.Geo2D.Poly2 edges = wall.CenterLine == null ? null : wall.TopViewEdges;
			return edges == null || edges.PointCount < 4 ? null
				: new Brivelin.CyMath.Geo3D.Line3(new Brivelin.CyMath.Vector3(edges[0].MidPoint(edges[3])), new Brivelin.CyMath.Vector3(edges[1].MidPoint(edges[2])));
		}

		/// <summary>The distance in plan from the point to the axis (a segment).</summary>
		private static double Distance(Brivelin.CyMath.Vector3 point, Brivelin.CyMath.Geo3D.Line3 axis)
		{
			double dx = axis.p2.x - axis.p1.x, dy = axis.p2.y - axis.p1.y, length2 = dx * dx + dy * dy;
			double t = length2 < 1e-18 ? 0.0 : Math.Max(0.0, Math.Min(1.0, ((point.x - axis.p1.x) * dx + (point.y - axis.p1.y) * dy) / length2));
			double x = axis.p1.x + t * dx - point.x, y = axis.p1.y + t * dy - point.y;
			return Math.Sqrt(x * x + y * y);
		}

		/// <summary>Takes the wall out of its joints with the walls of its foil (cutting them back is the CAD engine's work); lists it among the walls changed.</summary>
		public static void RemoveOneWallEx(BaseWall wall, BFoil foil, Brivelin.CyAEC.Model.BStory story, bool createUndoEntry, BaseObjectCollList changedWalls)
		{
			if (!changedWalls.Contains(wall))
				changedWalls.Add(wall);
		}
	}
}
