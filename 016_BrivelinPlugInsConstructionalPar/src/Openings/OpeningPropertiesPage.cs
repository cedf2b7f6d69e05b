using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the size and position of an opening.
	/// </summary>
	public class OpeningPropertiesPage : CyDialogPage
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

		/// <summary>
		/// Raised when the width or height of the opening changed on the page.
		/// </summary>
		public event EventHandler OpeningPropertiesChanged;
	}
}
