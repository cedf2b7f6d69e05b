// Stand-in for the program's missing core framework.
using System;
using System.Globalization;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A point or direction in 3D space.
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(Vector3Converter))]
	public class Vector3 : ICloneable, Geo3D.IGeo3D
	{
		public double x;
		public double y;
		public double z;

		public Vector3() { }

		public Vector3(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(Vector3 source)
		{
			this.x = source.x;
			this.y = source.y;
			this.z = source.z;
		}

		public Vector3(Vector2 source, double z)
		{
			this.x = source.x;
			this.y = source.y;
			this.z = z;
		}

		public Vector3(Vector2 source) : this(source, 0.0) { }

		public static Vector3 zeroVector { get { return new Vector3(); } }
		public static Vector3 unitX { get { return new Vector3(1, 0, 0); } }
		public static Vector3 unitY { get { return new Vector3(0, 1, 0); } }
		public static Vector3 unitZ { get { return new Vector3(0, 0, 1); } }
		public static Vector3 negativeUnitX { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 negativeUnitY { get { return new Vector3(0, -1, 0); } }
		public static Vector3 negativeUnitZ { get { return new Vector3(0, 0, -1); } }

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public double Z { get { return z; } set { z = value; } }

		public double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }

		public double SquaredLength { get { return x * x + y * y + z * z; } }

		public double LengthSquared { get { return x * x + y * y + z * z; } }

		/// <summary>A user object carried with the point (not serialized).</summary>
		[NonSerialized]
		private object tag;

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public bool IsZero { get { return Length < Util.Epsilon; } }

		public double this[int index]
		{
			get { return index == 0 ? x : index == 1 ? y : z; }
			set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
		}

		public object Clone() { return new Vector3(this); }

		/// <summary>Takes the coordinates of a point given as geometry (nothing for other geometry).</summary>
		public void CopyValuesFrom(Geo3D.IGeo3D source)
		{
			Vector3 point = source as Vector3;
			if (point != null)
				CopyValuesFrom(point);
		}

		public void CopyValuesFrom(Vector3 source)
		{
			x = source.x;
			y = source.y;
			z = source.z;
		}

		public void Set(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>Normalizes this vector in place and returns its length before scaling; a zero vector stays zero.</summary>
		public double Normalize()
		{
			double length = Length;
			if (length > 0.0)
			{
				x /= length;
				y /= length;
				z /= length;
			}
			return length;
		}

		public static Vector3 Normalize(Vector3 v) { return v.Normalized(); }

		public Vector3 Normalized()
		{
			Vector3 n = new Vector3(this);
			n.Normalize();
			return n;
		}

		public void Invert() { x = -x; y = -y; z = -z; }

		public Vector3 Inverted() { return new Vector3(-x, -y, -z); }

		public void Scale(double factor) { x *= factor; y *= factor; z *= factor; }
		public void Scale(double sx, double sy, double sz) { x *= sx; y *= sy; z *= sz; }
		/// <summary>Exchanges the coordinates of this vector and v.</summary>
		public void Swap(Vector3 v)
		{
			double tx = x, ty = y, tz = z;
			x = v.x; y = v.y; z = v.z;
			v.x = tx; v.y = ty; v.z = tz;
		}

		public Vector3 Scaled(double factor) { return new Vector3(x * factor, y * factor, z * factor); }

		public void AddToPoint(Vector3 v) { x += v.x; y += v.y; z += v.z; }

		public Vector3 AddedToPoint(Vector3 v) { return new Vector3(x + v.x, y + v.y, z + v.z); }

		public Vector3 Subtracted(Vector3 v) { return new Vector3(x - v.x, y - v.y, z - v.z); }

		/// <summary>The unit direction from <paramref name="v"/> to this point.</summary>
		public Vector3 SubtractNormalized(Vector3 v) { return Subtracted(v).Normalized(); }

		public void Translate(double dx, double dy, double dz) { x += dx; y += dy; z += dz; }

		public void Translate(Vector3 v) { AddToPoint(v); }

		/// <summary>Turns the vector about the z axis by the angle (radians, counter-clockwise).</summary>
		public void RotateZ(double angle) { CopyValuesFrom(RotatedZ(angle)); }

		public Vector3 RotatedZ(double angle)
		{
			double c = Math.Cos(angle), s = Math.Sin(angle);
			return new Vector3(x * c - y * s, x * s + y * c, z);
		}

		public void CopyValuesTo(Vector3 destination) { destination.CopyValuesFrom(this); }

		public void Transform(Matrix34 m) { CopyValuesFrom(m.MultPoint(this)); }


		public Vector3 Transformed(Matrix34 m) { return m.MultPoint(this); }

		public void Transform(Matrix4 m) { CopyValuesFrom(m.MultPoint(this)); }

		/// <summary>Turns the point about the axis through the centre by the angle.</summary>
		public void Rotate(Vector3 center, Vector3 axis, double angle) { Transform(Matrix4.Rotation(center, axis, angle)); }

		public Vector3 Transformed(Matrix4 m) { return m.MultPoint(this); }

		/// <summary>Transforms this direction by the matrix without its translation; the length may change.</summary>
		public void TransformDirection(Matrix4 m) { CopyValuesFrom(m.GetMatrix34().MultNormalNotNormalize(this)); }

		public double GetDistanceTo(Vector3 v) { return Subtracted(v).Length; }

		/// <summary>The angle of the vector in the xy plane (radians from the x axis).</summary>
		public double Angle { get { return Math.Atan2(y, x); } }

		public Vector3 MidPoint(Vector3 v) { return new Vector3((x + v.x) * 0.5, (y + v.y) * 0.5, (z + v.z) * 0.5); }

		public double DotProduct(Vector3 v) { return x * v.x + y * v.y + z * v.z; }

		public Vector3 CrossProduct(Vector3 v) { return CrossProduct(this, v); }

		public static double DotProduct(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 CrossProduct(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>The angle between this vector and <paramref name="v"/> in radians (0..PI).</summary>
		public double GetAngleTo(Vector3 v)
		{
			double denom = Length * v.Length;
			if (denom <= 0.0)
			{
				return 0.0;
			}
			return Util.ACos(DotProduct(v) / denom);
		}

		/// <summary>This vector turned by 90 degrees counter-clockwise in the XY plane.</summary>
		public Vector3 Perpendiculared() { return new Vector3(-y, x, z); }

		/// <summary>This vector turned by 90 degrees clockwise in the XY plane.</summary>
		public Vector3 PerpendicularedRight() { return new Vector3(y, -x, z); }

		public bool NearEqual(Vector3 v) { return NearEqual(v, Util.Epsilon); }

		public bool NearEqual(Vector3 v, double epsilon)
		{
			return (object)v != null && Math.Abs(x - v.x) < epsilon && Math.Abs(y - v.y) < epsilon && Math.Abs(z - v.z) < epsilon;
		}

		/// <summary>
		/// The parameter of the foot of the perpendicular from <paramref name="point"/> onto the line
		/// p1 + lambda (p2 - p1).
		/// </summary>
		public static double GetLambdaPlumb(Vector3 p1, Vector3 p2, Vector3 point)
		{
			Vector3 dir = p2 - p1;
			double len2 = dir.SquaredLength;
			if (len2 <= 0.0)
			{
				return 0.0;
			}
			return DotProduct(point - p1, dir) / len2;
		}

		/// <summary>
		/// The point where the line through <paramref name="p1"/> and <paramref name="p2"/> meets the plane,
		/// false when the line runs parallel to it.
		/// </summary>
		public static bool IntersectionLinePlane(Vector3 p1, Vector3 p2, Vector3 planePoint, Vector3 planeNormal, ref Vector3 intersection)
		{
			Vector3 dir = p2 - p1;
			double denom = DotProduct(planeNormal, dir);
			if (Math.Abs(denom) < Util.Epsilon)
			{
				return false;
			}
			double lambda = DotProduct(planeNormal, planePoint - p1) / denom;
			intersection = p1 + dir * lambda;
			return true;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, double f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(double f, Vector3 a) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, double f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static Vector3 operator *(Vector3 a, Matrix34 m) { return m.MultPoint(a); }

		/// <summary>The cross product.</summary>
		public static Vector3 operator *(Vector3 a, Vector3 b) { return CrossProduct(a, b); }
		public static Vector3 operator *(Matrix34 m, Vector3 a) { return m.MultPoint(a); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2})", x, y, z);
		}

		/// <summary>The point moved vertically onto the plane through <paramref name="plPoint"/>; null where the plane is vertical.</summary>
		public static Vector3 PiercingVertialWidthPlane(Vector3 p, Vector3 plPoint, Vector3 plNormal)
		{
			if (Math.Abs(plNormal.z) < 1e-12)
				return null;
			double z = plPoint.z - ((p.x - plPoint.x) * plNormal.x + (p.y - plPoint.y) * plNormal.y) / plNormal.z;
			return new Vector3(p.x, p.y, z);
		}
	}
}
