using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The timber construction of a roof.</summary>
	public class WoodConstructionPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public WoodConstructionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
