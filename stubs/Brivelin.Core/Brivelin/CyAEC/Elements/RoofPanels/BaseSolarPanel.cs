// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>A solar panel laid on a roof crease.</summary>
	[Serializable]
	public class BaseSolarPanel : BaseRoofPanel
	{
		protected BaseSolarPanel(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public BaseSolarPanel()
		{
		}

		/// <summary>A panel of the document with the properties of the list.</summary>
		public BaseSolarPanel(Brivelin.CyCore.Document doc, System.Collections.IList properties)
			: base(doc)
		{
			foreach (object item in properties)
				if (item is Brivelin.CyCore.BaseProperties)
					objectProps.Add((Brivelin.CyCore.BaseProperties)item);
		}

		/// <summary>The panel's properties, or null.</summary>
		public BaseSolarPanelProperties SolarPanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}
	}
}
