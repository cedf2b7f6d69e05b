namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of an eyebrow dormer.</summary>
	public class DormerEyebrowPage : DormerWingsPage
	{
	}
}
