namespace Brivelin.Plugins.Terrain
{
	public partial class TerrainElementBedPropertiesPage
	{
		/// <summary>
		/// Hooks the line and fill previews' changes and the editors' values to the page's change
		/// events.
		/// </summary>
		private void InitializeValues()
		{
			prvLineProperties.PropertiesChanged += OnNonVisualParamChanged_LineProperties;
			prvFillProperties.PropertiesChanged += OnNonVisualParamChanged_FillProperties;
			numHeight.ValueChanged += OnVisualParamChanged;
			numHeightBelowGround.ValueChanged += OnVisualParamChanged;
		}
	}
}
