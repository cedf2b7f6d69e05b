using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The construction of a roof: its section pages hang below it.</summary>
	public class RoofConstructionPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofConstructionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
