using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The eaves details (wind zones) of a roof.</summary>
	public class EavesDetails : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public EavesDetails(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
