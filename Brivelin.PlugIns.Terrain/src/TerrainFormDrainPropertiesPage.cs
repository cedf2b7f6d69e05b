using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the depth and width of a drain and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormDrainPropertiesPage : TerrainValuesPage<TerrainFormDrainProperties>
	{
		public TerrainFormDrainPropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormDrain");
			AddValue(ResourceHelper.GetString("strDepth"), p => p.Height, (p, v) => p.Height = v);
			AddValue(ResourceHelper.GetString("strWidth"), p => p.Width, (p, v) => p.Width = v);
			AddCombineMode();
		}
	}
}
