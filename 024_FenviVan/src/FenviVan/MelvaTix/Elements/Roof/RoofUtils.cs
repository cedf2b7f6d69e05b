namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// What a roof asks of the program while it builds its timber structure.
	/// </summary>
	public static class RoofUtils
	{
		/// <summary>
		/// Whether a carpentry plug-in (one that works the timber on after the roof) is loaded; no part
		/// of this program is one.
		/// </summary>
		public static bool TestExistCarpentryPlugin(BaseRoofShape roof)
		{
			return false;
		}

		/// <summary>
		/// Whether the roof's timber details (split joists, joints) are built with its structure. Only a
		/// carpentry plug-in restricts them (see <see cref="TestExistCarpentryPlugin"/>); without one they are.
		/// </summary>
		public static bool AskTimberDetailsRestrict(BaseRoofShape roof)
		{
			return !TestExistCarpentryPlugin(roof);
		}
	}
}
