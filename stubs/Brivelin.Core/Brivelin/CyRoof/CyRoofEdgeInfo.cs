// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	public class CyRoofEdgeInfo
	{
		public CyRoofEdgeInfo()
		{
		}

		public CyRoofEdgeInfo(CyRoofSurface surface)
		{
		}

		public virtual int TypeID { get; set; }

		public virtual dynamic NeighbourSurface { get; set; }

		public CyRoofEdgeInfo(CyRoofSurface roofSurface, int int32)
		{
		}

		public virtual dynamic NcComponent { get; set; }

		public virtual bool IsActive { get; set; }

		public virtual CyRoofEdge NeighbourEdge { get; set; }

		public virtual dynamic ParentSurface { get; set; }
	}
}
