// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// Splits plane polygons into triangles (ear clipping in the polygon's plane).
	/// </summary>
	public static class Tesselator
	{
		/// <summary>
		/// The triangles of the polygon's outline, in the outline's orientation; a polygon of several
		/// separate outlines gives the triangles of each. Polygons with holes are not handled by this
		/// stand-in: it throws for them.
		/// </summary>
		public static Triangle3List Tesselate(Poly3 polygon)
		{
			return Tesselate(new Poly3Ex(polygon));
		}

		public static Triangle3List Tesselate(Poly3Ex polygon)
		{
			if (polygon.Contours.Count > 1)
			{
				Triangle3List all = new Triangle3List();
				foreach (Poly3 contour in polygon.Contours)
				{
					foreach (Poly3 other in polygon.Contours)
					{
						if (other != contour && other.Count >= 3 && contour.Count >= 3 && IsInside(contour[0], other))
						{
							throw new BaseNotSupportedException("Polygons with holes are not tesselated.");
						}
					}
					Poly3Ex single = new Poly3Ex();
					single.AddContour(contour);
					foreach (Triangle3 triangle in Tesselate(single))
					{
						all.Add(triangle);
					}
				}
				return all;
			}
			Triangle3List triangles = new Triangle3List();
			if (polygon.Contours.Count == 0 || polygon.Contours[0].Count < 3)
			{
				return triangles;
			}
			Poly3 outline = polygon.Contours[0];
			Vector3 normal = outline.GetNormal();
			// The polygon is looked at along its largest normal component.
			int drop = Math.Abs(normal.x) > Math.Abs(normal.y)
				? (Math.Abs(normal.x) > Math.Abs(normal.z) ? 0 : 2)
				: (Math.Abs(normal.y) > Math.Abs(normal.z) ? 1 : 2);
			List<int> indices = new List<int>();
			for (int i = 0; i < outline.Count; i++)
			{
				indices.Add(i);
			}
			double orientation = SignedArea(outline, indices, drop) < 0 ? -1.0 : 1.0;
			int guard = 0;
			while (indices.Count > 3 && guard++ < 10000)
			{
				bool clipped = false;
				for (int i = 0; i < indices.Count; i++)
				{
					int a = indices[(i + indices.Count - 1) % indices.Count];
					int b = indices[i];
					int c = indices[(i + 1) % indices.Count];
					if (IsEar(outline, indices, a, b, c, drop, orientation))
					{
						triangles.Add(new Triangle3(outline[a], outline[b], outline[c]));
						indices.RemoveAt(i);
						clipped = true;
						break;
					}
				}
				if (!clipped)
				{
					break;
				}
			}
			if (indices.Count == 3)
			{
				triangles.Add(new Triangle3(outline[indices[0]], outline[indices[1]], outline[indices[2]]));
			}
			return triangles;
		}

		/// <summary>Whether <paramref name="point"/> lies inside <paramref name="outline"/>, seen along the outline's largest normal component.</summary>
		private static bool IsInside(Vector3 point, Poly3 outline)
		{
			Vector3 normal = outline.GetNormal();
			int drop = Math.Abs(normal.x) > Math.Abs(normal.y)
				? (Math.Abs(normal.x) > Math.Abs(normal.z) ? 0 : 2)
				: (Math.Abs(normal.y) > Math.Abs(normal.z) ? 1 : 2);
			Vector2 p = Project(point, drop);
			bool inside = false;
			for (int i = 0, j = outline.Count - 1; i < outline.Count; j = i++)
			{
				Vector2 a = Project(outline[i], drop);
				Vector2 b = Project(outline[j], drop);
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
				{
					inside = !inside;
				}
			}
			return inside;
		}

		private static Vector2 Project(Vector3 p, int drop)
		{
			return drop == 0 ? new Vector2(p.y, p.z) : drop == 1 ? new Vector2(p.z, p.x) : new Vector2(p.x, p.y);
		}

		private static double Cross(Vector2 a, Vector2 b, Vector2 c)
		{
			return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
		}

		private static double SignedArea(Poly3 outline, List<int> indices, int drop)
		{
			double area = 0.0;
			for (int i = 0; i < indices.Count; i++)
			{
				Vector2 p = Project(outline[indices[i]], drop);
				Vector2 q = Project(outline[indices[(i + 1) % indices.Count]], drop);
				area += p.x * q.y - q.x * p.y;
			}
			return 0.5 * area;
		}

		private static bool IsEar(Poly3 outline, List<int> indices, int a, int b, int c, int drop, double orientation)
		{
			Vector2 pa = Project(outline[a], drop);
			Vector2 pb = Project(outline[b], drop);
			Vector2 pc = Project(outline[c], drop);
			if (Cross(pa, pb, pc) * orientation <= 0)
			{
				return false;
			}
			foreach (int index in indices)
			{
				if (index == a || index == b || index == c)
				{
					continue;
				}
				Vector2 p = Project(outline[index], drop);
				if (Cross(pa, pb, p) * orientation >= 0 && Cross(pb, pc, p) * orientation >= 0 && Cross(pc, pa, p) * orientation >= 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
