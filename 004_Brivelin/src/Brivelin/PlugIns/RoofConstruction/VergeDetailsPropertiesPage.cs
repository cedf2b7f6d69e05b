using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The verge details of a roof.</summary>
	public class VergeDetailsPropertiesPage : CyUserDialogPage
	{
		/// <summary>With preInitialize set the page is built when it is shown.</summary>
		public VergeDetailsPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
		}
	}
}
