// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// An axis-aligned rectangle given by its lower left corner, width and height.
	/// </summary>
	[Serializable]
	public class Rect2
	{
		public Vector2 origin;
		public double width;
		public double height;

		public Rect2(Vector2 origin, double width, double height)
		{
			this.origin = new Vector2(origin);
			this.width = width;
			this.height = height;
		}

		public Rect2(double x, double y, double width, double height) : this(new Vector2(x, y), width, height) { }

		/// <summary>The four corners, counter-clockwise from the origin.</summary>
		public Poly2 CreatePolygon()
		{
			Poly2 poly = new Poly2();
			poly.AddPoint(origin.x, origin.y);
			poly.AddPoint(origin.x + width, origin.y);
			poly.AddPoint(origin.x + width, origin.y + height);
			poly.AddPoint(origin.x, origin.y + height);
			return poly;
		}
	}
}
