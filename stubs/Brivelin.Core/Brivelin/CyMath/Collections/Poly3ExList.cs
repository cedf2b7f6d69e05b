// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Poly3Ex"/>.
	/// </summary>
	[Serializable]
	public class Poly3ExList : BaseList<Poly3Ex>
	{
		public Poly3ExList() { }

		public Poly3ExList(int capacity) : base(capacity) { }

		public Poly3ExList(IEnumerable<Poly3Ex> collection) : base(collection) { }

		/// <summary>A list of copies of the polygons.</summary>
		public new Poly3ExList Copy()
		{
			var copy = new Poly3ExList(Count);
			DeepCopyFieldsTo(copy);
			return copy;
		}

		public void Translate(Vector3 v)
		{
			ForEach(p => p.Translate(v));
		}

		/// <summary>Rotates about the axis through <paramref name="center"/> by <paramref name="angle"/> (radians).</summary>
		/// <summary>The polygons' areas together.</summary>
		public double Area
		{
			get
			{
				double area = 0.0;
				foreach (Poly3Ex polygon in this)
					area += polygon.Area;
				return area;
			}
		}

		public void Rotate(Vector3 center, Vector3 axis, double angle)
		{
			Matrix34 m = Matrix4.Rotation(center, axis, angle).GetMatrix34();
			ForEach(p => p.Transform(m));
		}

		public BBox3 GetBBox()
		{
			BBox3 box = new BBox3();
			ForEach(p => box.Add(p.GetBBox()));
			return box;
		}

		/// <summary>The polygon whose largest contour has the largest area, or null.</summary>
		public Poly3Ex GetLargestPoly()
		{
			Poly3Ex largest = null;
			foreach (Poly3Ex poly in this)
			{
				if (largest == null || poly.GetLargestPoly().Area > largest.GetLargestPoly().Area)
				{
					largest = poly;
				}
			}
			return largest;
		}

		/// <summary>A list of copies of the polygons.</summary>
		public override object Clone()
		{
			var copy = new Poly3ExList();
			DeepCopyFieldsTo(copy);
			return copy;
		}

	}
}
