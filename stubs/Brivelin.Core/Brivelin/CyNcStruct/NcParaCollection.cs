// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// The parameters of an NC object, in their fixed order.
	/// </summary>
	[Serializable]
	public class NcParaCollection : List<NcPara>
	{
		public void SetCapacity(int capacity)
		{
			Capacity = Math.Max(capacity, Count);
		}

		/// <summary>The parameter of that name, or null.</summary>
		public NcPara Find(string name)
		{
			return Find(p => p.mName == name);
		}

		/// <summary>A deep copy.</summary>
		public NcParaCollection Clone()
		{
			NcParaCollection clone = new NcParaCollection();
			foreach (NcPara para in this)
			{
				clone.Add((NcPara)para.Clone());
			}
			return clone;
		}

		public virtual void Set(NcPara ncPara)
		{
		}
	}
}
