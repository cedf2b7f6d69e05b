using Brivelin.CyCore;

namespace FenviVan.MelvaTix
{
	/// <summary>
	/// Helpers of the roof elements for the document's views.
	/// </summary>
	public static class BatiUtils
	{
		/// <summary>
		/// Disables the document's viewers, except the scaled bars, while elements are replaced; returns
		/// whether they were enabled, so the caller enables them again only then.
		/// </summary>
		public static bool GetDisableAllViewMans(Document doc)
		{
			return doc.DisableAllViewMans(ViewManEnableToggleFlags.eExcludeBarScaled);
		}

		/// <summary>
		/// Whether an element may be edited when that changes the position numbers already given to
		/// its timber parts. The documents of this program store no position numbers, so there are none
		/// to change and nothing to ask: the edit goes on.
		/// </summary>
		public static bool AskForChangeExistPosNumbers(Document doc)
		{
			return true;
		}
	}
}
