using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a window is drawn in sections. Its representation data holds no value of the
	/// sections of its own: whether the window is drawn in the iso and section views is set on its plan page.
	/// </summary>
	public class WindowRepSectionPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowRepSectionPage
		/// </summary>
		public WindowRepSectionPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowRepSectionPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowRepSectionPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Window section";
			this.Controls.Add(new Label { Name = "lblRepresentation", Text = "Drawn in the sections as set on the window plan page.", Left = 8, Top = 8, Width = 250, Height = 40 });
		}
	}
}
