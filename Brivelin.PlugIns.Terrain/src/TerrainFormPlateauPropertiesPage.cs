using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the height of a plateau and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormPlateauPropertiesPage : TerrainValuesPage<TerrainFormPlateauProperties>
	{
		public TerrainFormPlateauPropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormPlateau");
			AddValue(ResourceHelper.GetString("strHeight"), p => p.Height, (p, v) => p.Height = v);
			AddCombineMode();
		}
	}
}
