using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a door is drawn in the plan: in the plan only, or in the plan and the iso views.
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
			this.Text = "Door plan";
			cboRepresentationType = PageRows.Choice(this, "cboRepresentationType", "Drawn", typeof(OpeningRepresentationType));
		}

		readonly ComboBox cboRepresentationType;

		/// <summary>
		/// Copies the page's values into its <see cref="DoorRepresentationProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			DoorRepresentationProperties props = Data as DoorRepresentationProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.RepresentationType = (OpeningRepresentationType)cboRepresentationType.SelectedItem;
				return UpdateDialogDataResult.DataWritten;
			}
			cboRepresentationType.SelectedItem = props.RepresentationType;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
