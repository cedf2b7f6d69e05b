using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
	/// <summary>
	/// Properties page: the properties of a bearer, which are a wall's (its height, thickness and bearing depth).
	/// </summary>
	public class BearerPropertiesPage : Wall.WallPropertiesPage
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
		public BearerPropertiesPage(bool preInitialize) : base(preInitialize)
		{
			this.Text = "Bearer";
		}
	}
}
