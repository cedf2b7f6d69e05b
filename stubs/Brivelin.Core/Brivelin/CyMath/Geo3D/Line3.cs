// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// A line segment in 3D from p1 to p2.
	/// </summary>
	[Serializable]
	public class Line3 : ICloneable, IGeo3D
	{
		public Vector3 p1;
		public Vector3 p2;

		public Line3()
		{
			p1 = new Vector3();
			p2 = new Vector3();
		}

		public Line3(Vector3 p1, Vector3 p2)
		{
			this.p1 = p1;
			this.p2 = p2;
		}

		/// <summary>The line in the plane z = 0.</summary>
		public Line3(Brivelin.CyMath.Geo2D.Line2 line) : this(new Vector3(line.p1.x, line.p1.y, 0), new Vector3(line.p2.x, line.p2.y, 0))
		{
		}

		/// <summary>The normalized direction from p1 to p2.</summary>
		public Vector3 GetDirection()
		{
			return GetDirection(true);
		}

		/// <summary>The line from the point along the direction, of the given length.</summary>
		public Line3(Vector3 point, Vector3 direction, double length) : this(point, point + direction.Normalized() * length)
		{
		}

		public Line3(Line3 source)
		{
			p1 = new Vector3(source.p1);
			p2 = new Vector3(source.p2);
		}

		public Vector3 P1 { get { return p1; } set { p1 = value; } }
		public Vector3 P2 { get { return p2; } set { p2 = value; } }

		public double Length { get { return p1.GetDistanceTo(p2); } }

		/// <summary>The unit direction from p1 to p2.</summary>
		public Vector3 Direction { get { return Vector3.Normalize(p2 - p1); } }

		public Vector3 MidPoint { get { return p1.MidPoint(p2); } }

		/// <summary>The angle of the direction in the xy plane (radians, from the x axis).</summary>
		public double Angle { get { return Math.Atan2(p2.y - p1.y, p2.x - p1.x); } }

		public object Clone() { return new Line3(this); }

		/// <summary>Whether both lines run the same or the opposite way.</summary>
		public bool IsParallelTo(Line3 line)
		{
			return Vector3.CrossProduct(Direction, line.Direction).Length <= Util.Epsilon;
		}

		/// <summary>Takes the end points of the other line (copies of them).</summary>
		public void CopyValuesFrom(Line3 source)
		{
			p1 = new Vector3(source.p1);
			p2 = new Vector3(source.p2);
		}

		/// <summary>The direction p2 - p1, of unit length when <paramref name="normalized"/> is set.</summary>
		public Vector3 GetDirection(bool normalized)
		{
			Vector3 direction = p2 - p1;
			return normalized ? direction.Normalized() : direction;
		}

		/// <summary>Lengthens the segment by <paramref name="atStart"/> before p1 and <paramref name="atEnd"/> after p2.</summary>
		public void Extend(double atStart, double atEnd)
		{
			Vector3 direction = GetDirection(true);
			p1 = p1 - direction * atStart;
			p2 = p2 + direction * atEnd;
		}

		/// <summary>Same end points; in either order when <paramref name="ignoreDirection"/> is set.</summary>
		public bool NearEqual(Line3 line, bool ignoreDirection)
		{
			if (line == null)
			{
				return false;
			}
			return (p1.NearEqual(line.p1) && p2.NearEqual(line.p2)) || (ignoreDirection && p1.NearEqual(line.p2) && p2.NearEqual(line.p1));
		}

		/// <summary>The point at <paramref name="distance"/> from p1 towards p2.</summary>
		public Vector3 CreateCollinearPoint(double distance) { return p1 + Direction * distance; }

		/// <summary>The point p1 + lambda (p2 - p1).</summary>
		public Vector3 CreateCollinearPointEx(double lambda) { return p1 + (p2 - p1) * lambda; }

		public void SwapPoints() { Revert(); }

		/// <summary>The foot of the perpendicular from the point onto the (infinite) line.</summary>
		/// <summary>The point projected onto the line (its foot on it).</summary>
		public Vector3 Project(Vector3 point)
		{
			return PerpendicularPoint(point);
		}

		public Vector3 PerpendicularPoint(Vector3 point)

		{
			Vector3 d = p2 - p1;
			double lengthSquared = d.LengthSquared;
			if (lengthSquared < Util.Epsilon)
				return new Vector3(p1);
			return p1 + d * (Vector3.DotProduct(point - p1, d) / lengthSquared);
		}

		public void Revert()
		{
			Vector3 p = p1;
			p1 = p2;
			p2 = p;
		}

		public void Transform(Matrix4 m)
		{
			p1.Transform(m);
			p2.Transform(m);
		}

		public void Transform(Matrix34 m)
		{
			p1.Transform(m);
			p2.Transform(m);
		}

		/// <summary>Whether the point lies on the segment (within Util.Epsilon of it, ends included).</summary>
		public virtual bool OnLineSegment(Vector3 viewPoint)
		{
			double lambda = GetLambdaPerpendicular(viewPoint);
			return lambda > -Util.Epsilon && lambda < Length + Util.Epsilon && PerpendicularPoint(viewPoint).GetDistanceTo(viewPoint) < Util.Epsilon;
		}

		public Line3(double x1, double y1, double z1, double x2, double y2, double z2)
		{
			p1 = new Vector3(x1, y1, z1);
			p2 = new Vector3(x2, y2, z2);
		}

		public object Tag { get; set; }

		/// <summary>The distance from p1 along the line (towards p2) of the foot of the perpendicular from the point; 0 for a line without length.</summary>
		public virtual double GetLambdaPerpendicular(Vector3 giebOrg)
		{
			double length = Length;
			if (length < Util.Epsilon)
				return 0.0;
			return Vector3.DotProduct(giebOrg - p1, p2 - p1) / length;
		}

		/// <summary>The distance of the point from the segment (as Line2.GetDistanceTo, unsigned).</summary>
		public virtual double GetDistanceTo(Vector3 point)
		{
			double length = Length;
			if (length < Util.Epsilon)
				return point.GetDistanceTo(p1);
			return point.GetDistanceTo(CreateCollinearPoint(Math.Max(0.0, Math.Min(length, GetLambdaPerpendicular(point)))));
		}

		/// <summary>Moves both ends by (dx, dy, dz).</summary>
		public virtual void Translate(double dx, double dy, double dz)
		{
			Translate(new Vector3(dx, dy, dz));
		}

		/// <summary>Moves both ends by the vector.</summary>
		public virtual void Translate(Vector3 translation)
		{
			p1 = p1.AddedToPoint(translation);
			p2 = p2.AddedToPoint(translation);
		}
	}
}
