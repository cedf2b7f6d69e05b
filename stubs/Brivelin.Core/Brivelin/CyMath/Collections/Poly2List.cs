// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Poly2"/>.
	/// </summary>
	[Serializable]
	public class Poly2List : BaseList<Poly2>
	{
		public Poly2List() { }

		public Poly2List(int capacity) : base(capacity) { }

		public Poly2List(IEnumerable<Poly2> collection) : base(collection) { }

		public virtual BBox2 GetBBox()
		{
			return default(BBox2);
		}

		public virtual dynamic Contours { get; set; }

		public virtual void RemoveUnnecessaryPoints()
		{
		}
	}
}
