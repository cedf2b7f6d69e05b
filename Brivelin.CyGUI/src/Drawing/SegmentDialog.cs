using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// Dialog for segmented line length and distance.
	/// </summary>
	public class SegmentDialog:
		Brivelin.CyGUI.Base.CyDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NumericUpDown numLength;
		private System.Windows.Forms.NumericUpDown numDistance;
		private Label lblSegLength;
		private Label label1;

		/// <summary>
		/// Creates a new <see cref="SegmentDialog"/> instance.
		/// </summary>
		public SegmentDialog():
			base()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the length of a solid segment.
		/// </summary>
		internal float LineLength
		{
			get
			{
				// The decimal value is converted to float. The setter throws
				// ArgumentOutOfRangeException for values below the Minimum of 1 or above the
				// control's Maximum.
				return (float)this.numLength.Value;
			}
			set
			{
				this.numLength.Value = (decimal)value;
			}
		}

		/// <summary>
		/// Gets or sets a segment distance.
		/// </summary>
		internal float LineDistance
		{
			get
			{
				return (float)this.numDistance.Value;
			}
			set
			{
				this.numDistance.Value = (decimal)value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(
			bool disposing)
		{
			// The components container is disposed only on an explicit Dispose, not from the
			// finalizer path.
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}/*Dispose*/

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SegmentDialog));
			this.numLength = new System.Windows.Forms.NumericUpDown();
			this.numDistance = new System.Windows.Forms.NumericUpDown();
			this.lblSegLength = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// numLength
			// 
			resources.ApplyResources(this.numLength, "numLength");
			this.numLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numLength.Name = "numLength";
			this.numLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// numDistance
			// 
			resources.ApplyResources(this.numDistance, "numDistance");
			this.numDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numDistance.Name = "numDistance";
			this.numDistance.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// lblSegLength
			// 
			resources.ApplyResources(this.lblSegLength, "lblSegLength");
			this.lblSegLength.Name = "lblSegLength";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// SegmentDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblSegLength);
			this.Controls.Add(this.numDistance);
			this.Controls.Add(this.numLength);
			this.Name = "SegmentDialog";
			this.Controls.SetChildIndex(this.numLength, 0);
			this.Controls.SetChildIndex(this.numDistance, 0);
			this.Controls.SetChildIndex(this.lblSegLength, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
