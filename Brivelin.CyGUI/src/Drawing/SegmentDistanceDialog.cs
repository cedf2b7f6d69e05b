/*
 * Shows a dialog where the user enters a segment length and a gap distance as doubles. Two
 * length-typed numeric editors, built in InitializeComponent with a minimum of 0.0001, hold the
 * values. The two internal properties read and write those editors directly, so there is no
 * separate copy of the values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyGUI.Drawing
{
	/// <summary>
	/// Dialog for segmented line length and distance.
	/// </summary>
	public class SegmentDistanceDialog:
		CyDialog
	{
		private System.ComponentModel.IContainer components;
		private Label lblSegLength;
		private Label label1;
		private NumericEditor numLength;
		private NumericEditor numDistance;

		/// <summary>
		/// Creates a new <see cref="SegmentDistanceDialog"/> instance.
		/// </summary>
		public SegmentDistanceDialog()
		{
			// This must run first because it creates numLength and numDistance. Before it runs,
			// the properties below would throw on null editors.
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the length of a solid segment.
		/// </summary>
		internal double LineLength
		{
			get
			{
				// Until it is set, this returns the editor's initial 0.001 from
				// InitializeComponent.
				return this.numLength.Value;
			}
			set
			{
				this.numLength.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets a segment distance.
		/// </summary>
		internal double LineDistance
		{
			get
			{
				return this.numDistance.Value;
			}
			set
			{
				this.numDistance.Value = value;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(
			bool disposing)
		{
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
			this.lblSegLength = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.numLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// lblSegLength
			// 
			this.lblSegLength.AutoSize = true;
			this.lblSegLength.Location = new System.Drawing.Point(13, 39);
			this.lblSegLength.Name = "lblSegLength";
			this.lblSegLength.Size = new System.Drawing.Size(75, 13);
			this.lblSegLength.TabIndex = 2;
			this.lblSegLength.Text = "Segmentlänge";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 63);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Abstand";
			// 
			// numLength
			// 
			this.numLength.BackColor = System.Drawing.Color.Transparent;
			this.numLength.Location = new System.Drawing.Point(137, 35);
			this.numLength.MinValue = 0.0001;
			this.numLength.Name = "numLength";
			this.numLength.Size = new System.Drawing.Size(133, 21);
			this.numLength.TabIndex = 4;
			this.numLength.Value = 0.001;
			this.numLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numDistance
			// 
			this.numDistance.BackColor = System.Drawing.Color.Transparent;
			this.numDistance.Location = new System.Drawing.Point(137, 60);
			this.numDistance.MinValue = 0.0001;
			this.numDistance.Name = "numDistance";
			this.numDistance.Size = new System.Drawing.Size(133, 21);
			this.numDistance.TabIndex = 5;
			this.numDistance.Value = 0.001;
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// SegmentDistanceDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 103);
			this.Controls.Add(this.numDistance);
			this.Controls.Add(this.numLength);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblSegLength);
			this.Name = "SegmentDistanceDialog";
			this.Text = "Neues Segment erstellen";
			this.Controls.SetChildIndex(this.lblSegLength, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.numLength, 0);
			this.Controls.SetChildIndex(this.numDistance, 0);
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
