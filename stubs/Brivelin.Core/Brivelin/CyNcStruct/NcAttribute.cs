// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	[Serializable]
	public class NcAttribute
	{
		public virtual string mName { get; set; }

		public virtual string mVal { get; set; }

		public NcAttribute()
		{
		}

		/// <summary>The attribute <paramref name="value"/> with the value <paramref name="value2"/>.</summary>
		public NcAttribute(string value, string value2, bool boolean)
		{
			mName = value;
			mVal = value2;
		}
	}
}
