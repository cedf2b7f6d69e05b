// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcTree
	{
		/// <summary>NC machining, the CAD engine's work: the stand-in keeps no generation level list.</summary>
		public static void GenLevelListClear()
		{
		}

		/// <summary>The node the tree's boughs (its timber parts) hang from.</summary>
		public virtual NcNode Root { get; set; } = new NcNode(null);

		/// <summary>The solid kernel's work: the stand-in builds no solids (an empty collection).</summary>
		public virtual SolidObjCollection CreateSolids(object value)
		{
			return new SolidObjCollection();
		}

		/// <summary>NC machining, the CAD engine's work: the stand-in keeps no generation level list.</summary>
		public static void GenLevelListAdd(int int32, NcGenLevelElement ele)
		{
		}
	}
}
