// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class CyRoofEdgeInfo
	{
		public CyRoofEdgeInfo()
		{
		}

		public CyRoofEdgeInfo(CyRoofSurface surface)
		{
			ParentSurface = surface;
		}

		public virtual int TypeID { get; set; }

		public virtual CyRoofSurface NeighbourSurface { get; set; }

		public CyRoofEdgeInfo(CyRoofSurface roofSurface, int int32)
		{
			ParentSurface = roofSurface;
			TypeID = int32;
		}

		/// <summary>The timber node built along the edge (a hip, valley or purlin), or null.</summary>
		public virtual Brivelin.CyNcStruct.NcNode NcComponent { get; set; }

		public virtual bool IsActive { get; set; }

		public virtual CyRoofEdge NeighbourEdge { get; set; }

		/// <summary>The edge of another layer's surface that this edge corresponds to.</summary>
		public virtual CyRoofEdge CrossReference { get; set; }

		public virtual CyRoofSurface ParentSurface { get; set; }
	}
}
