using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of an arched dormer.</summary>
	public class DormerArcPage : CyUserDialogPage
	{
		public DormerArcPage()
		{
		}
	}
}
