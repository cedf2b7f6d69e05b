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

		/// <summary>The section the crease belongs to.</summary>
		public virtual RoofSection ParentSection { get; set; }

		/// <summary>The roof engine's crease this crease is built from.</summary>
		public virtual CyRoofCreaseBase CreaseReference { get; set; }

		/// <summary>Roof construction the stand-in does not compute (left undone): false, so callers cut no rafter head plane.</summary>
		public virtual bool GetRafterHeadPlaneDirs(ref Vector3 aDir, ref Vector3 aSecondDir, ref Vector3 bDir)
		{
			return default(bool);
		}

		/// <summary>The template of the crease's rafters: their section, spacing and cuts.</summary>
		public virtual RafterProperties Rafter { get; set; } = new RafterProperties();

		/// <summary>The crease's height (of its eaves line above the story).</summary>
		public virtual double Height { get; set; }

		public virtual double Pitch { get; set; }

		public virtual double Overhang { get; set; }

		/// <summary>The horizontal projection of the crease's overhang at a verge.</summary>
		public virtual double Projection { get; set; }

		/// <summary>Whether the crease is a verge (a gable end, no eaves).</summary>
		public virtual bool IsVerge { get; set; }

		/// <summary>The thickness of the roof construction (rafter depth) under the cladding.</summary>
		public virtual double ConstructionThickness { get; set; }

		/// <summary>The height of the crease's collar beams above the eaves.</summary>
		public virtual double CollarBeamHeightBE { get; set; }

		/// <summary>The thickness of the crease's roof cladding.</summary>
		public virtual double RoofCladdingThickness { get; set; }

		/// <summary>Takes the crease values of <paramref name="source"/> (none without one): pitch, overhang, projection, height and verge.</summary>
		public virtual void CopyValuesFrom(RoofCrease source)
		{
			if (source == null)
				return;
			Pitch = source.Pitch;
			Overhang = source.Overhang;
			Projection = source.Projection;
			Height = source.Height;
			IsVerge = source.IsVerge;
		}

		public virtual void CopyValuesTo(RoofCrease destination)
		{
			destination.CopyValuesFrom(this);
		}

		/// <summary>The roof windows in the crease.</summary>
		public virtual List<BaseOpening> RoofWindowList { get; set; }

		/// <summary>How the rafters are cut at the ridge.</summary>
		public virtual eRafterRidgeType RafterRidgeType { get; set; }

		/// <summary>How far the ridge cut reaches back.</summary>
		public virtual double RafterRidgeCutProjection { get; set; }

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
