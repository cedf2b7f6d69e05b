// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	[Serializable]
	public class NcBough : NcNode
	{
		public NcBough(NcBaseNode parent)
			: base(parent)
		{
		}
	}
}
