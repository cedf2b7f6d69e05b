using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The main page of a dormer's properties: the pages of its roof, walls and shape hang below it.</summary>
	public class DormerMainPage : CyUserDialogPage
	{
		public DormerMainPage()
		{
		}
	}
}
