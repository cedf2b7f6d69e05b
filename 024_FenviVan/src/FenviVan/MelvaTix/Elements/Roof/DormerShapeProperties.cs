using System;
using Brivelin.CyAEC.Elements;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public class DormerShapeProperties : DormerBaseProperties
	{
		public virtual void ClearBuffer()
		{
		}

		public virtual dynamic LocalPosition { get; set; }

		public virtual dynamic Width { get; set; }

		public DormerShapeProperties()
		{
		}

		public DormerShapeProperties(object dormerProperties, bool boolean)
		{
		}

		public virtual RoofSectionList RoofSections { get; set; }
	}
}
