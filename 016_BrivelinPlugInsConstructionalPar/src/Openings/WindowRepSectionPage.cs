using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a window is drawn in sections.
	/// </summary>
	public class WindowRepSectionPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowRepSectionPage
		/// </summary>
		public WindowRepSectionPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowRepSectionPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowRepSectionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strWindowRepSectionPage");
		}
	}
}
