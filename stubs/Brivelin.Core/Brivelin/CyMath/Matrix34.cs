// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// An affine transformation in 3D. Rows 1-3 are the images of the unit axes, row 4 the image of
	/// the origin (row vector convention): p' = p.x * X + p.y * Y + p.z * Z + T. A * B applies A first,
	/// then B.
	/// </summary>
	[Serializable]
	public class Matrix34 : ICloneable
	{
		public double m11, m12, m13;
		public double m21, m22, m23;
		public double m31, m32, m33;
		public double m41, m42, m43;

		/// <summary>The element in row <paramref name="row"/> (0 to 3) and column <paramref name="column"/> (0 to 2).</summary>
		public double this[int row, int column]
		{
			get
			{
				switch (row * 3 + column)
				{
					case 0: return m11; case 1: return m12; case 2: return m13;
					case 3: return m21; case 4: return m22; case 5: return m23;
					case 6: return m31; case 7: return m32; case 8: return m33;
					case 9: return m41; case 10: return m42; case 11: return m43;
					default: throw new IndexOutOfRangeException();
				}
			}
			set
			{
				switch (row * 3 + column)
				{
					case 0: m11 = value; break; case 1: m12 = value; break; case 2: m13 = value; break;
					case 3: m21 = value; break; case 4: m22 = value; break; case 5: m23 = value; break;
					case 6: m31 = value; break; case 7: m32 = value; break; case 8: m33 = value; break;
					case 9: m41 = value; break; case 10: m42 = value; break; case 11: m43 = value; break;
					default: throw new IndexOutOfRangeException();
				}
			}
		}

		/// <summary>The identity.</summary>
		public Matrix34()
		{
			m11 = m22 = m33 = 1.0;
		}

		public Matrix34(double m11, double m12, double m13, double m21, double m22, double m23,
			double m31, double m32, double m33, double m41, double m42, double m43)
		{
			this.m11 = m11; this.m12 = m12; this.m13 = m13;
			this.m21 = m21; this.m22 = m22; this.m23 = m23;
			this.m31 = m31; this.m32 = m32; this.m33 = m33;
			this.m41 = m41; this.m42 = m42; this.m43 = m43;
		}

		public Matrix34(Matrix34 source)
		{
			CopyValuesFrom(source);
		}

		/// <summary>
		/// The local system of the line from <paramref name="p1"/> to <paramref name="p2"/>, see
		/// <see cref="FromTwoPoints"/>; inverted when <paramref name="invert"/> is set.
		/// </summary>
		public Matrix34(Vector3 p1, Vector3 p2, bool invert)
		{
			CopyValuesFrom(invert ? FromTwoPointsInvers(p1, p2) : FromTwoPoints(p1, p2));
		}

		public static Matrix34 identityMatrix { get { return new Matrix34(); } }

		public Vector3 YAxis { get { return new Vector3(m21, m22, m23); } }
		public Vector3 ZAxis { get { return new Vector3(m31, m32, m33); } }
		public Vector3 Origin { get { return new Vector3(m41, m42, m43); } }

		public bool IsIdentity
		{
			get { return NearEqual(new Matrix34()); }
		}

		public object Clone() { return new Matrix34(this); }

		public void CopyValuesFrom(Matrix34 s)
		{
			m11 = s.m11; m12 = s.m12; m13 = s.m13;
			m21 = s.m21; m22 = s.m22; m23 = s.m23;
			m31 = s.m31; m32 = s.m32; m33 = s.m33;
			m41 = s.m41; m42 = s.m42; m43 = s.m43;
		}

		public Vector3 MultPoint(Vector3 p) { return MultPoint(p.x, p.y, p.z); }

		public Vector3 MultPoint(double x, double y, double z)
		{
			return new Vector3(x * m11 + y * m21 + z * m31 + m41, x * m12 + y * m22 + z * m32 + m42, x * m13 + y * m23 + z * m33 + m43);
		}

		/// <summary>The x and y of the transformed point (texture coordinates).</summary>
		public Vector2 MultPointUV(Vector3 p)
		{
			return MultPointUV(p.x, p.y, p.z);
		}

		public Vector2 MultPointUV(double x, double y, double z)
		{
			Vector3 p = MultPoint(x, y, z);
			return new Vector2(p.x, p.y);
		}

		/// <summary>Transforms a direction (no translation) and normalizes it.</summary>
		public Vector3 MultNormal(Vector3 n) { return MultNormalNotNormalize(n).Normalized(); }

		public Vector3 MultNormalNotNormalize(Vector3 n)
		{
			return new Vector3(n.x * m11 + n.y * m21 + n.z * m31, n.x * m12 + n.y * m22 + n.z * m32, n.x * m13 + n.y * m23 + n.z * m33);
		}

		public double Determinant
		{
			get
			{
				return m11 * (m22 * m33 - m23 * m32) - m12 * (m21 * m33 - m23 * m31) + m13 * (m21 * m32 - m22 * m31);
			}
		}

		/// <summary>The inverse; a singular matrix gives the identity.</summary>
		/// <summary>The inverse, as a 4x4 matrix.</summary>
		public Matrix4 Inverse() { return new Matrix4(Invert(this)); }

		public static Matrix34 Invert(Matrix34 m)
		{
			double det = m.Determinant;
			if (Math.Abs(det) < 1e-15)
			{
				return new Matrix34();
			}
			double inv = 1.0 / det;
			Matrix34 r = new Matrix34(
				(m.m22 * m.m33 - m.m23 * m.m32) * inv, (m.m13 * m.m32 - m.m12 * m.m33) * inv, (m.m12 * m.m23 - m.m13 * m.m22) * inv,
				(m.m23 * m.m31 - m.m21 * m.m33) * inv, (m.m11 * m.m33 - m.m13 * m.m31) * inv, (m.m13 * m.m21 - m.m11 * m.m23) * inv,
				(m.m21 * m.m32 - m.m22 * m.m31) * inv, (m.m12 * m.m31 - m.m11 * m.m32) * inv, (m.m11 * m.m22 - m.m12 * m.m21) * inv,
				0, 0, 0);
			Vector3 t = r.MultNormalNotNormalize(new Vector3(m.m41, m.m42, m.m43));
			r.m41 = -t.x; r.m42 = -t.y; r.m43 = -t.z;
			return r;
		}

		public void Invert() { CopyValuesFrom(Invert(this)); }

		public Matrix34 Inverted() { return Invert(this); }

		public static Matrix34 Translation(double x, double y, double z)
		{
			return new Matrix34(1, 0, 0, 0, 1, 0, 0, 0, 1, x, y, z);
		}

		public static Matrix34 Translation(Vector3 v) { return Translation(v.x, v.y, v.z); }

		public static Matrix34 Scaling(double x, double y, double z)
		{
			return new Matrix34(x, 0, 0, 0, y, 0, 0, 0, z, 0, 0, 0);
		}

		public static Matrix34 Scaling(double factor) { return Scaling(factor, factor, factor); }

		public static Matrix34 RotationX(double angle) { return RotationX(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix34 RotationY(double angle) { return RotationY(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix34 RotationZ(double angle) { return RotationZ(Math.Cos(angle), Math.Sin(angle)); }

		/// <summary>
		/// Rotation about the x axis by the angle given by its cosine and sine, as the callers use it: the frame turned by
		/// the angle, so a point is turned the other way (clockwise looking down the axis). RotationZ(angle) takes the
		/// direction (cos, sin) onto the x axis: the dormer tools' Translation(-p1) * RotationZ(Atan2(dir)) gives a point's
		/// place along an edge, a DXF block's RotationZ(-rotation) turns it counter-clockwise, and the texture frame of
		/// CySolid's faces and its sweeps (RotationY(0, -1): the sweep's z onto the path's x) rest on the same sense.
		/// </summary>
		public static Matrix34 RotationX(double cos, double sin)
		{
			return new Matrix34(1, 0, 0, 0, cos, -sin, 0, sin, cos, 0, 0, 0);
		}

		public static Matrix34 RotationY(double cos, double sin)
		{
			return new Matrix34(cos, 0, sin, 0, 1, 0, -sin, 0, cos, 0, 0, 0);
		}

		public static Matrix34 RotationZ(double cos, double sin)
		{
			return new Matrix34(cos, -sin, 0, sin, cos, 0, 0, 0, 1, 0, 0, 0);
		}

		/// <summary>
		/// The local system of the line from <paramref name="p1"/> to <paramref name="p2"/>: origin p1,
		/// x axis towards p2, y axis horizontal to the left, z axis upwards; maps local to world.
		/// </summary>
		public static Matrix34 FromTwoPoints(Vector3 p1, Vector3 p2)
		{
			Vector3 xAxis = (p2 - p1).Normalized();
			if (xAxis.IsZero)
			{
				return Translation(p1);
			}
			Vector3 yAxis = Vector3.CrossProduct(Vector3.unitZ, xAxis);
			if (yAxis.Length < Util.Epsilon)
			{
				yAxis = Vector3.unitY;
			}
			yAxis.Normalize();
			Vector3 zAxis = Vector3.CrossProduct(xAxis, yAxis).Normalized();
			return new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, zAxis.x, zAxis.y, zAxis.z, p1.x, p1.y, p1.z);
		}

		/// <summary>The inverse of <see cref="FromTwoPoints"/>: maps world to the line's local system.</summary>
		public static Matrix34 FromTwoPointsInvers(Vector3 p1, Vector3 p2)
		{
			return Invert(FromTwoPoints(p1, p2));
		}

		public static Matrix34 operator *(Matrix34 a, Matrix34 b)
		{
			return new Matrix34(
				a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31, a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32, a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33,
				a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31, a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32, a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33,
				a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31, a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32, a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33,
				a.m41 * b.m11 + a.m42 * b.m21 + a.m43 * b.m31 + b.m41, a.m41 * b.m12 + a.m42 * b.m22 + a.m43 * b.m32 + b.m42, a.m41 * b.m13 + a.m42 * b.m23 + a.m43 * b.m33 + b.m43);
		}

		public bool NearEqual(Matrix34 m)
		{
			return Util.NearEqual(m11, m.m11) && Util.NearEqual(m12, m.m12) && Util.NearEqual(m13, m.m13)
				&& Util.NearEqual(m21, m.m21) && Util.NearEqual(m22, m.m22) && Util.NearEqual(m23, m.m23)
				&& Util.NearEqual(m31, m.m31) && Util.NearEqual(m32, m.m32) && Util.NearEqual(m33, m.m33)
				&& Util.NearEqual(m41, m.m41) && Util.NearEqual(m42, m.m42) && Util.NearEqual(m43, m.m43);
		}

		/// <summary>The point <paramref name="int32"/> along the local x axis, in the outer frame.</summary>
		public virtual Vector3 MultPointX(int int32)
		{
			return MultPointX((double)int32);
		}

		/// <summary>The point <paramref name="axisLen"/> along the local x axis, in the outer frame.</summary>
		public virtual Vector3 MultPointX(double axisLen)
		{
			return MultPoint(new Vector3(axisLen, 0, 0));
		}
	}
}
