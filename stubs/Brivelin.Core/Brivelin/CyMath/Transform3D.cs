// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// A 3D transform kept as one matrix (row vector convention: a change applied after the current
	/// matrix acts in the parent's space, a Pre change in the local space). Every change sets
	/// <see cref="Dirty"/> and raises <see cref="Changed"/>.
	/// </summary>
	[Serializable]
	public class Transform3D : ICloneable
	{
		private Matrix4 matrix = new Matrix4();
		private bool dirty;

		[field: NonSerialized]
		public event EventHandler Changed;

		public Transform3D() { }

		public Transform3D(Transform3D source)
		{
			matrix = new Matrix4(source.matrix);
		}

		public Transform3D(Matrix4 matrix)
		{
			this.matrix = new Matrix4(matrix);
		}

		public object Clone() { return new Transform3D(this); }

		public void CopyValuesFrom(Transform3D source)
		{
			Matrix = source.matrix;
		}

		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		public Matrix4 Matrix
		{
			get { return matrix; }
			set { Set(new Matrix4(value)); }
		}

		public Matrix4 InverseMatrix { get { return Matrix4.Invert(matrix); } }

		private void Set(Matrix4 value)
		{
			matrix = value;
			dirty = true;
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		private void Post(Matrix4 m) { Set(matrix * m); }

		private void Pre(Matrix4 m) { Set(m * matrix); }

		public void Move(double dx, double dy, double dz) { Post(Matrix4.Translation(dx, dy, dz)); }

		/// <summary>Applies the matrix after the transformation.</summary>
		public void Transform(Matrix4 m) { Post(m); }
		public void Move(Vector3 delta) { Move(delta.x, delta.y, delta.z); }
		public void Move(double dx, double dy) { Move(dx, dy, 0.0); }
		public void Move(Vector2 delta) { Move(delta.x, delta.y, 0.0); }

		public void MoveTo(double x, double y, double z)
		{
			matrix[3, 0] = x; matrix[3, 1] = y; matrix[3, 2] = z;
			Set(matrix);
		}
		public void MoveTo(Vector3 pos) { MoveTo(pos.x, pos.y, pos.z); }
		public void MoveTo(double x, double y) { MoveTo(x, y, matrix[3, 2]); }
		public void MoveTo(Vector2 pos) { MoveTo(pos.x, pos.y); }

		public void ResetTranslate() { MoveTo(0.0, 0.0, 0.0); }

		public Vector3 ExtractTranslate() { return new Vector3(matrix[3, 0], matrix[3, 1], matrix[3, 2]); }

		public void Scale(double sx, double sy, double sz) { Post(Matrix4.Scaling(sx, sy, sz)); }
		public void Scale(Vector3 sv) { Scale(sv.x, sv.y, sv.z); }
		public void Scale(double sx, double sy) { Scale(sx, sy, 1.0); }
		public void Scale(Vector2 sv) { Scale(sv.x, sv.y, 1.0); }

		public void PreScale(double sx, double sy, double sz) { Pre(Matrix4.Scaling(sx, sy, sz)); }
		public void PreScale(Vector3 sv) { PreScale(sv.x, sv.y, sv.z); }
		public void PreScale(double sx, double sy) { PreScale(sx, sy, 1.0); }
		public void PreScale(Vector2 sv) { PreScale(sv.x, sv.y, 1.0); }

		/// <summary>The length of each axis row of the matrix.</summary>
		private double AxisLength(int row)
		{
			return Math.Sqrt(matrix[row, 0] * matrix[row, 0] + matrix[row, 1] * matrix[row, 1] + matrix[row, 2] * matrix[row, 2]);
		}

		/// <summary>Sets each axis to unit length, keeping rotation and translation.</summary>
		public void ResetScale()
		{
			Matrix4 m = new Matrix4(matrix);
			for (int r = 0; r < 3; r++)
			{
				double length = AxisLength(r);
				if (length > 0.0)
					for (int c = 0; c < 3; c++)
						m[r, c] = matrix[r, c] / length;
			}
			Set(m);
		}

		// RotateX/Y/Z turn points counter-clockwise; Matrix4.RotationX/Y/Z and Rotate(center, axis, angle) turn the frame.
		public void RotateX(double angle) { Post(Matrix4.RotationX(-angle)); }
		public void RotateY(double angle) { Post(Matrix4.RotationY(-angle)); }
		public void RotateZ(double angle) { Post(Matrix4.RotationZ(-angle)); }
		public void Rotate(double angle) { RotateZ(angle); }
		public void Rotate(double rx, double ry, double rz) { Post(Matrix4.RotationX(-rx) * Matrix4.RotationY(-ry) * Matrix4.RotationZ(-rz)); }
		public void Rotate(Vector3 rot) { Rotate(rot.x, rot.y, rot.z); }
		public void Rotate(Vector3 center, Vector3 axis, double angle) { Post(Matrix4.Rotation(center, axis, angle)); }

		/// <summary>Clears the rotation, keeping the scale of each axis and the translation.</summary>
		public void ResetRotation()
		{
			Matrix4 m = new Matrix4(matrix);
			for (int r = 0; r < 3; r++)
			{
				double length = AxisLength(r);
				for (int c = 0; c < 3; c++)
					m[r, c] = r == c ? length : 0.0;
			}
			Set(m);
		}

		/// <summary>Reflects at the plane through <paramref name="center"/> with the normal <paramref name="axis"/>.</summary>
		public void Mirror(Vector3 center, Vector3 axis)
		{
			Vector3 n = Vector3.Normalize(axis);
			Matrix4 r = new Matrix4();
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					r[i, j] = (i == j ? 1.0 : 0.0) - 2.0 * n[i] * n[j];
			Post(Matrix4.Translation(-center.x, -center.y, -center.z) * r * Matrix4.Translation(center));
		}

		public void Mirror(Plane plane) { Mirror(plane.Point, plane.Normal); }

		public void Reset() { Set(new Matrix4()); }
	}
}
