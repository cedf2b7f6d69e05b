// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A 4x4 transformation with the same row vector convention as <see cref="Matrix34"/> (affine part only).
	/// </summary>
	[Serializable]
	public class Matrix4 : ICloneable
	{
		private Matrix34 m;
		/// <summary>The fourth column (projective part); 0, 0, 0, 1 for an affine matrix.</summary>
		private double m14, m24, m34, m44 = 1.0;

		public Matrix4()
		{
			m = new Matrix34();
		}

		public Matrix4(Matrix34 source)
		{
			m = new Matrix34(source);
		}

		public Matrix4(Matrix4 source)
		{
			m = new Matrix34(source.m);
			m14 = source.m14; m24 = source.m24; m34 = source.m34; m44 = source.m44;
		}

		/// <summary>A matrix from 16 values, row by row (row vector convention).</summary>
		public Matrix4(double[] values)
		{
			m = new Matrix34();
			FromArray(values);
		}

		private bool IsAffine { get { return m14 == 0.0 && m24 == 0.0 && m34 == 0.0 && m44 == 1.0; } }

		/// <summary>
		/// The 16 values row by row; with row vectors this is the column-major order that OpenGL loads.
		/// </summary>
		public double[] AsArray
		{
			get
			{
				return new double[] { m.m11, m.m12, m.m13, m14, m.m21, m.m22, m.m23, m24,
					m.m31, m.m32, m.m33, m34, m.m41, m.m42, m.m43, m44 };
			}
		}

		private void FromArray(double[] a)
		{
			m.m11 = a[0]; m.m12 = a[1]; m.m13 = a[2]; m14 = a[3];
			m.m21 = a[4]; m.m22 = a[5]; m.m23 = a[6]; m24 = a[7];
			m.m31 = a[8]; m.m32 = a[9]; m.m33 = a[10]; m34 = a[11];
			m.m41 = a[12]; m.m42 = a[13]; m.m43 = a[14]; m44 = a[15];
		}

		public double this[int row, int column]
		{
			get { return AsArray[row * 4 + column]; }
			set { double[] a = AsArray; a[row * 4 + column] = value; FromArray(a); }
		}

		public Matrix4 Transposed()
		{
			double[] a = AsArray, t = new double[16];
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					t[c * 4 + r] = a[r * 4 + c];
			return new Matrix4(t);
		}

		/// <summary>The inverse (Gauss-Jordan with pivoting); a singular matrix gives the identity.</summary>
		public Matrix4 Inverse()
		{
			double[] a = AsArray, inv = new Matrix4().AsArray;
			for (int c = 0; c < 4; c++)
			{
				int pivot = c;
				for (int r = c + 1; r < 4; r++)
					if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[pivot * 4 + c]))
						pivot = r;
				if (Math.Abs(a[pivot * 4 + c]) < 1e-300)
					return new Matrix4();
				for (int k = 0; k < 4; k++)
				{
					double t = a[c * 4 + k]; a[c * 4 + k] = a[pivot * 4 + k]; a[pivot * 4 + k] = t;
					t = inv[c * 4 + k]; inv[c * 4 + k] = inv[pivot * 4 + k]; inv[pivot * 4 + k] = t;
				}
				double d = a[c * 4 + c];
				for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; inv[c * 4 + k] /= d; }
				for (int r = 0; r < 4; r++)
				{
					if (r == c) continue;
					double f = a[r * 4 + c];
					for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; inv[r * 4 + k] -= f * inv[c * 4 + k]; }
				}
			}
			return new Matrix4(inv);
		}

		/// <summary>The view matrix of an eye at <paramref name="eye"/> looking at <paramref name="target"/> (view looks down -z).</summary>
		public static Matrix4 LookAt(Vector3 eye, Vector3 target, Vector3 up)
		{
			Vector3 z = (eye - target).Normalized();
			Vector3 x = Vector3.CrossProduct(up, z).Normalized();
			Vector3 y = Vector3.CrossProduct(z, x);
			return new Matrix4(new double[] { x.x, y.x, z.x, 0, x.y, y.y, z.y, 0, x.z, y.z, z.z, 0,
				-x.DotProduct(eye), -y.DotProduct(eye), -z.DotProduct(eye), 1 });
		}

		/// <summary>A perspective projection (as glFrustum) with the vertical field of view in radians.</summary>
		public static Matrix4 Perspective(double fieldOfView, double aspect, double near, double far)
		{
			double f = 1.0 / Math.Tan(fieldOfView / 2.0);
			return new Matrix4(new double[] { f / aspect, 0, 0, 0, 0, f, 0, 0,
				0, 0, (far + near) / (near - far), -1, 0, 0, 2 * far * near / (near - far), 0 });
		}

		/// <summary>An orthographic projection (as glOrtho).</summary>
		public static Matrix4 Orthographic(double width, double height, double near, double far)
		{
			return new Matrix4(new double[] { 2 / width, 0, 0, 0, 0, 2 / height, 0, 0,
				0, 0, -2 / (far - near), 0, 0, 0, -(far + near) / (far - near), 1 });
		}

		public static Matrix4 identityMatrix { get { return new Matrix4(); } }

		public object Clone() { return new Matrix4(this); }

		/// <summary>Makes this the system with the given origin and axes (local to world).</summary>
		public void SetCoordinateSystem(Vector3 origin, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
		{
			m = new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, zAxis.x, zAxis.y, zAxis.z, origin.x, origin.y, origin.z);
			m14 = m24 = m34 = 0.0;
			m44 = 1.0;
		}

		public Matrix34 GetMatrix34() { return new Matrix34(m); }

		/// <summary>The translation of the matrix: where it moves the origin.</summary>
		public Vector3 Origin { get { return m.Origin; } }

		public Vector3 MultPoint(Vector3 p) { return m.MultPoint(p); }

		public Vector3 MultNormal(Vector3 n) { return m.MultNormal(n); }

		public static Matrix4 Invert(Matrix4 matrix) { return matrix.IsAffine ? new Matrix4(Matrix34.Invert(matrix.m)) : matrix.Inverse(); }

		public static Matrix4 Translation(double x, double y, double z) { return new Matrix4(Matrix34.Translation(x, y, z)); }
		public static Matrix4 Translation(Vector3 v) { return new Matrix4(Matrix34.Translation(v)); }
		/// <summary>Moves the result of this transformation by v (a translation applied after it).</summary>
		public void PostTranslate(Vector3 v)
		{
			Matrix4 result = this * Translation(v);
			m = result.m;
		}

		public static Matrix4 Scaling(double x, double y, double z) { return new Matrix4(Matrix34.Scaling(x, y, z)); }
		public static Matrix4 RotationX(double angle) { return new Matrix4(Matrix34.RotationX(angle)); }
		public static Matrix4 RotationX(double cos, double sin) { return new Matrix4(Matrix34.RotationX(cos, sin)); }
		public static Matrix4 RotationY(double angle) { return new Matrix4(Matrix34.RotationY(angle)); }
		public static Matrix4 RotationY(double cos, double sin) { return new Matrix4(Matrix34.RotationY(cos, sin)); }
		public static Matrix4 RotationZ(double angle) { return new Matrix4(Matrix34.RotationZ(angle)); }

		/// <summary>
		/// Rotation by <paramref name="angle"/> (radians) about the axis through <paramref name="center"/>, in the sense of
		/// RotationX/Y/Z (the frame turned, points clockwise looking down the axis), as its callers read it: 025's rotation
		/// tool undoes Poly3.Rotate(angle) with RotationZ(-angle), CySolid's dissection turns an edge onto the x axis by its angle.
		/// </summary>
		public static Matrix4 Rotation(Vector3 center, Vector3 axis, double angle)
		{
			Vector3 a = Vector3.Normalize(axis);
			double c = Math.Cos(angle), s = -Math.Sin(angle), t = 1.0 - c;
			// Rows: images of the unit axes (Rodrigues' formula, transposed for row vectors).
			Matrix34 r = new Matrix34(
				t * a.x * a.x + c, t * a.x * a.y + s * a.z, t * a.x * a.z - s * a.y,
				t * a.x * a.y - s * a.z, t * a.y * a.y + c, t * a.y * a.z + s * a.x,
				t * a.x * a.z + s * a.y, t * a.y * a.z - s * a.x, t * a.z * a.z + c,
				0, 0, 0);
			return new Matrix4(Matrix34.Translation(-center.x, -center.y, -center.z) * r * Matrix34.Translation(center));
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			if (a.IsAffine && b.IsAffine)
				return new Matrix4(a.m * b.m);
			double[] x = a.AsArray, y = b.AsArray, p = new double[16];
			for (int r = 0; r < 4; r++)
				for (int c = 0; c < 4; c++)
					for (int k = 0; k < 4; k++)
						p[r * 4 + c] += x[r * 4 + k] * y[k * 4 + c];
			return new Matrix4(p);
		}

		/// <summary>Applies <paramref name="matrix"/> after this transformation.</summary>
		public void PostConcat(Matrix4 matrix)
		{
			CopyValuesFrom(this * matrix);
		}

		public void CopyValuesFrom(Matrix4 source)
		{
			m = new Matrix34(source.m);
			m14 = source.m14; m24 = source.m24; m34 = source.m34; m44 = source.m44;
		}

		/// <summary>
		/// Splits an affine matrix into scale, translation and rotation angles about x, y, z (applied in that order);
		/// <paramref name="fullRotation"/> gets the same angles.
		/// </summary>
		public static void Decompose(Matrix4 matrix, Vector3 scale, Vector3 translation, Vector3 rotation, Vector3 fullRotation)
		{
			Matrix34 a = matrix.m;
			scale.x = Math.Sqrt(a.m11 * a.m11 + a.m12 * a.m12 + a.m13 * a.m13);
			scale.y = Math.Sqrt(a.m21 * a.m21 + a.m22 * a.m22 + a.m23 * a.m23);
			scale.z = Math.Sqrt(a.m31 * a.m31 + a.m32 * a.m32 + a.m33 * a.m33);
			translation.x = a.m41; translation.y = a.m42; translation.z = a.m43;
			double r13 = scale.x == 0.0 ? 0.0 : a.m13 / scale.x;
			rotation.y = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -r13)));
			rotation.x = Math.Atan2(scale.y == 0.0 ? 0.0 : a.m23 / scale.y, scale.z == 0.0 ? 1.0 : a.m33 / scale.z);
			rotation.z = Math.Atan2(scale.x == 0.0 ? 0.0 : a.m12 / scale.x, scale.x == 0.0 ? 1.0 : a.m11 / scale.x);
			fullRotation.x = rotation.x; fullRotation.y = rotation.y; fullRotation.z = rotation.z;
		}

		public static explicit operator Matrix34(Matrix4 matrix) { return new Matrix34(matrix.m); }

		/// <summary>Sets this matrix to the mirror at the vertical plane through <paramref name="center"/> whose normal is <paramref name="axis"/> in plan (as Transform3D.Mirror reads it).</summary>
		public virtual void InitMirrored(Vector3 center, Vector3 axis)
		{
			Vector3 n = Vector3.Normalize(new Vector3(axis.x, axis.y, 0));
			Matrix34 r = new Matrix34(
				1 - 2 * n.x * n.x, -2 * n.x * n.y, 0,
				-2 * n.x * n.y, 1 - 2 * n.y * n.y, 0,
				0, 0, 1,
				0, 0, 0);
			m = Matrix34.Translation(-center.x, -center.y, -center.z) * r * Matrix34.Translation(center);
		}

		/// <summary>Sets this matrix to the rotation by <paramref name="angle"/> (radians) about the axis through the origin.</summary>
		public virtual void InitAxisRotated(Vector3 axis, double angle)
		{
			CopyValuesFrom(Rotation(new Vector3(0, 0, 0), axis, angle));
		}

		/// <summary>Moves points by v before this transformation (a translation applied first).</summary>
		public virtual void PreTranslate(Vector3 v)
		{
			CopyValuesFrom(Translation(v) * this);
		}
	}
}
