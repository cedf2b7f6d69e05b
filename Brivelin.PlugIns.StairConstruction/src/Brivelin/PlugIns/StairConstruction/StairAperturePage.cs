/*
 * Dialog page that edits the stair aperture flag and the headway of a BaseStairProperties object.
 * UpdateDialogData moves values between controls and data in either direction, guarded against
 * re-entry. Headway is edited as an integer between 2 and 99, starting at 2.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Stair;

using Infragistics.Win.UltraWinEditors;
namespace Brivelin.PlugIns.StairConstruction
{
	public partial class StairAperturePage : CyUserDialogPage
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label lblHeadway;
		private Brivelin.CyGUI.Controls.NumericEditor numHeadway;
		private Infragistics.Win.Misc.UltraGroupBox gBoxStairAperture;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkStairAperture;

		public StairAperturePage() : this(false)
		{
		}

		/// <summary>
		/// With preInitialize set, only the page size and title are read from resources and no
		/// controls are created. Otherwise the full page is initialized.
		/// </summary>
		public StairAperturePage(bool preInitialize)
		{
			if (preInitialize) {
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StairAperturePage));
				preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
				preInitText = resources.GetString("$this.Text");
			} else {
				InitializePage();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entrant calls, for example from control change events raised while values are
			// being set, return Success without touching anything.
			if (updatingDialogData) {
				return UpdateDialogDataResult.Success;
			}

			BaseStairProperties baseStairProperties = Data as BaseStairProperties;
			// Checked before updatingDialogData is set, so a failure never leaves the guard stuck.
			if (baseStairProperties == null) {
				return UpdateDialogDataResult.Failure;
			}

			updatingDialogData = true;
			UpdateDialogDataResult updateDialogDataResult;
			if (!updateDialogData) {
				// user interface gets updated from data.
				chkStairAperture.Checked = baseStairProperties.StairAperture;
				numHeadway.Value = baseStairProperties.Headway;
				// Loading the controls allows moving to the next page, while saving to data allows
				// going back.
				updateDialogDataResult = UpdateDialogDataResult.Success | UpdateDialogDataResult.AllowNext;
			} else {
				// data gets updated after ok is pressed.
				baseStairProperties.StairAperture = chkStairAperture.Checked;
				baseStairProperties.Headway = numHeadway.Value;
				updateDialogDataResult = UpdateDialogDataResult.Success | UpdateDialogDataResult.AllowBack;
			}
			updatingDialogData = false;
			return updateDialogDataResult;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StairAperturePage));
			this.gBoxStairAperture = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkStairAperture = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numHeadway = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeadway = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gBoxStairAperture)).BeginInit();
			this.gBoxStairAperture.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeadway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// gBoxStairAperture
			// 
			this.gBoxStairAperture.Controls.Add(this.chkStairAperture);
			this.gBoxStairAperture.Controls.Add(this.numHeadway);
			this.gBoxStairAperture.Controls.Add(this.lblHeadway);
			resources.ApplyResources(this.gBoxStairAperture, "gBoxStairAperture");
			this.gBoxStairAperture.Name = "gBoxStairAperture";
			// 
			// chkStairAperture
			// 
			resources.ApplyResources(this.chkStairAperture, "chkStairAperture");
			this.chkStairAperture.Name = "chkStairAperture";
			// 
			// numHeadway
			// 
			this.numHeadway.BackColor = System.Drawing.Color.Transparent;
			this.numHeadway.DecimalPlaces = -4;
			resources.ApplyResources(this.numHeadway, "numHeadway");
			this.numHeadway.MaxValue = 99D;
			this.numHeadway.MinValue = 2D;
			this.numHeadway.Name = "numHeadway";
			this.numHeadway.Value = 2D;
			this.numHeadway.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Integer;
			// 
			// lblHeadway
			// 
			resources.ApplyResources(this.lblHeadway, "lblHeadway");
			this.lblHeadway.Name = "lblHeadway";
			// 
			// StairAperturePage
			// 
			this.Controls.Add(this.gBoxStairAperture);
			this.Name = "StairAperturePage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gBoxStairAperture)).EndInit();
			this.gBoxStairAperture.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeadway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
