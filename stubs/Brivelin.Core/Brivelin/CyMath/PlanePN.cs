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

	}
}
