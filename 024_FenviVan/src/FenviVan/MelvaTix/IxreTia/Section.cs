using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class Section : RoofSection
	{
		public Section()
		{
		}

		/// <summary>A copy of the section's data.</summary>
		public Section(Section source)
		{
			ReferenceEdge = source.ReferenceEdge;
			Type = source.Type;
			RoofCreases = source.RoofCreases;
			InferiorPurlin = source.InferiorPurlin;
			RidgePurlin = source.RidgePurlin;
		}

		public virtual Guid BaseObjectReference { get; set; }

		public virtual dynamic ParentObject { get; set; }

		public override void CalcCreases()
		{
		}

		public override dynamic RoofCreases { get; set; } = new List<RoofCrease>();

		public virtual dynamic OppositeSection { get; set; }

		public virtual dynamic OppoSection { get; set; }

		public virtual void SetParents()
		{
		}

		public override void InitCreasesOfSection()
		{
		}

		public virtual void UpdateCreaseReferences()
		{
		}

		public new virtual TemplatePurlin InferiorPurlin
		{
			get { return base.InferiorPurlin; }
			set { base.InferiorPurlin = value; }
		}

		public virtual dynamic RidgePurlin { get; set; }
	}
}
