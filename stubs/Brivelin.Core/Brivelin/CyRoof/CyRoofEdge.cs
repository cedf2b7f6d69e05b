// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using System;
using System.Collections.Generic;

namespace Brivelin.CyRoof
{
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

		public virtual dynamic Info { get; set; }

		public virtual Vector3 P2 { get; set; }

		public virtual CyRoofEdge NextEdge { get; set; }

		public virtual bool IsTyp(object hip)
		{
			return default(bool);
		}

		public virtual CyRoofEdge PrevEdge { get; set; }
	}
}
