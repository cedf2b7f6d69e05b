using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of an eyebrow dormer.</summary>
	public class DormerEyebrowPage : CyUserDialogPage
	{
		public DormerEyebrowPage()
		{
		}
	}
}
