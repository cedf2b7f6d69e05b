namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>What the dormer tools keep between their steps.</summary>
	public static class DormerToolBase
	{
		/// <summary>Forgets the roof surfaces that a dormer tool looked at; this library keeps none.</summary>
		public static void ClearRoofSurfaceBuffer()
		{
		}
	}
}
