using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>The properties of a solar panel.</summary>
	public class SolarPanelPropertiesPage : CyUserDialogPage
	{
		public SolarPanelPropertiesPage()
		{
		}
	}
}
