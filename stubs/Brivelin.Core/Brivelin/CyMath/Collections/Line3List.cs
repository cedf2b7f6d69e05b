// Stand-in for the program's missing core framework.
using Brivelin.CyNcStruct.Lib3D;
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Line3"/>.
	/// </summary>
	[Serializable]
	public class Line3List : BaseList<Line3>
	{
		public Line3List() { }

		public Line3List(int capacity) : base(capacity) { }

		public Line3List(IEnumerable<Line3> collection) : base(collection) { }

		public virtual RayXYZArray Rays { get; set; }
	}
}
