using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the properties of a cut-out: its width, height and parapet height.
	/// </summary>
	public class CutOutPropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for CutOutPropertiesPage
		/// </summary>
		public CutOutPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for CutOutPropertiesPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public CutOutPropertiesPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Cut-out";
			edtWidth = PageRows.Number(this, "edtWidth", "Width");
			edtHeight = PageRows.Number(this, "edtHeight", "Height");
			edtParapetHeight = PageRows.Number(this, "edtParapetHeight", "Parapet height");
		}

		readonly NumericEditor edtWidth;
		readonly NumericEditor edtHeight;
		readonly NumericEditor edtParapetHeight;

		/// <summary>
		/// Copies the page's values into its <see cref="BaseCutOutProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			BaseCutOutProperties props = Data as BaseCutOutProperties;
			if (props == null)
				return UpdateDialogDataResult.Error;
			if (updateDialogData)
			{
				props.Width = edtWidth.Value;
				props.Height = edtHeight.Value;
				props.ParapetHeight = edtParapetHeight.Value;
				return UpdateDialogDataResult.DataWritten;
			}
			edtWidth.Value = props.Width;
			edtHeight.Value = props.Height;
			edtParapetHeight.Value = props.ParapetHeight;
			return UpdateDialogDataResult.DataRead;
		}
	}
}
