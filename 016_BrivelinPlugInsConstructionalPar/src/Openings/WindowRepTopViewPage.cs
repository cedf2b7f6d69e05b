using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a window is drawn in the plan.
	/// </summary>
	public class WindowRepTopViewPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowRepTopViewPage
		/// </summary>
		public WindowRepTopViewPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowRepTopViewPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowRepTopViewPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strWindowRepTopViewPage");
		}
	}
}
