using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
	/// <summary>
	/// Properties page: the properties of a bearer.
	/// </summary>
	public class BearerPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for BearerPropertiesPage
		/// </summary>
		public BearerPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for BearerPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public BearerPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strBearerPropertiesPage");
		}
	}
}
