using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a window is drawn in the plan: in the plan only, or in the plan and the iso views, and whether its sill height is written beside it.
	/// </summary>
	public class WindowRepTopViewPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for WindowRepTopViewPage
		/// </summary>
		public WindowRepTopViewPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for WindowRepTopViewPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public WindowRepTopViewPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Window plan";
			cboRepresentationType = PageRows.Choice(this, "cboRepresentationType", "Drawn", typeof(OpeningRepresentationType));
			chkShowSillText = PageRows.Check(this, "chkShowSillText", "Sill height text");
		}

		readonly ComboBox cboRepresentationType;
		readonly CheckBox chkShowSillText;

		/// <summary>
		/// Copies the page's values into its <see cref="WindowRepresentationProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			WindowRepresentationProperties props = Data as WindowRepresentationProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.RepresentationType = (OpeningRepresentationType)cboRepresentationType.SelectedItem;
				props.ShowSillText = chkShowSillText.Checked;
				return UpdateDialogDataResult.DataWritten;
			}
			cboRepresentationType.SelectedItem = props.RepresentationType;
			chkShowSillText.Checked = props.ShowSillText;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
