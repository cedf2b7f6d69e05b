// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyUtil.Collections
{
	/// <summary>
	/// The core's generic list.
	/// </summary>
	[Serializable]
	public class BaseList<T> : List<T>
	{
		public BaseList() { }

		public BaseList(int capacity) : base(capacity) { }

		public BaseList(IEnumerable<T> collection) : base(collection) { }
	}
}
