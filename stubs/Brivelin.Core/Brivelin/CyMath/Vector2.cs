// Stand-in for the program's missing core framework.
using System;
using System.Globalization;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A point or direction in the plane.
	/// </summary>
	[Serializable]
	public class Vector2 : ICloneable
	{
		public double x;
		public double y;

		public Vector2() { }

		public Vector2(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public Vector2(Vector2 source)
		{
			this.x = source.x;
			this.y = source.y;
		}

		public Vector2(Vector3 source)
		{
			this.x = source.x;
			this.y = source.y;
		}

		public static Vector2 zeroVector { get { return new Vector2(); } }
		public static Vector2 unitX { get { return new Vector2(1, 0); } }
		public static Vector2 unitY { get { return new Vector2(0, 1); } }

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }

		public double Length { get { return Math.Sqrt(x * x + y * y); } }

		public object Clone() { return new Vector2(this); }

		public void SetValues(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>Turns this point about <paramref name="center"/> by <paramref name="angle"/> (radians, counter-clockwise).</summary>
		/// <summary>Limits both coordinates to [min, max].</summary>
		public void Clamp(double min, double max)
		{
			x = Math.Max(min, Math.Min(max, x));
			y = Math.Max(min, Math.Min(max, y));
		}

		public void Rotate(double angle)
		{
			Rotate(new Vector2(), angle);
		}

		public void Rotate(Vector2 center, double angle)
		{
			double c = Math.Cos(angle), s = Math.Sin(angle);
			double dx = x - center.x, dy = y - center.y;
			x = center.x + dx * c - dy * s;
			y = center.y + dx * s + dy * c;
		}

		public void CopyValuesFrom(Vector2 source)
		{
			x = source.x;
			y = source.y;
		}

		public Vector2 Normalize()
		{
			double length = Length;
			if (length > 0.0)
			{
				x /= length;
				y /= length;
			}
			return this;
		}

		public static Vector2 Vector2FromAngle(double angle) { return new Vector2(Math.Cos(angle), Math.Sin(angle)); }

		public double GetDistanceTo(Vector2 v) { return (this - v).Length; }

		/// <summary>The opposite vector.</summary>
		public Vector2 Inverted() { return new Vector2(-x, -y); }

		/// <summary>Whether the point lies left of the line from a to b.</summary>
		public bool OnLeftSide(Vector2 a, Vector2 b) { return (b - a).CrossProduct(this - a) > 0.0; }

		/// <summary>The unit vector from v to this point.</summary>
		public Vector2 SubtractNormalized(Vector2 v) { return (this - v).Normalize(); }

		/// <summary>This vector turned a right angle clockwise.</summary>
		public Vector2 PerpendicularedRight() { return new Vector2(y, -x); }

		public Vector2 MidPoint(Vector2 v) { return new Vector2((x + v.x) * 0.5, (y + v.y) * 0.5); }

		/// <summary>The point at a distance along a direction from this point.</summary>
		public Vector2 AddedToPoint(double distance, Vector2 direction) { return new Vector2(x + direction.x * distance, y + direction.y * distance); }

		public double DotProduct(Vector2 v) { return x * v.x + y * v.y; }

		/// <summary>The z component of the cross product.</summary>
		public double CrossProduct(Vector2 v) { return x * v.y - y * v.x; }

		public Vector2 Perpendiculared() { return new Vector2(-y, x); }

		public Vector2 AddedToPoint(Vector2 v) { return new Vector2(x + v.x, y + v.y); }

		/// <summary>The angle of the vector from the x axis, in radians (-pi to pi).</summary>
		public double Angle { get { return Math.Atan2(y, x); } }

		public Vector2 Subtracted(Vector2 v) { return new Vector2(x - v.x, y - v.y); }

		public void Translate(double dx, double dy) { x += dx; y += dy; }

		public void Translate(Vector2 v) { x += v.x; y += v.y; }

		public bool NearEqual(Vector2 v) { return NearEqual(v, Util.Epsilon); }

		public bool NearEqual(Vector2 v, double epsilon)
		{
			return (object)v != null && Math.Abs(x - v.x) < epsilon && Math.Abs(y - v.y) < epsilon;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, double f) { return new Vector2(a.x * f, a.y * f); }
		public static Vector2 operator *(double f, Vector2 a) { return new Vector2(a.x * f, a.y * f); }
		public static Vector2 operator /(Vector2 a, double f) { return new Vector2(a.x / f, a.y / f); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}; {1})", x, y);
		}

		/// <summary>Whether this point lies on the segment from <paramref name="p1"/> to <paramref name="p2"/>, its ends included.</summary>
		public virtual bool OnLineSegment(Vector2 p1, Vector2 p2)
		{
			return OnLineSegment(p1, p2, true);
		}

		public object Tag { get; set; }

		public Vector2(double x, double y, object tag)
			: this(x, y)
		{
			Tag = tag;
		}

		/// <summary>Whether this point lies on the segment from <paramref name="p1"/> to <paramref name="p2"/> (within Util.Epsilon); its ends count only with <paramref name="withEnds"/>.</summary>
		public virtual bool OnLineSegment(Vector2 p1, Vector2 p2, bool withEnds)
		{
			if (NearEqual(p1) || NearEqual(p2))
				return withEnds;
			return new Geo2D.Line2(p1, p2).OnLineSegment(this);
		}

		/// <summary>The vector of length 1 in this vector's direction.</summary>
		public Vector2 Normalized() { return new Vector2(x, y).Normalize(); }

		/// <summary>Moves the point the distance along the direction.</summary>
		public void AddToPoint(double distance, Vector2 direction) { x += direction.x * distance; y += direction.y * distance; }

		/// <summary>Turns this vector a right angle counter-clockwise.</summary>
		public void Perpendicular() { double t = x; x = -y; y = t; }
	}
}
