using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of a trapezoidal dormer.</summary>
	public class DormerTrapezPage : CyUserDialogPage
	{
		public DormerTrapezPage()
		{
		}
	}
}
