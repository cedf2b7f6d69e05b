// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.Lib3D
{
	/// <summary>
	/// A ray (infinite line) in 3D: an origin and a direction.
	/// </summary>
	[Serializable]
	public class RayXYZ
	{
		private Vector3 org;
		private Vector3 dir;

		/// <summary>
		/// With <paramref name="twoPoints"/> the ray runs through <paramref name="a"/> and <paramref name="b"/>;
		/// otherwise it starts at <paramref name="a"/> in direction <paramref name="b"/>.
		/// </summary>
		public RayXYZ(bool twoPoints, Vector3 a, Vector3 b)
		{
			org = new Vector3(a);
			dir = twoPoints ? b - a : new Vector3(b);
		}

		public Vector3 Org { get { return org; } }

		public Vector3 Dir { get { return dir; } }

		public Vector3 End { get { return org + dir; } }

		/// <summary>
		/// The point where two rays meet (the middle of their shortest connection), null for parallel rays;
		/// <paramref name="lambda"/> is the parameter on the first ray.
		/// </summary>
		public static Vector3 InterSectionTwoRays(RayXYZ ray1, RayXYZ ray2, ref double lambda)
		{
			Vector3 w = ray1.org - ray2.org;
			double a = Vector3.DotProduct(ray1.dir, ray1.dir);
			double b = Vector3.DotProduct(ray1.dir, ray2.dir);
			double c = Vector3.DotProduct(ray2.dir, ray2.dir);
			double d = Vector3.DotProduct(ray1.dir, w);
			double e = Vector3.DotProduct(ray2.dir, w);
			double denom = a * c - b * b;
			if (Math.Abs(denom) < 1e-12 * a * c)
			{
				return null;
			}
			lambda = (b * e - c * d) / denom;
			double mu = (a * e - b * d) / denom;
			return (ray1.org + ray1.dir * lambda).MidPoint(ray2.org + ray2.dir * mu);
		}
	}
}
