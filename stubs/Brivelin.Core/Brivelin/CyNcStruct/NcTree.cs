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

		/// <summary>The node the tree's boughs (its timber parts) hang from.</summary>
		public virtual NcNode Root { get; set; } = new NcNode(null);

		public virtual SolidObjCollection CreateSolids(object value)
		{
			return new SolidObjCollection();
		}

		public static void GenLevelListAdd(int int32, NcGenLevelElement ele)
		{
		}
	}
}
