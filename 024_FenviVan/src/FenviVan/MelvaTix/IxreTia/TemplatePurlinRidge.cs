using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	public class TemplatePurlinRidge : TemplatePurlin
	{
		public TemplatePurlinRidge()
		{
		}

		/// <summary>The ridge purlin of the crease, lying <paramref name="plumbDis"/> below the roof planes.</summary>
		public TemplatePurlinRidge(RoofCrease roofCrease, object value, object plumbDis, object matRidgePurlin)
		{
			ParentCrease = roofCrease;
			PlumbDis = Convert.ToDouble(plumbDis);
		}
	}
}
