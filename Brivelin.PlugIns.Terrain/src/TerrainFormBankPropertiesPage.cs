using Brivelin.CyAEC.Elements.Terrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Edits the height and width of a bank and whether it goes in as its height points.
	/// </summary>
	public class TerrainFormBankPropertiesPage : TerrainValuesPage<TerrainFormBankProperties>
	{
		public TerrainFormBankPropertiesPage()
		{
			Text = ResourceHelper.GetString("TerrainFormBank");
			AddValue(ResourceHelper.GetString("strHeight"), p => p.Height, (p, v) => p.Height = v);
			AddValue(ResourceHelper.GetString("strWidth"), p => p.Width, (p, v) => p.Width = v);
			AddCombineMode();
		}
	}
}
