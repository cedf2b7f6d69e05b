// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcTree
	{
		public static void GenLevelListClear()
		{
		}

		public virtual dynamic Root { get; set; }

		public virtual SolidObjCollection CreateSolids(object value)
		{
			return new SolidObjCollection();
		}

		public static void GenLevelListAdd(int int32, NcGenLevelElement ele)
		{
		}
	}
}
