using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the sills of a window, inside and outside: their shape, thickness, depth and how far they reach past the opening on each side.
	/// </summary>
	public class SillPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for SillPropertiesPage
		/// </summary>
		public SillPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for SillPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public SillPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Sill";
			cboInsideType = PageRows.Choice(this, "cboInsideType", "Inside sill", typeof(SillType));
			edtInsideThickness = PageRows.Number(this, "edtInsideThickness", "Thickness");
			edtInsideDepth = PageRows.Number(this, "edtInsideDepth", "Depth");
			edtInsideLeft = PageRows.Number(this, "edtInsideLeft", "Past left");
			edtInsideRight = PageRows.Number(this, "edtInsideRight", "Past right");
			cboOutsideType = PageRows.Choice(this, "cboOutsideType", "Outside sill", typeof(SillType));
			edtOutsideThickness = PageRows.Number(this, "edtOutsideThickness", "Thickness");
			edtOutsideDepth = PageRows.Number(this, "edtOutsideDepth", "Depth");
			edtOutsideLeft = PageRows.Number(this, "edtOutsideLeft", "Past left");
			edtOutsideRight = PageRows.Number(this, "edtOutsideRight", "Past right");
		}

		readonly ComboBox cboInsideType;
		readonly NumericEditor edtInsideThickness;
		readonly NumericEditor edtInsideDepth;
		readonly NumericEditor edtInsideLeft;
		readonly NumericEditor edtInsideRight;
		readonly ComboBox cboOutsideType;
		readonly NumericEditor edtOutsideThickness;
		readonly NumericEditor edtOutsideDepth;
		readonly NumericEditor edtOutsideLeft;
		readonly NumericEditor edtOutsideRight;

		/// <summary>
		/// Copies the page's values into its <see cref="SillProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			SillProperties props = Data as SillProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.Inside.Type = (SillType)cboInsideType.SelectedItem;
				props.Inside.Thickness = edtInsideThickness.Value;
				props.Inside.ExtendDepth = edtInsideDepth.Value;
				props.Inside.ExtendLeft = edtInsideLeft.Value;
				props.Inside.ExtendRight = edtInsideRight.Value;
				props.Outside.Type = (SillType)cboOutsideType.SelectedItem;
				props.Outside.Thickness = edtOutsideThickness.Value;
				props.Outside.ExtendDepth = edtOutsideDepth.Value;
				props.Outside.ExtendLeft = edtOutsideLeft.Value;
				props.Outside.ExtendRight = edtOutsideRight.Value;
				return UpdateDialogDataResult.DataWritten;
			}
			cboInsideType.SelectedItem = props.Inside.Type;
			edtInsideThickness.Value = props.Inside.Thickness;
			edtInsideDepth.Value = props.Inside.ExtendDepth;
			edtInsideLeft.Value = props.Inside.ExtendLeft;
			edtInsideRight.Value = props.Inside.ExtendRight;
			cboOutsideType.SelectedItem = props.Outside.Type;
			edtOutsideThickness.Value = props.Outside.Thickness;
			edtOutsideDepth.Value = props.Outside.ExtendDepth;
			edtOutsideLeft.Value = props.Outside.ExtendLeft;
			edtOutsideRight.Value = props.Outside.ExtendRight;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
