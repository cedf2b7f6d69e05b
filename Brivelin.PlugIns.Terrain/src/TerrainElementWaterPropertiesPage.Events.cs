namespace Brivelin.Plugins.Terrain
{
	public partial class TerrainElementWaterPropertiesPage
	{
		/// <summary>
		/// Loads nothing (the page shows no images of its own); hooks the line and fill previews' changes and the editors' values to the page's change
		/// events.
		/// </summary>
		private void LoadImages()
		{
			prvLineProperties.PropertiesChanged += OnLinePropertiesChanged;
			prvFillProperties.PropertiesChanged += OnFillPropertiesChanged;
			numHeight.ValueChanged += OnVisualParamChanged;
			numHeightBelowGround.ValueChanged += OnVisualParamChanged;
		}
	}
}
