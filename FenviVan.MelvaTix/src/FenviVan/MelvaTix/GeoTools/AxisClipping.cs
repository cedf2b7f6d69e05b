using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenviVan.MelvaTix.GeoTools
{
	public static class AxisClipping
	{
		/// <summary>The pieces of each ray that lie over the roof surface, seen from the top.</summary>
		public static RayXYZArray ClippAxisList(RayXYZArray axisProdRays, CyRoofSurface roofPoly)
		{
			return ClippAxisList(axisProdRays, roofPoly, (Poly3List)null);
		}

		/// <summary>
		/// The pieces of each ray that lie over the roof surface and outside every clip polygon, seen from
		/// the top (x and y), each tagged with its ray's tag, in the order of the rays.
		/// </summary>
		public static RayXYZArray ClippAxisList(RayXYZArray lattenRays, Poly3 roofSurface, Poly3List axisClippPolies)
		{
			List<Poly3> outlines = new List<Poly3> { roofSurface };
			if (axisClippPolies != null)
				outlines.AddRange(axisClippPolies);
			return Clipp(lattenRays, outlines, mid =>
			{
				bool keep = IsInside(roofSurface, mid);
				if (keep && axisClippPolies != null)
				{
					foreach (Poly3 clip in axisClippPolies)
						keep = keep && !IsInside(clip, mid);
				}
				return keep;
			});
		}

		/// <summary>
		/// The pieces of each ray that lie inside one of the boundaries (with inside; outside all of them without it),
		/// seen from the top, each tagged with its ray's tag, in the order of the rays.
		/// </summary>
		public static RayXYZArray ClippAxisList(RayXYZArray transposedRayList, Poly3List transposedBoundaries, bool inside)
		{
			List<Poly3> outlines = new List<Poly3>(transposedBoundaries);
			return Clipp(transposedRayList, outlines, mid => outlines.Exists(b => IsInside(b, mid)) == inside);
		}

		/// <summary>The pieces of each ray between its crossings with the outlines whose middle the rule keeps.</summary>
		private static RayXYZArray Clipp(RayXYZArray rays, List<Poly3> outlines, Func<Vector3, bool> rule)
		{
			RayXYZArray pieces = new RayXYZArray();
			foreach (RayXYZ ray in rays)
			{
				// Every crossing with an outline splits the ray; each part is kept or dropped as a whole.
				List<double> cuts = new List<double> { 0.0, 1.0 };
				foreach (Poly3 outline in outlines)
					AddCrossings(ray, outline, cuts);
				cuts.Sort();
				double start = -1.0;
				for (int i = 1; i < cuts.Count; i++)
				{
					Vector3 mid = ray.Org + ray.Dir * ((cuts[i - 1] + cuts[i]) * 0.5);
					bool keep = cuts[i] - cuts[i - 1] > 1e-9 && rule(mid);
					if (keep && start < 0.0)
						start = cuts[i - 1];
					if (!keep && start >= 0.0 && cuts[i] - cuts[i - 1] > 1e-9)
					{
						pieces.Add(new RayXYZ(true, ray.Org + ray.Dir * start, ray.Org + ray.Dir * cuts[i - 1], ray.Tag));
						start = -1.0;
					}
				}
				if (start >= 0.0)
					pieces.Add(new RayXYZ(true, ray.Org + ray.Dir * start, ray.End, ray.Tag));
			}
			return pieces;
		}

		/// <summary>The ray parameters (0 to 1) at which the ray crosses the polygon's edges.</summary>
		private static void AddCrossings(RayXYZ ray, Poly3 polygon, List<double> cuts)
		{
			int count = polygon.Points.Count;
			for (int i = 0; i < count; i++)
			{
				Vector3 a = polygon.Points[i];
				Vector3 b = polygon.Points[(i + 1) % count];
				double ex = b.x - a.x, ey = b.y - a.y;
				double denom = ray.Dir.x * ey - ray.Dir.y * ex;
				if (Math.Abs(denom) < 1e-12)
					continue;
				double t = ((a.x - ray.Org.x) * ey - (a.y - ray.Org.y) * ex) / denom;
				double u = ((a.x - ray.Org.x) * ray.Dir.y - (a.y - ray.Org.y) * ray.Dir.x) / denom;
				if (t > 0.0 && t < 1.0 && u >= 0.0 && u <= 1.0)
					cuts.Add(t);
			}
		}

		/// <summary>Whether the point lies inside the polygon, seen from the top (even-odd rule).</summary>
		private static bool IsInside(Poly3 polygon, Vector3 p)
		{
			bool inside = false;
			int count = polygon.Points.Count;
			for (int i = 0, j = count - 1; i < count; j = i++)
			{
				Vector3 a = polygon.Points[i];
				Vector3 b = polygon.Points[j];
				if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
					inside = !inside;
			}
			return inside;
		}

		/// <summary>
		/// Orders the crossings along their axis (their z holds the distance along it) and keeps one of those that
		/// coincide (within 0.0001), the first found.
		/// </summary>
		public static void SortAndMergeCrossings(ref Vector3List xcrossList)
		{
			List<Vector3> points = new List<Vector3>();
			foreach (Vector3 p in xcrossList)
				points.Add(p);
			Vector3List ordered = new Vector3List();
			foreach (Vector3 p in points.Select((p, i) => new { p, i }).OrderBy(x => x.p.z).ThenBy(x => x.i).Select(x => x.p))
			{
				if (ordered.Count == 0 || p.z - ordered[ordered.Count - 1].z > 0.0001)
					ordered.Add(p);
			}
			xcrossList = ordered;
		}
	}
}
