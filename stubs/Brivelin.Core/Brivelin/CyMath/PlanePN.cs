// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A plane given by a point and a normal.
	/// </summary>
	[Serializable]
	public class PlanePN : Plane
	{
		private Vector3 point;

		public PlanePN(Vector3 point, Vector3 normal) : base(normal, point)
		{
			this.point = new Vector3(point);
		}

		public override Vector3 Point
		{
			get { return point; }
			set { point = new Vector3(value); }
		}

		/// <summary>Moves the plane by <paramref name="distance"/> along its normal.</summary>
		public void InParallelDisplace(double distance)
		{
			point = point + Normal * distance;
			D = Vector3.DotProduct(Normal, point);
		}

		/// <summary>
		/// The point where the line through a and b meets the plane; null when the line runs
		/// parallel to it.
		/// </summary>
		public Vector3 Intersection(Vector3 a, Vector3 b)
		{
			Vector3 direction = b - a;
			double denominator = Vector3.DotProduct(Normal, direction);
			if (Math.Abs(denominator) < Util.Epsilon)
			{
				return null;
			}
			return a + direction * ((D - Vector3.DotProduct(Normal, a)) / denominator);
		}


		public PlanePN()
		{
		}

		/// <summary>The plane through <paramref name="vector3"/> with <paramref name="normal"/>, tagged with <paramref name="value"/>.</summary>
		public PlanePN(Vector3 vector3, Vector3 normal, object value) : this(vector3, normal)
		{
			Tag = value;
		}

		public PlanePN(object value)
		{
		}

		/// <summary>The plane through (x, y, z) with the normal (nx, ny, nz).</summary>
		public PlanePN(double x, double y, double z, double nx, double ny, double nz) : this(new Vector3(x, y, z), new Vector3(nx, ny, nz))
		{
		}

		public virtual double DistanceToPointAbs(Vector3 org)
		{
			return System.Math.Abs(DistanceToPoint(org));
		}

		/// <summary>The signed distance of the point from the plane (positive on the normal's side).</summary>
		public double DistanceToPoint(Vector3 org)
		{
			Vector3 n = Normal;
			double len = System.Math.Sqrt(n.x * n.x + n.y * n.y + n.z * n.z);
			if (len < 1e-12)
				return 0.0;
			Vector3 p = Point;
			return ((org.x - p.x) * n.x + (org.y - p.y) * n.y + (org.z - p.z) * n.z) / len;
		}

		/// <summary>The plane moved by <paramref name="m"/>: its point transformed, its normal turned.</summary>
		public static PlanePN operator *(Matrix34 m, PlanePN p)
		{
			return new PlanePN(m.MultPoint(p.Point), m.MultNormal(p.Normal));
		}

		public static PlanePN operator *(PlanePN p, Matrix34 m)
		{
			return m * p;
		}
	}
}
