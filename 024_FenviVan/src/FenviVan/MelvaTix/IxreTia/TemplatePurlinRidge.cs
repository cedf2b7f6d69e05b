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

		public TemplatePurlinRidge(RoofCrease roofCrease, object value, object plumbDis, object matRidgePurlin)
		{
		}
	}
}
