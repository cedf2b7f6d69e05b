using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The materials of a roof.</summary>
	public class RoofMaterialsPropertiesPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofMaterialsPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
