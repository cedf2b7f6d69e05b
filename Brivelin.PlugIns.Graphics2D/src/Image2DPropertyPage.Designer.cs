namespace Brivelin.PlugIns.Graphics2D
{
  partial class Image2DPropertyPage
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Image2DPropertyPage));
      this.grpFillProps = new System.Windows.Forms.GroupBox();
      this.previewPanel = new System.Windows.Forms.Panel();
      this.prvFillProperties = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
      this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
      this.lblFilling = new System.Windows.Forms.Label();
      this.lblBorder = new System.Windows.Forms.Label();
      this.grpDimensions = new System.Windows.Forms.GroupBox();
      this.optKeepHeight = new System.Windows.Forms.RadioButton();
      this.optKeepWidth = new System.Windows.Forms.RadioButton();
      this.chkKeepAspectRatio = new System.Windows.Forms.CheckBox();
      this.lblHeight = new System.Windows.Forms.Label();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpFillProps.SuspendLayout();
      this.grpDimensions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpFillProps
      // 
      this.grpFillProps.Controls.Add(this.previewPanel);
      this.grpFillProps.Controls.Add(this.prvFillProperties);
      this.grpFillProps.Controls.Add(this.prvLineProperties);
      this.grpFillProps.Controls.Add(this.lblFilling);
      this.grpFillProps.Controls.Add(this.lblBorder);
      resources.ApplyResources(this.grpFillProps, "grpFillProps");
      this.grpFillProps.Name = "grpFillProps";
      this.grpFillProps.TabStop = false;
      // 
      // previewPanel
      // 
      this.previewPanel.BackColor = System.Drawing.Color.White;
      this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      resources.ApplyResources(this.previewPanel, "previewPanel");
      this.previewPanel.Name = "previewPanel";
      this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPanel_Paint);
      // 
      // prvFillProperties
      // 
      this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      this.prvFillProperties.FillProperties = null;
      resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
      this.prvFillProperties.Name = "prvFillProperties";
      // 
      // prvLineProperties
      // 
      this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
      this.prvLineProperties.Name = "prvLineProperties";
      // 
      // lblFilling
      // 
      resources.ApplyResources(this.lblFilling, "lblFilling");
      this.lblFilling.Name = "lblFilling";
      // 
      // lblBorder
      // 
      resources.ApplyResources(this.lblBorder, "lblBorder");
      this.lblBorder.Name = "lblBorder";
      // 
      // grpDimensions
      // 
      this.grpDimensions.Controls.Add(this.optKeepHeight);
      this.grpDimensions.Controls.Add(this.optKeepWidth);
      this.grpDimensions.Controls.Add(this.chkKeepAspectRatio);
      this.grpDimensions.Controls.Add(this.lblHeight);
      this.grpDimensions.Controls.Add(this.numHeight);
      this.grpDimensions.Controls.Add(this.numWidth);
      this.grpDimensions.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpDimensions, "grpDimensions");
      this.grpDimensions.Name = "grpDimensions";
      this.grpDimensions.TabStop = false;
      // 
      // optKeepHeight
      // 
      resources.ApplyResources(this.optKeepHeight, "optKeepHeight");
      this.optKeepHeight.Name = "optKeepHeight";
      this.optKeepHeight.TabStop = true;
      this.optKeepHeight.UseVisualStyleBackColor = true;
      this.optKeepHeight.CheckedChanged += new System.EventHandler(this.optKeepHeight_CheckedChanged);
      // 
      // optKeepWidth
      // 
      resources.ApplyResources(this.optKeepWidth, "optKeepWidth");
      this.optKeepWidth.Name = "optKeepWidth";
      this.optKeepWidth.TabStop = true;
      this.optKeepWidth.UseVisualStyleBackColor = true;
      this.optKeepWidth.CheckedChanged += new System.EventHandler(this.optKeepWidth_CheckedChanged);
      // 
      // chkKeepAspectRatio
      // 
      resources.ApplyResources(this.chkKeepAspectRatio, "chkKeepAspectRatio");
      this.chkKeepAspectRatio.Name = "chkKeepAspectRatio";
      this.chkKeepAspectRatio.UseVisualStyleBackColor = true;
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.MaxValue = 10000;
      this.numHeight.MinValue = 0.001;
      this.numHeight.Name = "numHeight";
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Positive;
      // 
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.MaxValue = 10000;
      this.numWidth.MinValue = 0.001;
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Positive;
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // Image2DPropertyPage
      // 
      this.Controls.Add(this.grpDimensions);
      this.Controls.Add(this.grpFillProps);
      this.Name = "Image2DPropertyPage";
      resources.ApplyResources(this, "$this");
      this.grpFillProps.ResumeLayout(false);
      this.grpDimensions.ResumeLayout(false);
      this.grpDimensions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
