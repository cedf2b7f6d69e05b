// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcNodeFilterCollection
	{
		/// <summary>NC machining, the CAD engine's work: the stand-in has no filters, so no node is in one (false).</summary>
		public virtual bool IsIn(NcBaseNode nn)
		{
			return default(bool);
		}
	}
}
