using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a door is drawn in sections.
	/// </summary>
	public class DoorRepSectionPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for DoorRepSectionPage
		/// </summary>
		public DoorRepSectionPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for DoorRepSectionPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public DoorRepSectionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strDoorRepSectionPage");
		}
	}
}
