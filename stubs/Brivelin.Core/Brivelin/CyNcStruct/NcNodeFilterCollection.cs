// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcNodeFilterCollection
	{
		public virtual bool IsIn(NcBaseNode nn)
		{
			return default(bool);
		}
	}
}
