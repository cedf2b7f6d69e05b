// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyNcStruct
{
	public class NcGenLevelElement
	{
		public NcGenLevelElement()
		{
		}

		public NcGenLevelElement(object treePositionFlag)
		{
		}
	}
}
