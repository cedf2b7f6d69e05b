using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a door is drawn in the plan.
	/// </summary>
	public class DoorRepTopViewPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for DoorRepTopViewPage
		/// </summary>
		public DoorRepTopViewPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for DoorRepTopViewPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public DoorRepTopViewPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = ResourceHelper.GetString("strDoorRepTopViewPage");
		}
	}
}
