// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>The properties of a solar panel.</summary>
	[Serializable]
	public class BaseSolarPanelProperties : AECProperties
	{
		public BaseSolarPanelProperties() : base(typeof(BaseSolarPanel), 0)
		{
		}

		/// <summary>The type of the objects these properties belong to (a panel, or the panels of a plant).</summary>
		public Type BaseObjectType
		{
			get { return ObjectType; }
		}
	}
}
