using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the height of a contour line.
	/// </summary>
	public class TerrainFormHeightLinePropertiesPage : TerrainValuesPage<TerrainFormHeightLineProperties>
	{
		public TerrainFormHeightLinePropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainEditContour");
			AddValue(ResourceHelper.GetString("strHeight"), p => p.Height, (p, v) => p.Height = v);
		}
	}
}
