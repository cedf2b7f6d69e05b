using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class Section : RoofSection
	{
		public Section()
		{
			InferiorPurlin = new TemplatePurlin();
		}

		/// <summary>A copy of the section's data: its creases and eaves purlin are copies of the source's.</summary>
		public Section(Section source)
		{
			ReferenceEdge = source.ReferenceEdge;
			Type = source.Type;
			foreach (RoofCrease crease in source.RoofCreases)
			{
				Crease copy = new Crease(this);
				copy.CopyValuesFrom(crease as Crease);
				RoofCreases.Add(copy);
			}
			InferiorPurlin = source.InferiorPurlin == null ? null : source.InferiorPurlin.Copy();
			RidgePurlin = source.RidgePurlin;
		}

		public virtual Guid BaseObjectReference { get; set; }

		/// <summary>The roof element the section belongs to.</summary>
		public virtual Brivelin.CyAEC.Elements.AECElement ParentObject { get; set; }

		/// <summary>The section's creases: a section is never without one (a default crease where it has none).</summary>
		public override void CalcCreases()
		{
			if (RoofCreases.Count < 1)
				RoofCreases.Add(new Crease(this));
		}

		public virtual Section OppoSection { get; set; }

		/// <summary>Points the section's creases at this section.</summary>
		public virtual void UpdateCreaseReferences()
		{
			foreach (RoofCrease crease in RoofCreases)
				crease.ParentSection = this;
		}



		public virtual TemplatePurlin RidgePurlin { get; set; }
	}
}
