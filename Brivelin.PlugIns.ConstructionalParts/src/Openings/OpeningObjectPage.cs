using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	/// <summary>
	/// Properties page: the object data of an opening (door or window): its width, height and parapet height.
	/// </summary>
	public class OpeningObjectPage : CyUserDialogPage
	{
		/// <summary>
		/// Constructor for OpeningObjectPage
		/// </summary>
		public OpeningObjectPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor for OpeningObjectPage
		/// </summary>
		/// <param name="preInitialize">With preInitialize the page has only its size and title until it is shown.</param>
		public OpeningObjectPage(bool preInitialize)
		{
			this.preInitialized = preInitialize;
			this.Text = "Size";
			// One row a value: its label, then its editor.
			foreach (NumericEditor editor in new[] { edtWidth, edtHeight, edtParapetHeight })
			{
				int row = this.Controls.Count / 2;
				editor.ValueType = NumericValueType.Length;
				editor.SetBounds(140, 8 + 28 * row, 120, 21);
				this.Controls.Add(new Label { Text = editor.Name.Substring(3), Left = 8, Top = 8 + 28 * row, Width = 120 });
				this.Controls.Add(editor);
			}
		}

		readonly NumericEditor edtWidth = new NumericEditor { Name = "edtWidth" };
		readonly NumericEditor edtHeight = new NumericEditor { Name = "edtHeight" };
		readonly NumericEditor edtParapetHeight = new NumericEditor { Name = "edtParapetHeight" };

		/// <summary>
		/// Copies the page's values into its <see cref="OpeningObjectProperties"/>, or theirs into the page.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			OpeningObjectProperties props = Data as OpeningObjectProperties;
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
