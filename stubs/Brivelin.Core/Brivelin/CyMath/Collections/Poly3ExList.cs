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
	}
}
