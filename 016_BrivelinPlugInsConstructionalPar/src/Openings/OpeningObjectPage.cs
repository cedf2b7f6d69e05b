using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the object data of an opening.
	/// </summary>
	public class OpeningObjectPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for OpeningObjectPage
		/// </summary>
		public OpeningObjectPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for OpeningObjectPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public OpeningObjectPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strOpeningObjectPage");
		}
	}
}
