// Stand-in for the program's missing core framework (the roof engine's polygon operations).
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyRoof
{
	/// <summary>
	/// Boolean operations on polygons seen from the top (x and y; the results lie at z 0). This
	/// stand-in takes every operand as a convex polygon, which is what the roof library hands it
	/// (triangles and pieces of them), and gives its results as disjoint convex pieces.
	/// </summary>
	[Serializable]
	public class Poly3W : Poly3
	{
		private const double minArea = 1e-14;

		/// <summary>The pieces that polygons of both lists cover.</summary>
		public static Poly3List Intersection(Poly3List first, Poly3List second)
		{
			Poly3List result = new Poly3List();
			foreach (Poly3 a in first)
			{
				foreach (Poly3 b in second)
				{
					List<Vector2> piece = PlanPoints(b);
					List<Vector2> clip = PlanPoints(a);
					for (int i = 0; i < clip.Count && piece.Count > 0; i++)
					{
						piece = Clip(piece, clip[i], clip[(i + 1) % clip.Count], true);
					}
					Add(result, piece);
				}
			}
			return result;
		}

		/// <summary>The area that any of the polygons covers, as disjoint pieces.</summary>
		public static Poly3List Union(Poly3List polygons)
		{
			Poly3List result = new Poly3List();
			foreach (Poly3 polygon in polygons)
			{
				Poly3List pieces = new Poly3List();
				pieces.Add(polygon);
				foreach (Poly3 done in new List<Poly3>(result))
				{
					pieces = Difference(pieces, done);
				}
				foreach (Poly3 piece in pieces)
				{
					result.Add(piece);
				}
			}
			return result;
		}

		/// <summary>The part of the polygon that none of the others covers.</summary>
		public static Poly3List Difference(Poly3 polygon, Poly3List others)
		{
			Poly3List pieces = new Poly3List();
			pieces.Add(polygon);
			foreach (Poly3 other in others)
			{
				pieces = Difference(pieces, other);
			}
			return pieces;
		}

		private static Poly3List Difference(Poly3List pieces, Poly3 other)
		{
			Poly3List result = new Poly3List();
			List<Vector2> clip = PlanPoints(other);
			foreach (Poly3 piece in pieces)
			{
				// What lies outside one edge of the other polygon is kept; the rest goes on to
				// the next edge.
				List<Vector2> rest = PlanPoints(piece);
				for (int i = 0; i < clip.Count && rest.Count > 0; i++)
				{
					Add(result, Clip(rest, clip[i], clip[(i + 1) % clip.Count], false));
					rest = Clip(rest, clip[i], clip[(i + 1) % clip.Count], true);
				}
			}
			return result;
		}

		/// <summary>The points of the polygon in the top view, counter-clockwise.</summary>
		private static List<Vector2> PlanPoints(Poly3 polygon)
		{
			List<Vector2> points = new List<Vector2>();
			foreach (Vector3 p in polygon.Points)
			{
				points.Add(new Vector2(p.x, p.y));
			}
			if (PlanArea(points) < 0)
			{
				points.Reverse();
			}
			return points;
		}

		private static double PlanArea(List<Vector2> points)
		{
			double area = 0.0;
			for (int i = 0; i < points.Count; i++)
			{
				Vector2 p = points[i];
				Vector2 q = points[(i + 1) % points.Count];
				area += p.x * q.y - q.x * p.y;
			}
			return 0.5 * area;
		}

		private static double Side(Vector2 a, Vector2 b, Vector2 p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}

		/// <summary>
		/// The part of the convex polygon left of the line a to b (inside), or right of it.
		/// </summary>
		private static List<Vector2> Clip(List<Vector2> polygon, Vector2 a, Vector2 b, bool inside)
		{
			List<Vector2> result = new List<Vector2>();
			double sign = inside ? 1.0 : -1.0;
			for (int i = 0; i < polygon.Count; i++)
			{
				Vector2 p = polygon[i];
				Vector2 q = polygon[(i + 1) % polygon.Count];
				double sp = sign * Side(a, b, p);
				double sq = sign * Side(a, b, q);
				if (sp >= 0)
				{
					result.Add(p);
				}
				if ((sp > 0 && sq < 0) || (sp < 0 && sq > 0))
				{
					double t = sp / (sp - sq);
					result.Add(new Vector2(p.x + (q.x - p.x) * t, p.y + (q.y - p.y) * t));
				}
			}
			return result;
		}

		private static void Add(Poly3List result, List<Vector2> points)
		{
			if (points.Count < 3 || Math.Abs(PlanArea(points)) < minArea)
			{
				return;
			}
			Poly3 poly = new Poly3();
			foreach (Vector2 p in points)
			{
				poly.Points.Add(new Vector3(p.x, p.y, 0));
			}
			poly.Closed = true;
			result.Add(poly);
		}

	}
}
