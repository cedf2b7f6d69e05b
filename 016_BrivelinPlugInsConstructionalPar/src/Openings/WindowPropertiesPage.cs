using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a window.
	/// </summary>
	public class WindowPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowPropertiesPage
		/// </summary>
		public WindowPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strWindowPropertiesPage");
		}
	}
}
