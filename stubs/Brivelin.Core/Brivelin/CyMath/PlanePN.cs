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

	}
}
