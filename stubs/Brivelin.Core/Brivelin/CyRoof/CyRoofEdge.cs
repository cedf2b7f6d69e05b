// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
	[Serializable]
	public class CyRoofEdge : Vector3
	{
		public CyRoofEdge()
		{
		}

		public CyRoofEdge(double x, double y, double z, CyRoofEdgeInfo cyRoofEdgeInfo)
			: base(x, y, z)
		{
			Info = cyRoofEdgeInfo;
		}

		public virtual CyRoofEdgeInfo Info { get; set; }

		public virtual Vector3 P2 { get; set; }

		public virtual CyRoofEdge NextEdge { get; set; }

		/// <summary>Whether the edge is of the type (<see cref="RoofEdgeInfoType"/> id, or an enum of those ids); the stand-in's edges have no other kinds.</summary>
		public virtual bool IsTyp(object hip)
		{
			return (hip is int || hip is Enum) && Info != null && Info.TypeID == Convert.ToInt32(hip);
		}

		public virtual CyRoofEdge PrevEdge { get; set; }
	}
}
