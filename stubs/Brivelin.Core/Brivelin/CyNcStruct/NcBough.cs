// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	[Serializable]
	public class NcBough : NcNode
	{
		protected NcBough(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public NcBough(NcBaseNode parent)
			: base(parent)
		{
		}
	}
}
