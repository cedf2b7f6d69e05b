using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class Section : RoofSection
	{
		public virtual Guid BaseObjectReference { get; set; }

		public virtual dynamic ParentObject { get; set; }

		public virtual void CalcCreases()
		{
		}

		public override dynamic RoofCreases { get; set; }

		public virtual dynamic OppositeSection { get; set; }

		public virtual dynamic OppoSection { get; set; }

		public virtual void SetParents()
		{
		}

		public virtual void InitCreasesOfSection()
		{
		}

		public virtual void UpdateCreaseReferences()
		{
		}

		public virtual TemplatePurlin InferiorPurlin { get; set; }

		public virtual dynamic RidgePurlin { get; set; }
	}
}
