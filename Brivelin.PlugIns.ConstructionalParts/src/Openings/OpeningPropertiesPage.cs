using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the rabbet of an opening, which narrows its clear width and height.
	/// </summary>
	public class OpeningPropertiesPage : CyDialogPage
	{
		/// <summary>
		/// Constructor for OpeningPropertiesPage
		/// </summary>
		public OpeningPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for OpeningPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public OpeningPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Rabbet";
			cboRabbetType = PageRows.Choice(this, "cboRabbetType", "Rabbet", typeof(RabbetType));
			edtRabbetLeft = PageRows.Number(this, "edtRabbetLeft", "Left");
			edtRabbetRight = PageRows.Number(this, "edtRabbetRight", "Right");
			edtRabbetTop = PageRows.Number(this, "edtRabbetTop", "Top");
			edtRabbetBottom = PageRows.Number(this, "edtRabbetBottom", "Bottom");
			edtRabbetDepth = PageRows.Number(this, "edtRabbetDepth", "Depth");
			// The rabbet's type and widths change the opening's clear width and height.
			cboRabbetType.SelectedIndexChanged += OnWidthHeightChanged;
			foreach (NumericEditor editor in new[] { edtRabbetLeft, edtRabbetRight, edtRabbetTop, edtRabbetBottom })
				editor.ValueChanged += OnWidthHeightChanged;
		}

		readonly ComboBox cboRabbetType;
		readonly NumericEditor edtRabbetLeft;
		readonly NumericEditor edtRabbetRight;
		readonly NumericEditor edtRabbetTop;
		readonly NumericEditor edtRabbetBottom;
		readonly NumericEditor edtRabbetDepth;

		/// <summary>
		/// Raised when the width or height of the opening changed on the page.
		/// </summary>
		public event EventHandler OpeningPropertiesChanged;

		/// <summary>
		/// A value typed that changes the clear width or height goes into the data at once, so that
		/// the pages that show those sizes (holes, window constructions) derive them anew.
		/// </summary>
		void OnWidthHeightChanged(object sender, EventArgs e)
		{
			if (updatingDialogData)
				return;
			UpdateDialogData(true);
			if (OpeningPropertiesChanged != null)
				OpeningPropertiesChanged(this, e);
		}

		/// <summary>
		/// Copies the page's values into its <see cref="BaseOpeningProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseOpeningProperties props = Data as BaseOpeningProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.RabbetType = (RabbetType)cboRabbetType.SelectedItem;
				props.RabbetLeft = edtRabbetLeft.Value;
				props.RabbetRight = edtRabbetRight.Value;
				props.RabbetTop = edtRabbetTop.Value;
				props.RabbetBottom = edtRabbetBottom.Value;
				props.RabbetDepth = edtRabbetDepth.Value;
				return UpdateDialogDataResult.DataWritten;
			}
			updatingDialogData = true;
			cboRabbetType.SelectedItem = props.RabbetType;
			edtRabbetLeft.Value = props.RabbetLeft;
			edtRabbetRight.Value = props.RabbetRight;
			edtRabbetTop.Value = props.RabbetTop;
			edtRabbetBottom.Value = props.RabbetBottom;
			edtRabbetDepth.Value = props.RabbetDepth;
			updatingDialogData = false;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
