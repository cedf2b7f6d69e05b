using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	/// <summary>
	/// Properties page: the properties of a chimney.
	/// </summary>
	public class ChimneyPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for ChimneyPropertiesPage
		/// </summary>
		public ChimneyPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for ChimneyPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public ChimneyPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strChimneyPropertiesPage");
		}
	}
}
