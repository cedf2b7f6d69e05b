// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath
{
	/// <summary>
	/// An axis-aligned box that grows by points and other bounds; empty after <see cref="Reset"/>.
	/// </summary>
	[Serializable]
	public class BoundingBox : BBox3
	{
		public BoundingBox() { }

		public BoundingBox(Vector3 min, Vector3 max) : base(min, max) { }

		/// <summary>The centre of the box (of its enclosing sphere).</summary>
		public Vector3 SphereCenter { get { return min.MidPoint(max); } }

		/// <summary>Empties the box.</summary>
		public void Reset()
		{
			min.Set(double.MaxValue, double.MaxValue, double.MaxValue);
			max.Set(double.MinValue, double.MinValue, double.MinValue);
		}

		/// <summary>Grows the box by the other bounds; empty bounds add nothing.</summary>
		public void AddBounds(IBounds bounds)
		{
			BBox3 box = bounds as BBox3;
			if (box != null)
				Add(box);
			else if (bounds != null && bounds.BoxMin.x <= bounds.BoxMax.x)
			{
				Add(bounds.BoxMin);
				Add(bounds.BoxMax);
			}
		}

		public bool Empty { get { return IsEmpty; } }

	}
}
