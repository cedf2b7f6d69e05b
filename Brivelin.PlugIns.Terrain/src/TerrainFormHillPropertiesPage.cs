using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the height of a hill and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormHillPropertiesPage : TerrainValuesPage<TerrainFormHillProperties>
	{
		public TerrainFormHillPropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormHill");
			AddValue(ResourceHelper.GetString("strHeight"), p => p.Height, (p, v) => p.Height = v);
			AddCombineMode();
		}
	}
}
