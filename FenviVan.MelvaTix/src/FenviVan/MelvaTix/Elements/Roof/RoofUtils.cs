using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>What a roof's rebuild asks about the plug-ins around it.</summary>
	internal static class RoofUtils
	{
		/// <summary>Whether a carpentry plug-in is present: one that listens for the CNC joints placed in a roof structure.</summary>
		public static bool TestExistCarpentryPlugin(AECElement roof)
		{
			return AECEvents.HasPlaceCncListener;
		}

		/// <summary>Whether the rebuild makes the timber details (split joists, CNC joints): only for a carpentry plug-in to place them.</summary>
		public static bool AskTimberDetailsRestrict(AECElement roof)
		{
			return TestExistCarpentryPlugin(roof);
		}
	}
}
