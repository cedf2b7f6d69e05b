// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Line2"/>.
	/// </summary>
	[Serializable]
	public class Line2List : BaseList<Line2>
	{
		public Line2List() { }

		public Line2List(int capacity) : base(capacity) { }

		public Line2List(IEnumerable<Line2> collection) : base(collection) { }
	}
}
