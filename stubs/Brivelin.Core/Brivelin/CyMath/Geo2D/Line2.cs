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

		public Line2(Vector3 p1, Vector3 p2) : this(new Vector2(p1), new Vector2(p2)) { }

		/// <summary>The foot of the perpendicular from p onto the line (extended).</summary>
		public Vector2 PerpendicularPoint(Vector2 p)
		{
			double dx = p2.x - p1.x, dy = p2.y - p1.y;
			double lengthSquared = dx * dx + dy * dy;
			double t = lengthSquared == 0 ? 0 : ((p.x - p1.x) * dx + (p.y - p1.y) * dy) / lengthSquared;
			return new Vector2(p1.x + t * dx, p1.y + t * dy);
		}

		public void Translate(Vector2 v)
		{
			p1 = new Vector2(p1.x + v.x, p1.y + v.y);
			p2 = new Vector2(p2.x + v.x, p2.y + v.y);
		}

		public Line2(double x1, double y1, double x2, double y2)
		{
			p1 = new Vector2(x1, y1);
			p2 = new Vector2(x2, y2);
		}

		/// <summary>The 3D line in plan.</summary>
		public Line2(Brivelin.CyMath.Geo3D.Line3 source) : this(source.p1, source.p2) { }

		public Line2(Line2 source)
		{
			p1 = new Vector2(source.p1);
			p2 = new Vector2(source.p2);
		}

		public double Length { get { return p1.GetDistanceTo(p2); } }

		/// <summary>The distance of <paramref name="p"/> from the segment, signed: negative right of the line (from p1 to p2).</summary>
		public double GetDistanceTo(Vector2 p)
		{
			double dx = p2.x - p1.x, dy = p2.y - p1.y;
			double lengthSquared = dx * dx + dy * dy;
			double t = lengthSquared > 0.0 ? ((p.x - p1.x) * dx + (p.y - p1.y) * dy) / lengthSquared : 0.0;
			t = Math.Max(0.0, Math.Min(1.0, t));
			double distance = p.GetDistanceTo(new Vector2(p1.x + t * dx, p1.y + t * dy));
			return dx * (p.y - p1.y) - dy * (p.x - p1.x) < 0.0 ? -distance : distance;
		}

		public Vector2 Direction { get { return (p2 - p1).Normalize(); } }

		public object Clone() { return new Line2(this); }

		public void CopyValuesFrom(Line2 source)
		{
			p1 = new Vector2(source.p1);
			p2 = new Vector2(source.p2);
		}

		/// <summary>The point p1 + lambda (p2 - p1).</summary>
		public Vector2 CreateCollinearPointEx(double lambda) { return p1 + (p2 - p1) * lambda; }

		/// <summary>
		/// The line the distance beside this one: positive to the right of the direction p1 to p2,
		/// negative to the left.
		/// </summary>
		/// <summary>Whether the point lies left of the line's direction.</summary>
		public bool OnLeftSide(Vector2 point) { return point.OnLeftSide(p1, p2); }

		/// <summary>Lengthens the line by the given lengths at its start and its end.</summary>
		public void Extend(double atStart, double atEnd)
		{
			Vector2 direction = Direction;
			p1 = p1 - direction * atStart;
			p2 = p2 + direction * atEnd;
		}

		public Line2 CreateParallel(double distance)
		{
			Vector2 d = Direction;
			Vector2 offset = new Vector2(d.y, -d.x) * distance;
			return new Line2(p1 + offset, p2 + offset);
		}

		/// <summary>Puts the parallel at that distance into <paramref name="result"/> (which may be this line).</summary>
		public void CreateParallel(double distance, Line2 result)
		{
			Line2 parallel = CreateParallel(distance);
			result.p1 = parallel.p1;
			result.p2 = parallel.p2;
		}

		/// <summary>Whether the point lies on the segment between p1 and p2 (within 1e-6).</summary>
		public bool OnLineSegment(Vector2 point)
		{
			double length = p1.GetDistanceTo(p2);
			return Math.Abs(p1.GetDistanceTo(point) + point.GetDistanceTo(p2) - length) < 1e-6;
		}

		/// <summary>
		/// Intersection of the infinite lines through this line and other: LambdaA and LambdaB
		/// locate the point on each (0 at p1, 1 at p2). Parallel lines give no intersection.
		/// </summary>
		public IntersectionResult Intersection(Line2 other)
		{
			Vector2 a = p2 - p1;
			Vector2 b = other.p2 - other.p1;
			double denominator = a.x * b.y - a.y * b.x;
			if (Math.Abs(denominator) < 1e-12)
				return new IntersectionResult();
			Vector2 c = other.p1 - p1;
			double lambdaA = (c.x * b.y - c.y * b.x) / denominator;
			double lambdaB = (c.x * a.y - c.y * a.x) / denominator;
			return new IntersectionResult(lambdaA, lambdaB, CreateCollinearPointEx(lambdaA));
		}
	
		/// <summary>Intersects the infinite lines; the point is written into <paramref name="point"/>.</summary>
		public IntersectLineResult IntersectLine(Line2 other, Vector2 point)
		{
			Vector2 a = p2 - p1;
			Vector2 b = other.p2 - other.p1;
			if (Math.Abs(a.x * b.y - a.y * b.x) < 1e-12)
				return IntersectLineResult.eParalel;
			IntersectionResult result = Intersection(other);
			Vector2 hit = CreateCollinearPointEx(result.LambdaA);
			point.x = hit.x;
			point.y = hit.y;
			return IntersectLineResult.Intersection;
		}

		/// <summary>The direction p2 - p1, of unit length when <paramref name="normalized"/> is set.</summary>
		public virtual Vector2 GetDirection(bool normalized)
		{
			Vector2 direction = p2 - p1;
			return normalized ? direction.Normalized() : direction;
		}

		/// <summary>Whether both lines run the same or the opposite way.</summary>
		public virtual bool IsParallelTo(Line2 axLine)
		{
			double dx1 = p2.x - p1.x, dy1 = p2.y - p1.y, dx2 = axLine.p2.x - axLine.p1.x, dy2 = axLine.p2.y - axLine.p1.y;
			return Math.Abs(dx1 * dy2 - dy1 * dx2) <= Util.Epsilon * Math.Sqrt((dx1 * dx1 + dy1 * dy1) * (dx2 * dx2 + dy2 * dy2));
		}
	}
}
