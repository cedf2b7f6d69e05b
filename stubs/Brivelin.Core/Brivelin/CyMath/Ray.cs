// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A ray from <see cref="origin"/> along the unit <see cref="direction"/>; <see cref="length"/>
	/// bounds it (a hit test shortens it to the distance of the hit).
	/// </summary>
	[Serializable]
	public class Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public double length;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = new Vector3(origin);
			this.direction = Vector3.Normalize(direction);
			length = double.MaxValue;
		}

		public Ray(Ray source)
		{
			origin = new Vector3(source.origin);
			direction = new Vector3(source.direction);
			length = source.length;
		}

		/// <summary>The point at distance <paramref name="t"/> along the ray.</summary>
		public Vector3 GetPoint(double t)
		{
			return new Vector3(origin.x + direction.x * t, origin.y + direction.y * t, origin.z + direction.z * t);
		}
	}
}
