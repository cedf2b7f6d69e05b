using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class TemplatePurlin
	{
		/// <summary>Whether the purlin is built.</summary>
		public virtual bool ToCreate { get; set; }

		public virtual double SuppHeight { get; set; }

		public virtual double GroundDist { get; set; }

		public virtual Vector2 Size { get; set; }

		public virtual double PlumbDis { get; set; }

		/// <summary>How the purlin's place is given.</summary>
		public virtual ePurlinLocationType LocationType { get; set; }

		public virtual ePurlinAlignment Alignment { get; set; }

		public virtual double AngleX { get; set; }

		public virtual RoofCrease ParentCrease { get; set; }

		/// <summary>A copy of the template's values.</summary>
		public TemplatePurlin Copy()
		{
			return (TemplatePurlin)MemberwiseClone();
		}
	}
}
