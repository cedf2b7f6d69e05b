using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Openings
{
	/// <summary>The properties of a roof window.</summary>
	public class RoofWindowPropertiesPage : CyUserDialogPage
	{
		public RoofWindowPropertiesPage()
		{
		}
	}
}
