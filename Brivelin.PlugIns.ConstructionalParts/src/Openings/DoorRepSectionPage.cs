using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a door is drawn in sections. Its representation data holds no value of the
	/// sections of its own: whether the door is drawn in the iso and section views is set on its plan page.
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
			this.Text = "Door section";
			this.Controls.Add(new Label { Name = "lblRepresentation", Text = "Drawn in the sections as set on the door plan page.", Left = 8, Top = 8, Width = 250, Height = 40 });
		}
	}
}
