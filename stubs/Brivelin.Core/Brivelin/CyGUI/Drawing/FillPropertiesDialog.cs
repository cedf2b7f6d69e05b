// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// The core's dialog for fill properties: fill style, fill and back colour, hatch style. OK writes
	/// the choice into the edited <see cref="FillProperties"/>.
	/// </summary>
	public class FillPropertiesDialog : CyDialog
	{
		private readonly ComboBox cmbFillStyle;
		private readonly Button btnFillColor;
		private readonly Button btnBackColor;
		private readonly ComboBox cmbHatchStyle;

		public FillPropertiesDialog()
		{
			cmbFillStyle = new ComboBox();
			cmbFillStyle.Name = "cmbFillStyle";
			cmbFillStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbFillStyle.Items.AddRange(new object[] { FillStyle.Empty, FillStyle.Solid, FillStyle.Hatch });
			btnFillColor = new Button();
			btnFillColor.Name = "btnFillColor";
			btnFillColor.Click += OnColorButtonClick;
			btnBackColor = new Button();
			btnBackColor.Name = "btnBackColor";
			btnBackColor.Click += OnColorButtonClick;
			cmbHatchStyle = new ComboBox();
			cmbHatchStyle.Name = "cmbHatchStyle";
			cmbHatchStyle.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (HatchStyle style in Enum.GetValues(typeof(HatchStyle)))
			{
				if (!cmbHatchStyle.Items.Contains(style))
				{
					cmbHatchStyle.Items.Add(style);
				}
			}
			Control[] controls = { cmbFillStyle, btnFillColor, btnBackColor, cmbHatchStyle };
			string[] labels = { "Fill style", "Fill colour", "Back colour", "Hatch" };
			LayOutFields(controls, labels);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			FillProperties data = DialogData as FillProperties;
			if (data != null)
			{
				cmbFillStyle.SelectedItem = data.FillStyle;
				btnFillColor.BackColor = data.FillColor;
				btnBackColor.BackColor = data.BackColor;
				cmbHatchStyle.SelectedItem = data.HatchStyle;
			}
		}

		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			FillProperties data = DialogData as FillProperties;
			if (e.Result == DialogResult.OK && data != null)
			{
				if (cmbFillStyle.SelectedItem != null)
				{
					data.FillStyle = (FillStyle)cmbFillStyle.SelectedItem;
				}
				data.FillColor = btnFillColor.BackColor;
				data.BackColor = btnBackColor.BackColor;
				if (cmbHatchStyle.SelectedItem != null)
				{
					data.HatchStyle = (HatchStyle)cmbHatchStyle.SelectedItem;
				}
			}
			base.OnFinishingDialog(sender, e);
		}
	}
}
