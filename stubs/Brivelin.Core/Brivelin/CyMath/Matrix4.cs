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
		}

		public static Matrix4 identityMatrix { get { return new Matrix4(); } }

		public object Clone() { return new Matrix4(this); }

		/// <summary>Makes this the system with the given origin and axes (local to world).</summary>
		public void SetCoordinateSystem(Vector3 origin, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
		{
			m = new Matrix34(xAxis.x, xAxis.y, xAxis.z, yAxis.x, yAxis.y, yAxis.z, zAxis.x, zAxis.y, zAxis.z, origin.x, origin.y, origin.z);
		}

		public Matrix34 GetMatrix34() { return new Matrix34(m); }

		public Vector3 MultPoint(Vector3 p) { return m.MultPoint(p); }

		public Vector3 MultNormal(Vector3 n) { return m.MultNormal(n); }

		public static Matrix4 Invert(Matrix4 matrix) { return new Matrix4(Matrix34.Invert(matrix.m)); }

		public static Matrix4 Translation(double x, double y, double z) { return new Matrix4(Matrix34.Translation(x, y, z)); }
		public static Matrix4 Translation(Vector3 v) { return new Matrix4(Matrix34.Translation(v)); }
		public static Matrix4 Scaling(double x, double y, double z) { return new Matrix4(Matrix34.Scaling(x, y, z)); }
		public static Matrix4 RotationX(double angle) { return new Matrix4(Matrix34.RotationX(angle)); }
		public static Matrix4 RotationY(double angle) { return new Matrix4(Matrix34.RotationY(angle)); }
		public static Matrix4 RotationZ(double angle) { return new Matrix4(Matrix34.RotationZ(angle)); }

		/// <summary>Rotation by <paramref name="angle"/> (radians) about the axis through <paramref name="center"/>.</summary>
		public static Matrix4 Rotation(Vector3 center, Vector3 axis, double angle)
		{
			Vector3 a = Vector3.Normalize(axis);
			double c = Math.Cos(angle), s = Math.Sin(angle), t = 1.0 - c;
			// Rows: images of the unit axes (Rodrigues' formula, transposed for row vectors).
			Matrix34 r = new Matrix34(
				t * a.x * a.x + c, t * a.x * a.y + s * a.z, t * a.x * a.z - s * a.y,
				t * a.x * a.y - s * a.z, t * a.y * a.y + c, t * a.y * a.z + s * a.x,
				t * a.x * a.z + s * a.y, t * a.y * a.z - s * a.x, t * a.z * a.z + c,
				0, 0, 0);
			return new Matrix4(Matrix34.Translation(-center.x, -center.y, -center.z) * r * Matrix34.Translation(center));
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b) { return new Matrix4(a.m * b.m); }

		public static explicit operator Matrix34(Matrix4 matrix) { return new Matrix34(matrix.m); }
	}
}
