using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a door.
	/// </summary>
	public class DoorPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for DoorPropertiesPage
		/// </summary>
		public DoorPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for DoorPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public DoorPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strDoorPropertiesPage");
		}
	}
}
