using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: how a cut-out is drawn in the plan: in the plan only, or in the plan and the iso views.
	/// </summary>
	public class CutOutRepTopViewPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for CutOutRepTopViewPage
		/// </summary>
		public CutOutRepTopViewPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for CutOutRepTopViewPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public CutOutRepTopViewPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Cut-out plan";
			cboRepresentationType = PageRows.Choice(this, "cboRepresentationType", "Drawn", typeof(OpeningRepresentationType));
		}

		readonly ComboBox cboRepresentationType;

		/// <summary>
		/// Copies the page's values into its <see cref="CutOutRepresentationProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			CutOutRepresentationProperties props = Data as CutOutRepresentationProperties;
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
