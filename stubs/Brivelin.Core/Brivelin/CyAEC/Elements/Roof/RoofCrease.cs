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

		/// <summary>The roof the crease belongs to: the topmost roof element above its section, or null.</summary>
		public AECRoofElement ParentRoof
		{
			get { return AECRoofElement.TopRoofElement(ParentRoofElement); }
		}

		/// <summary>The surfaces the roof engine computed for the crease (those of <see cref="CreaseReference"/>).</summary>
		public virtual Brivelin.CyMath.Collections.Poly3List GetSurfaces()
		{
			var surfaces = new Brivelin.CyMath.Collections.Poly3List();
			if (CreaseReference != null && CreaseReference.Surfaces != null)
				foreach (CyRoofSurface surface in CreaseReference.Surfaces)
					surfaces.Add(surface);
			return surfaces;
		}

		/// <summary>The width (or height) of the crease's timber of that kind; the timber is the CAD engine's (NC solids), so the stand-in's creases have none (0).</summary>
		public virtual double GetWoodDimension(RoofComponentType component, bool heightDim = false)
		{
			return 0.0;
		}

		/// <summary>The upward normal of the crease's plane (its first surface's), or the z axis without surfaces.</summary>
		public Vector3 GetCreaseNormal()
		{
			var surfaces = GetSurfaces();
			Vector3 normal = surfaces.Count > 0 ? surfaces[0].GetNormal() : Vector3.unitZ;
			if (normal.IsZero)
				return new Vector3(Vector3.unitZ);
			return normal.z < 0 ? normal * -1.0 : normal;
		}

	}
}
