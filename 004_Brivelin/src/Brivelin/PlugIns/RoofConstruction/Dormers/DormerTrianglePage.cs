using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of a triangular dormer.</summary>
	public class DormerTrianglePage : CyUserDialogPage
	{
		public DormerTrianglePage()
		{
		}
	}
}
