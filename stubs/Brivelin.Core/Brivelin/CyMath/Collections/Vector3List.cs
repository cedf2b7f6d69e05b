// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// A list of <see cref="Vector3"/>.
	/// </summary>
	[Serializable]
	public class Vector3List : BaseList<Vector3>
	{
		public Vector3List() { }

		public Vector3List(int capacity) : base(capacity) { }

		public Vector3List(IEnumerable<Vector3> collection) : base(collection) { }
	}
}
