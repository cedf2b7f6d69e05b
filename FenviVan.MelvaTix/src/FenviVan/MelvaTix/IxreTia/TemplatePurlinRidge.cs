using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia
{
	[Serializable]
	public class TemplatePurlinRidge : TemplatePurlin
	{
		public TemplatePurlinRidge()
		{
		}

		/// <summary>The ridge purlin of the crease, lying <paramref name="plumbDis"/> below the roof planes.</summary>
		public TemplatePurlinRidge(RoofCrease roofCrease, string value, double plumbDis, Brivelin.CyAEC.Materials.AECMaterial matRidgePurlin)
		{
			ParentCrease = roofCrease;
			PlumbDis = plumbDis;
		}
	}
}
