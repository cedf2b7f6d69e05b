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

		/// <summary>The value of the parameter of that name (0 without one).</summary>
		public double FindDouble(string name)
		{
			NcPara para = Find(name);
			return para == null ? 0.0 : para.mVal.dVal;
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

		/// <summary>Puts the parameter in place of the one of its name, or adds it where there is none.</summary>
		public virtual void Set(NcPara ncPara)
		{
			int index = FindIndex(p => p.mName == ncPara.mName);
			if (index < 0)
				Add(ncPara);
			else
				this[index] = ncPara;
		}
	}
}
