// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	public class RoofCrease
	{
		/// <summary>Adds the outline's points to the hole surface as its edges, each bordering an element.</summary>
		public static void ReplacementHoleAddEdges(Poly3 transform, CyRoofSurface srf)
		{
			foreach (Vector3 p in transform.Points)
				srf.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo { TypeID = RoofEdgeInfoType.rfeElement }));
		}

		public virtual dynamic ParentSection { get; set; }

		/// <summary>The roof windows set into the crease's surface.</summary>
		public virtual List<Brivelin.CyAEC.Elements.BaseOpening> RoofWindowList { get; } = new List<Brivelin.CyAEC.Elements.BaseOpening>();

		public virtual bool GetRafterHeadPlaneDirs(ref Vector3 aDir, ref Vector3 aSecondDir, ref Vector3 bDir)
		{
			return default(bool);
		}

		public virtual dynamic Rafter { get; set; }
	}
}
