using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a cut-out is drawn in the plan.
	/// </summary>
	public class CutOutRepTopViewPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for CutOutRepTopViewPage
		/// </summary>
		public CutOutRepTopViewPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for CutOutRepTopViewPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public CutOutRepTopViewPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strCutOutRepTopViewPage");
		}
	}
}
