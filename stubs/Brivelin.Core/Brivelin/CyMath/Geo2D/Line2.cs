// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A line segment in the plane from p1 to p2.
	/// </summary>
	[Serializable]
	public class Line2 : ICloneable
	{
		public enum IntersectLineResult { Intersection, NoIntersection, eParalel }

		public Vector2 p1;
		public Vector2 p2;

		public Line2()
		{
			p1 = new Vector2();
			p2 = new Vector2();
		}

		public Line2(Vector2 p1, Vector2 p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}

		public Line2(double x1, double y1, double x2, double y2)
		{
			p1 = new Vector2(x1, y1);
			p2 = new Vector2(x2, y2);
		}

		public Line2(Line2 source)
		{
			p1 = new Vector2(source.p1);
			p2 = new Vector2(source.p2);
		}

		public double Length { get { return p1.GetDistanceTo(p2); } }

		public Vector2 Direction { get { return (p2 - p1).Normalize(); } }

		public object Clone() { return new Line2(this); }

		public void CopyValuesFrom(Line2 source)
		{
			p1 = new Vector2(source.p1);
			p2 = new Vector2(source.p2);
		}

		/// <summary>The point p1 + lambda (p2 - p1).</summary>
		public Vector2 CreateCollinearPointEx(double lambda) { return p1 + (p2 - p1) * lambda; }
	}
}
