// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="double"/>.
	/// </summary>
	[Serializable]
	public class DoubleList : BaseList<double>
	{
		public DoubleList() { }

		public DoubleList(int capacity) : base(capacity) { }

		public DoubleList(IEnumerable<double> collection) : base(collection) { }
	}
}
