// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo3D;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements.Roof
{
	[Serializable]
	public class RoofSection
	{
		public virtual Line3 ReferenceEdge { get; set; }

		/// <summary>What the section is on its edge.</summary>
		public virtual RoofSectionType Type { get; set; }

		/// <summary>The creases of the section, the lowest first.</summary>
		public virtual List<RoofCrease> RoofCreases { get; set; } = new List<RoofCrease>();

		/// <summary>The purlin under the section's eaves.</summary>
		public virtual TemplatePurlin InferiorPurlin { get; set; }

		/// <summary>How far the ridge cut of the section's rafters reaches back.</summary>
		public virtual double RafterRidgeCutProjection { get; set; }

		/// <summary>The jamb wall and sill under the section's eaves.</summary>
		public virtual JampSillProperties JampSillProps { get; set; } = new JampSillProperties();

		/// <summary>The section across the roof from this one (its ridge neighbour), or null.</summary>
		public virtual RoofSection OppositeSection { get; set; }

		/// <summary>Sets up the creases of the section: the roof engine's work.</summary>
		public virtual void InitCreasesOfSection()
		{
		}

		/// <summary>Computes the creases' geometry: the roof engine's work.</summary>
		public virtual void CalcCreases()
		{
		}

		/// <summary>Makes the section its creases' section.</summary>
		public virtual void SetParents()
		{
			foreach (RoofCrease crease in RoofCreases)
				crease.ParentSection = this;
		}

		public virtual WallInfo WallInfo { get; set; } = new WallInfo();

		/// <summary>The dialog page that shows the section.</summary>
		[field: NonSerialized]
		public object DialogPage { get; set; }

		/// <summary>The properties of the purlin under the section's jamb.</summary>
		public object JampPurlProps { get; set; }

		/// <summary>Moves the section up (down for a negative height): its reference edge.</summary>
		public virtual void MoveZ(double height)
		{
			if (ReferenceEdge == null)
				return;
			ReferenceEdge.p1.z += height;
			ReferenceEdge.p2.z += height;
		}
	}
}
