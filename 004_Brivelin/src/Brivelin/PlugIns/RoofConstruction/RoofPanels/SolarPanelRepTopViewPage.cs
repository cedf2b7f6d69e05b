using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>How a solar panel is drawn in the top view.</summary>
	public class SolarPanelRepTopViewPage : CyUserDialogPage
	{
		public SolarPanelRepTopViewPage()
		{
		}
	}
}
