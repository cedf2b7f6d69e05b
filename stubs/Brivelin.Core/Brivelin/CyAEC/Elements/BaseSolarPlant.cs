// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore.Export;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A plant of solar panels on a roof crease: its plant, panel and parts-list properties (kept in
	/// its properties list), the mounting properties a plug-in gives it, the crease it lies on and
	/// the holes the user cut into it.
	/// </summary>
	[Serializable]
	public class BaseSolarPlant : AECElement
	{
		private Poly3List userPlantHoles = new Poly3List();

		/// <summary>The plant's properties (module grid, mounting), or null.</summary>
		public BaseSolarPlantProperties PlantProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPlantProperties)) as BaseSolarPlantProperties; }
		}

		/// <summary>The properties of the plant's panels, or null.</summary>
		public BaseSolarPanelProperties PanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}

		/// <summary>The properties of the plant's parts list, or null.</summary>
		public PartsListProperties PartsListProps
		{
			get { return objectProps.GetTypedObject(typeof(PartsListProperties)) as PartsListProperties; }
		}

		/// <summary>The mounting properties a plug-in gives the plant.</summary>
		public IExtendedPlantProperties ExtendedProps { get; set; }

		/// <summary>The crease the plant lies on.</summary>
		public RoofCrease ParentRoofCrease { get; private set; }

		public void SetParentRoofCrease(RoofCrease roofCrease)
		{
			ParentRoofCrease = roofCrease;
		}

		/// <summary>The holes cut into the plant, in world coordinates.</summary>
		public Poly3List UserPlantHoles
		{
			get { return userPlantHoles; }
		}
	}
}
