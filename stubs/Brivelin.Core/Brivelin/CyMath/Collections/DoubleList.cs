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

		/// <summary>Sorts the values and drops each that lies within <paramref name="tolerance"/> of the last one kept.</summary>
		public void RemoveDuplicates(double tolerance)
		{
			Sort();
			for (int i = Count - 1; i > 0; i--)
			{
				if (this[i] - this[i - 1] <= tolerance)
				{
					RemoveAt(i);
				}
			}
		}
	}
}
