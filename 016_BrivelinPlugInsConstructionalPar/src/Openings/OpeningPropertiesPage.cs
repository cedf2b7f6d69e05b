using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the size and position of an opening.
	/// </summary>
	public class OpeningPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for OpeningPropertiesPage
		/// </summary>
		public OpeningPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for OpeningPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public OpeningPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strOpeningPropertiesPage");
		}
	}
}
