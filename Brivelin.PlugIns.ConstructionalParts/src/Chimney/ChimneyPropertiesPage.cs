using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Chimney
{
	/// <summary>
	/// Properties page: the properties of a chimney: its size and its flues.
	/// </summary>
	public class ChimneyPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for ChimneyPropertiesPage
		/// </summary>
		public ChimneyPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for ChimneyPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public ChimneyPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Chimney";
			edtWidth = PageRows.Number(this, "edtWidth", "Width");
			edtDepth = PageRows.Number(this, "edtDepth", "Depth");
			edtHeight = PageRows.Number(this, "edtHeight", "Height");
			edtFluesCount = PageRows.Number(this, "edtFluesCount", "Flues");
			edtFlueDimension = PageRows.Number(this, "edtFlueDimension", "Flue size");
			chkWithVentilation = PageRows.Check(this, "chkWithVentilation", "Ventilation");
		}

		readonly NumericEditor edtWidth;
		readonly NumericEditor edtDepth;
		readonly NumericEditor edtHeight;
		readonly NumericEditor edtFluesCount;
		readonly NumericEditor edtFlueDimension;
		readonly CheckBox chkWithVentilation;

		/// <summary>
		/// Copies the page's values into its <see cref="BaseChimneyProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseChimneyProperties props = Data as BaseChimneyProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.Width = edtWidth.Value;
				props.Depth = edtDepth.Value;
				props.Height = edtHeight.Value;
				props.FluesCount = (int)edtFluesCount.Value;
				props.FlueDimension = edtFlueDimension.Value;
				props.WithVentilation = chkWithVentilation.Checked;
				return UpdateDialogDataResult.DataWritten;
			}
			edtWidth.Value = props.Width;
			edtDepth.Value = props.Depth;
			edtHeight.Value = props.Height;
			edtFluesCount.Value = props.FluesCount;
			edtFlueDimension.Value = props.FlueDimension;
			chkWithVentilation.Checked = props.WithVentilation;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
