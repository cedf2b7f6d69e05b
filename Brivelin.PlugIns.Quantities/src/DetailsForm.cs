/*
 * A resizable tool window, kept out of the taskbar, that shows text in one multiline box filling
 * its client area, with a fixed-width font and a vertical scroll bar; code in the same assembly
 * fills the box through detailsTextBox.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.Quantities
{
  /// <summary>
  /// The DetailsForm.
  /// </summary>
  public class DetailsForm : System.Windows.Forms.Form
  {
    // data members
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox txtDetails;

    // ctor
    public DetailsForm() {
      // Required for Windows Form Designer support
      InitializeComponent();
    }

    #region GUI Forms
    /// <summary>
    /// Hands code in this assembly the box itself rather than its text, so callers can set any of
    /// its properties.
    /// </summary>
    internal System.Windows.Forms.TextBox detailsTextBox {
      get { return txtDetails; }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.txtDetails = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // txtDetails
      // 
      this.txtDetails.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtDetails.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.txtDetails.Location = new System.Drawing.Point(0, 0);
      this.txtDetails.Multiline = true;
      this.txtDetails.Name = "txtDetails";
      this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtDetails.Size = new System.Drawing.Size(624, 446);
      this.txtDetails.TabIndex = 0;
      // 
      // DetailsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(624, 446);
      this.Controls.Add(this.txtDetails);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.Name = "DetailsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Details";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
