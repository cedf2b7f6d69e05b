using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the sill of a window.
	/// </summary>
	public class SillPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for SillPropertiesPage
		/// </summary>
		public SillPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for SillPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public SillPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strSillPropertiesPage");
		}
	}
}
