namespace Brivelin.Plugins.Terrain
{
	public partial class TerrainElementRiverPropertiesPage
	{
		/// <summary>
		/// Hooks the line and fill previews' changes and the editors' values to the page's change
		/// events.
		/// </summary>
		private void HookupDataSource()
		{
			prvLineProperties.PropertiesChanged += prvLineProperties_LinePropertiesChanged;
			prvFillProperties.PropertiesChanged += prvFillProperties_FillPropertiesChanged;
			numHeight.ValueChanged += OnVisualParamChanged;
			numHeightBelowGround.ValueChanged += OnVisualParamChanged;
			numWidth.ValueChanged += OnVisualParamChanged;
		}
	}
}
