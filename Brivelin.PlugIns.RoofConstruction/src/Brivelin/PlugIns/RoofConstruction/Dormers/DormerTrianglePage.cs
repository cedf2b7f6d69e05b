namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of a triangular dormer.</summary>
	public class DormerTrianglePage : DormerWingsPage
	{
	}
}
