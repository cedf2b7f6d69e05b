namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// The sub types of <see cref="ParameterProperties"/> (and of the parameter objects): the
	/// values its constructor takes.
	/// </summary>
	public static class ParameterBaseObjectSubType
	{
		/// <summary>A horizontal or vertical dimension between two raster nodes.</summary>
		public const int Raster = 0;

		/// <summary>A dimension parallel to two raster nodes through a third (centred).</summary>
		public const int Centered = 1;

		/// <summary>A dimension from a raster node to the frame.</summary>
		public const int Frame = 2;
	}
}
