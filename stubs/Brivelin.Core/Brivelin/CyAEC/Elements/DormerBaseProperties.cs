// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC.Elements
{
	public class DormerBaseProperties : AECProperties
	{
		public virtual dynamic TemplateRoofSections { get; set; }

		public virtual RoofSection ParentSection { get; set; }

		public virtual dynamic SecFront { get; set; }

		public virtual dynamic SecLeft { get; set; }

		public virtual dynamic SecRight { get; set; }

		public virtual void Clear()
		{
		}

		public virtual List<RoofSection> RoofSections { get; set; }
	}
}
