namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// The groups of the ribbon tab that the terrain tools go to (the keys the host groups them by).
	/// </summary>
	public static class TerrainRibbonGroups
	{
		public const string None = "None";
		public const string TerrainForm = "TerrainForm";
		public const string TerrainElements = "TerrainElements";
		public const string TerrainVolume = "TerrainVolume";
	}
}
