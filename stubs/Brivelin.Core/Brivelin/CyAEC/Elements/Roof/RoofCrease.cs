// Stand-in for the program's missing core framework.
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyMath.Geo3D;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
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

		/// <summary>
		/// The planes that cut the crease's rafters at the eaves, as the rafter page draws the head in the section's
		/// profile (across the eaves, inward to the reference edge's left, up): <paramref name="aDir"/> the normal of the
		/// head cut (plumb, square to the rafter, horizontal for a birdsmouth, or at the cut angle);
		/// <paramref name="aSecondDir"/> the way from the head cut's eaves point to the second cut along the head, and
		/// <paramref name="bDir"/> the second cut's normal when the rafter has one that ends above its bottom (else null).
		/// False for a verge, a rafter without head cut, or a crease without section edge.
		/// </summary>
		public virtual bool GetRafterHeadPlaneDirs(ref Vector3 aDir, ref Vector3 aSecondDir, ref Vector3 bDir)
		{
			Line3 edge = ParentSection == null ? null : ParentSection.ReferenceEdge;
			if (IsVerge || Rafter == null || Rafter.CutType1 == eRafterCutType.None || edge == null)
				return false;
			Vector3 along = new Vector3(edge.p2.x - edge.p1.x, edge.p2.y - edge.p1.y, 0.0);
			if (along.Length < Brivelin.CyMath.Util.Epsilon)
				return false;
			along = along.Normalized();
			Vector3 inward = new Vector3(-along.y, along.x, 0.0);
			double headAngle;
			switch (Rafter.CutType1)
			{
				case eRafterCutType.RightAngled: headAngle = Pitch - Math.PI / 2; break;
				case eRafterCutType.Plumb: headAngle = -Math.PI / 2; break;
				case eRafterCutType.Birdsmouth: headAngle = 0.0; break;
				case eRafterCutType.Vee: headAngle = -Rafter.CutAngle1; break;
				default: headAngle = Math.PI / 2; break;
			}
			double headDistance = Math.Max(Rafter.HeadDistance, 0.01);
			aDir = ProfileNormal(inward, headAngle);
			aSecondDir = (inward * Math.Cos(headAngle) + Vector3.unitZ * Math.Sin(headAngle)) * headDistance;
			bDir = null;
			// The depth of the head's end under the rafter's top, as on the rafter page.
			double headDepth = headDistance * Math.Sin(Pitch - headAngle);
			if (Rafter.CutType2 != eRafterCutType.None && Rafter.CutType1 != eRafterCutType.Birdsmouth && Rafter.Height - headDepth > 0.001)
				bDir = ProfileNormal(inward, Rafter.CutType2 == eRafterCutType.Birdsmouth ? 0.0 : Pitch - Rafter.CutAngle2);
			return true;
		}

		/// <summary>The normal of a plane along the eaves whose line in the profile runs at <paramref name="angle"/> (from inward, up).</summary>
		private static Vector3 ProfileNormal(Vector3 inward, double angle)
		{
			return inward * -Math.Sin(angle) + Vector3.unitZ * Math.Cos(angle);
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

		/// <summary>Takes the crease values of <paramref name="source"/> (none without one): pitch, overhang, projection, height, verge, construction thickness, collar beam height, cladding thickness and (a copy of) its rafters.</summary>
		public virtual void CopyValuesFrom(RoofCrease source)
		{
			if (source == null)
				return;
			Pitch = source.Pitch;
			Overhang = source.Overhang;
			Projection = source.Projection;
			Height = source.Height;
			IsVerge = source.IsVerge;
			ConstructionThickness = source.ConstructionThickness;
			CollarBeamHeightBE = source.CollarBeamHeightBE;
			RoofCladdingThickness = source.RoofCladdingThickness;
			Rafter = (RafterProperties)source.Rafter.Clone();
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
