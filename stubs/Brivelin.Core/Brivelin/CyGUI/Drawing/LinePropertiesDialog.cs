// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// The core's dialog for line properties: line style, pen style (with the user line types),
	/// colour and width in mm. OK writes the choice into the edited <see cref="LineProperties"/>.
	/// </summary>
	public class LinePropertiesDialog : CyDialog
	{
		private readonly ComboBox cmbLineStyle;
		private readonly UserPenStyleComboBox cmbPenStyle;
		private readonly Button btnColor;
		private readonly NumericUpDown numWidth;

		public LinePropertiesDialog()
		{
			cmbLineStyle = new ComboBox();
			cmbLineStyle.Name = "cmbLineStyle";
			cmbLineStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbLineStyle.Items.AddRange(new object[] { LineStyle.Empty, LineStyle.Solid, LineStyle.Filled });
			cmbPenStyle = new UserPenStyleComboBox();
			cmbPenStyle.Name = "cmbPenStyle";
			btnColor = new Button();
			btnColor.Name = "btnColor";
			btnColor.Click += OnColorButtonClick;
			numWidth = new NumericUpDown();
			numWidth.Name = "numWidth";
			numWidth.DecimalPlaces = 2;
			numWidth.Increment = 0.05M;
			numWidth.Minimum = (decimal)LineProperties.MinPenWidth;
			numWidth.Maximum = 100M;
			Control[] controls = { cmbLineStyle, cmbPenStyle, btnColor, numWidth };
			string[] labels = { "Line style", "Pen style", "Colour", "Width (mm)" };
			LayOutFields(controls, labels);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			cmbPenStyle.EndInit();
			LineProperties data = DialogData as LineProperties;
			if (data != null)
			{
				cmbLineStyle.SelectedItem = data.LineStyle;
				cmbPenStyle.SelectedPenStyle = data.UserPenstyle != null ? (object)data.UserPenstyle : data.PenStyle;
				btnColor.BackColor = data.LineColor;
				numWidth.Value = Math.Max(numWidth.Minimum, Math.Min(numWidth.Maximum, (decimal)data.Width));
			}
		}

		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			LineProperties data = DialogData as LineProperties;
			if (e.Result == DialogResult.OK && data != null)
			{
				if (cmbLineStyle.SelectedItem != null)
				{
					data.LineStyle = (LineStyle)cmbLineStyle.SelectedItem;
				}
				LineData userLine = cmbPenStyle.SelectedPenStyle as LineData;
				if (userLine != null)
				{
					data.UserPenstyle = new LineData(userLine);
					data.UserPenstyle.LineGuid = userLine.LineGuid;
				}
				else
				{
					data.UserPenstyle = null;
					data.PenStyle = (PenStyle)cmbPenStyle.SelectedPenStyle;
				}
				data.LineColor = btnColor.BackColor;
				data.Width = (float)numWidth.Value;
			}
			base.OnFinishingDialog(sender, e);
		}
	}
}
