// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcAttribute
	{
		public virtual string mVal { get; set; }

		public NcAttribute()
		{
		}

		public NcAttribute(string value, string value2, bool boolean)
		{
		}
	}
}
