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

		public virtual Brivelin.CyMath.Vector3 LocalPosition { get; set; }

		public virtual double Width { get; set; }

		public DormerShapeProperties()
		{
		}

		public DormerShapeProperties(object dormerProperties, bool boolean)
		{
		}

		public virtual RoofSectionList RoofSections { get; set; }
	}
}
