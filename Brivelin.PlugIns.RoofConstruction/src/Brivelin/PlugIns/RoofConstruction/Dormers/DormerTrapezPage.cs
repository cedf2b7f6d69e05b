namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	/// <summary>The wings of a trapezoidal dormer.</summary>
	public class DormerTrapezPage : DormerWingsPage
	{
	}
}
