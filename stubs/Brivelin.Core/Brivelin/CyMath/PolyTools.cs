// Stand-in for the program's missing core framework: polygon helpers.
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath
{
	/// <summary>Helpers on polygons.</summary>
	public static class PolyTools
	{
		/// <summary>
		/// Removes the points of <paramref name="poly"/> that lie within <paramref name="distance"/> of the next one,
		/// and those on a straight line between their neighbours (the sine of the angle at them within <paramref name="angle"/>).
		/// </summary>
		public static void RemoveUnnecessaryPoints(Poly3 poly, double distance, double angle)
		{
			Vector3List points = poly.Points;
			for (int i = points.Count - 1; i >= 0 && points.Count > 1; i--)
			{
				int next = (i + 1) % points.Count;
				if ((poly.Closed || next != 0) && (points[next] - points[i]).Length <= distance)
					points.RemoveAt(i);
			}
			for (int i = points.Count - 1; i >= 0 && points.Count > 3; i--)
			{
				if (!poly.Closed && (i == 0 || i == points.Count - 1))
					continue;
				Vector3 toPoint = points[i] - points[(i + points.Count - 1) % points.Count];
				Vector3 fromPoint = points[(i + 1) % points.Count] - points[i];
				if (Vector3.CrossProduct(toPoint.Normalized(), fromPoint.Normalized()).Length <= angle)
					points.RemoveAt(i);
			}
		}
	}
}
