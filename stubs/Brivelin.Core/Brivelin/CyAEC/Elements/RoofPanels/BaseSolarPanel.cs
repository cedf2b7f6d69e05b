// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>A solar panel laid on a roof crease.</summary>
	[Serializable]
	public class BaseSolarPanel : AECElement
	{
		/// <summary>The panel's properties, or null.</summary>
		public BaseSolarPanelProperties SolarPanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}
	}
}
