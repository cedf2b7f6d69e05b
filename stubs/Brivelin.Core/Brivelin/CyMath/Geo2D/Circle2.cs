// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A circle in the plane.
	/// </summary>
	[Serializable]
	public class Circle2
	{
		public Vector2 center;
		public double radius;

		public Circle2(Vector2 center, double radius)
		{
			this.center = new Vector2(center);
			this.radius = radius;
		}

		/// <summary>The circle as a counter-clockwise polygon of <paramref name="segments"/> points.</summary>
		public Poly2 Discretize(int segments)
		{
			Poly2 poly = new Poly2();
			for (int i = 0; i < segments; i++)
			{
				double angle = 2.0 * Math.PI * i / segments;
				poly.AddPoint(center.x + radius * Math.Cos(angle), center.y + radius * Math.Sin(angle));
			}
			return poly;
		}

		/// <summary>The lower left and upper right corners of the square around the circle.</summary>
		public virtual void GetCorners(ref Vector2 lowerLeft, ref Vector2 upperRight)
		{
			lowerLeft = new Vector2(center.x - radius, center.y - radius);
			upperRight = new Vector2(center.x + radius, center.y + radius);
		}
	}
}
