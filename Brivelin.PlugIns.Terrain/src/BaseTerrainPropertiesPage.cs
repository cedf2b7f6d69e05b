using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the depth of the terrain's body below its surface.
	/// </summary>
	public class BaseTerrainPropertiesPage : TerrainValuesPage<BaseTerrainProperties>
	{
		public BaseTerrainPropertiesPage()
		{
			Text = ResourceHelper.GetString("strTerrain");
			AddValue(ResourceHelper.GetString("strDepth"), p => p.Depth, (p, v) => p.Depth = v);
		}
	}
}
