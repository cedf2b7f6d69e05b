// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The properties of a solar plant (its panels, rows and placement on the roof).</summary>
	[Serializable]
	public class BaseSolarPlantProperties : AECProperties
	{
		public BaseSolarPlantProperties() : base(typeof(BaseSolarPlant), 0)
		{
		}
	}
}
