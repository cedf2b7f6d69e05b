using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;

namespace Brivelin.PlugIns.Terrain.Utils
{
	/// <summary>
	/// The terrain's body for the excavation pages.
	/// </summary>
	internal static class TerrainSolids
	{
	}
}
