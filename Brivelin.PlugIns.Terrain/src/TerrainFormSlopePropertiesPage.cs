using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the height of a slope and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormSlopePropertiesPage : TerrainValuesPage<TerrainFormSlopeProperties>
	{
		public TerrainFormSlopePropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormSlope");
			AddValue(ResourceHelper.GetString("strHeight"), p => p.Height, (p, v) => p.Height = v);
			AddCombineMode();
		}
	}
}
