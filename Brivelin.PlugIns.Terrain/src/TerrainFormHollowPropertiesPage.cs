using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the depth of a hollow and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormHollowPropertiesPage : TerrainValuesPage<TerrainFormHollowProperties>
	{
		public TerrainFormHollowPropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormHollow");
			AddValue(ResourceHelper.GetString("strDepth"), p => p.Height, (p, v) => p.Height = v);
			AddCombineMode();
		}
	}
}
