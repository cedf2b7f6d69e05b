// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Poly2"/>.
	/// </summary>
	[Serializable]
	public class Poly2List : BaseList<Poly2>
	{
		public Poly2List() { }

		public Poly2List(int capacity) : base(capacity) { }

		public Poly2List(IEnumerable<Poly2> collection) : base(collection) { }

		/// <summary>The plan views of the polygons (z left out).</summary>
		public Poly2List(Poly3List polygons)
		{
			foreach (Geo3D.Poly3 poly in polygons)
			{
				Poly2 plan = new Poly2();
				foreach (Vector3 point in poly.Points)
					plan.Points.Add(new Vector2(point));
				Add(plan);
			}
		}

		/// <summary>The box around all points of the polygons.</summary>
		/// <summary>Removes the polygons without points (and, with zeroArea, those of no area).</summary>
		public void RemoveEmptyPolygons(bool zeroArea)
		{
			RemoveAll(p => p.Count == 0 || (zeroArea && Math.Abs(p.Area) < Util.Epsilon));
		}

		/// <summary>Removes the polygons of fewer than three points.</summary>
		public void RemoveInvalidPolygons()
		{
			RemoveAll(p => p.Count < 3);
		}

		public BBox2 GetBBox()

		{
			BBox2 box = new BBox2();
			foreach (Poly2 poly in this)
				foreach (Vector2 point in poly.Points)
					box.Add(point);
			return box;
		}

		public virtual void RemoveUnnecessaryPoints()
		{
			foreach (Poly2 poly in this)
				poly.RemoveUnnecessaryPoints();
		}

		/// <summary>The convex hull of all points of the polygons, counter-clockwise.</summary>
		public virtual Poly2 ConvexHull()
		{
			List<Vector2> points = new List<Vector2>();
			foreach (Poly2 poly in this)
				points.AddRange(poly.Points);
			return ConvexHullOf(points);
		}

		/// <summary>The convex hull of the points (monotone chain), counter-clockwise.</summary>
		internal static Poly2 ConvexHullOf(List<Vector2> points)
		{
			points.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));
			if (points.Count < 3)
				return new Poly2(points);
			List<Vector2> hull = new List<Vector2>();
			for (int pass = 0; pass < 2; pass++)
			{
				int start = hull.Count;
				for (int i = 0; i < points.Count; i++)
				{
					Vector2 p = points[pass == 0 ? i : points.Count - 1 - i];
					while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0.0)
						hull.RemoveAt(hull.Count - 1);
					hull.Add(p);
				}
				hull.RemoveAt(hull.Count - 1);
			}
			return new Poly2(hull);
		}

		private static double Cross(Vector2 o, Vector2 a, Vector2 b)
		{
			return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
		}
	}
}
