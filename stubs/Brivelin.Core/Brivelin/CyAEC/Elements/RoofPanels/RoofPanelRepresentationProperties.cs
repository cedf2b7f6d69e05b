// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>How a roof panel is drawn in the top view.</summary>
	[Serializable]
	public class RoofPanelRepresentationProperties : AECProperties
	{
		public RoofPanelRepresentationProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
		{
		}

		public Brivelin.CyGUI.Drawing.LineProperties TopViewLineProps { get; set; } = new Brivelin.CyGUI.Drawing.LineProperties();

		public Brivelin.CyGUI.Drawing.FillProperties TopViewFillProps { get; set; } = new Brivelin.CyGUI.Drawing.FillProperties();
	}
}
