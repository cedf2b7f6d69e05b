using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The cladding (outer edges) of a roof.</summary>
	public class RoofCladdingPropertiesPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public RoofCladdingPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
