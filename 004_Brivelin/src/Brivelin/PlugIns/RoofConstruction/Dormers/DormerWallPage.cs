using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The page of a dormer's walls.</summary>
	public class DormerWallPage : CyUserDialogPage
	{
		public DormerWallPage()
		{
		}
	}
}
