using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// Properties page: the properties of a wall.
	/// </summary>
	public class WallPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WallPropertiesPage
		/// </summary>
		public WallPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WallPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WallPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strWallPropertiesPage");
		}
	}
}
