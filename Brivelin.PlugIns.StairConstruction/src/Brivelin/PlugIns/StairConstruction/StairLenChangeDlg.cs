/*
 * Asks the user to pick one of three values and confirm with an OK button, which sets DialogResult
 * to OK and so closes the form when it was shown with ShowDialog.
 */
namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Caller reads opt's checked DataValue: 0, 0.5 or 1. The third option, value 1, is
	/// preselected.
	/// </summary>
	public class StairLenChangeDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;

		private Infragistics.Win.Misc.UltraLabel ultraLabel2;

		private Infragistics.Win.Misc.UltraButton btnOK;

		/// <summary>
		/// Public so the caller can read the checked item after the dialog returns.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraOptionSet opt;

		public StairLenChangeDlg() => InitializeComponent();

		/// <summary>
		/// Closing the window any other way leaves DialogResult at Cancel.
		/// </summary>
		private void BtnOK_Click(object sender, System.EventArgs e) => DialogResult = System.Windows.Forms.DialogResult.OK;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StairLenChangeDlg));
			ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			opt = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			btnOK = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)opt).BeginInit();
			SuspendLayout();
			resources.ApplyResources(ultraLabel2, "ultraLabel2");
			ultraLabel2.Name = "ultraLabel2";
			resources.ApplyResources(ultraLabel1, "ultraLabel1");
			ultraLabel1.Name = "ultraLabel1";
			opt.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			opt.CheckedIndex = 2;
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			valueListItem1.DataValue = 0;
			resources.ApplyResources(valueListItem1, "valueListItem1");
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			valueListItem2.DataValue = 0.5;
			resources.ApplyResources(valueListItem2, "valueListItem2");
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			valueListItem3.DataValue = 1;
			resources.ApplyResources(valueListItem3, "valueListItem3");
			opt.Items.AddRange(new Infragistics.Win.ValueListItem[] {
				valueListItem1,
				valueListItem2,
				valueListItem3
			});
			opt.ItemSpacingHorizontal = 8;
			opt.ItemSpacingVertical = 8;
			resources.ApplyResources(opt, "opt");
			opt.Name = "opt";
			resources.ApplyResources(btnOK, "btnOK");
			btnOK.Name = "btnOK";
			btnOK.Click += new System.EventHandler(BtnOK_Click);
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(btnOK);
			Controls.Add(opt);
			Controls.Add(ultraLabel2);
			Controls.Add(ultraLabel1);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "StairLenChangeDlg";
			ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)opt).EndInit();
			ResumeLayout(false);
		}
	}
}
