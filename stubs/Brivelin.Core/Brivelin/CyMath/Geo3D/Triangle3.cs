// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyMath.Geo3D
{
	/// <summary>
	/// A triangle in space with the corners p1, p2, p3.
	/// </summary>
	[Serializable]
	public class Triangle3
	{
		public Vector3 p1;
		public Vector3 p2;
		public Vector3 p3;

		public Triangle3(Vector3 p1, Vector3 p2, Vector3 p3)
		{
			this.p1 = p1;
			this.p2 = p2;
			this.p3 = p3;
		}

		public object Tag { get; set; }

		public void Transform(Matrix34 m)
		{
			p1.Transform(m);
			p2.Transform(m);
			p3.Transform(m);
		}

		public void Transform(Matrix4 m)
		{
			p1.Transform(m);
			p2.Transform(m);
			p3.Transform(m);
		}

		public double Area
		{
			get { return 0.5 * Vector3.CrossProduct(p2 - p1, p3 - p1).Length; }
		}

		public BBox3 GetBBox() { return new BBox3(new[] { p1, p2, p3 }); }

		/// <summary>The closed polygon p1, p2, p3.</summary>
		public Poly3 CreatePolygon()
		{
			Poly3 poly = new Poly3(new[] { p1, p2, p3 });
			poly.Closed = true;
			return poly;
		}

		public Triangle3()
		{
		}

		public virtual Vector3 Normal { get; set; }
	}
}
