namespace Brivelin.Plugins.Terrain
{
	public partial class TerrainElementTerracePropertiesPage
	{
		/// <summary>
		/// Hooks the line and fill previews' changes and the editors' values to the page's change
		/// events.
		/// </summary>
		private void RegisterEvents()
		{
			prvLineProperties.PropertiesChanged += rep_PropertiesChanged;
			prvFillProperties.PropertiesChanged += prv_PropertiesChanged;
			numHeight.ValueChanged += OnVisualParamChanged;
			numHeightBelowGround.ValueChanged += OnVisualParamChanged;
		}
	}
}
