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

		/// <summary>The roof engine's crease this crease is built from.</summary>
		public virtual CyRoofCreaseBase CreaseReference { get; set; }

		public virtual bool GetRafterHeadPlaneDirs(ref Vector3 aDir, ref Vector3 aSecondDir, ref Vector3 bDir)
		{
			return default(bool);
		}

		public virtual dynamic Rafter { get; set; }

		/// <summary>The crease's height (of its eaves line above the story).</summary>
		public virtual double Height { get; set; }

		public virtual double Pitch { get; set; }

		public virtual double Overhang { get; set; }

		/// <summary>The horizontal projection of the crease's overhang at a verge.</summary>
		public virtual double Projection { get; set; }

		/// <summary>Whether the crease is a verge (a gable end, no eaves).</summary>
		public virtual bool IsVerge { get; set; }

		/// <summary>The roof windows in the crease.</summary>
		public virtual dynamic RoofWindowList { get; set; }

		public virtual dynamic RafterRidgeType { get; set; }

		public virtual dynamic RafterRidgeCutProjection { get; set; }

		/// <summary>The roof element (section) the crease's elements are children of.</summary>
		public virtual AECElement ParentRoofElement { get; set; }
	}
}
