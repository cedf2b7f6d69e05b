using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction
{
	/// <summary>The common page of a roof's properties: the roof pages hang below it.</summary>
	public class CommonPage : CyUserDialogPage
	{
		public CommonPage()
		{
		}
	}
}
