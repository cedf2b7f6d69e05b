namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of an arched dormer.</summary>
	public class DormerArcPage : DormerWingsPage
	{
	}
}
