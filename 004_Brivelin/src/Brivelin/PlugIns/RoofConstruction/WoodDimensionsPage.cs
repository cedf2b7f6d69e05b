using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The timber dimensions (machining) of a roof.</summary>
	public class WoodDimensionsPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public WoodDimensionsPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
