namespace Brivelin.PlugIns.ConstructionalParts.Openings {
  using System;
  using System.ComponentModel;
  using System.CodeDom.Compiler;
  using System.Diagnostics;
  using System.Drawing;
  using System.Windows.Forms;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Controls;
  using Brivelin.CyCore.Hatchures;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Geo2D;
  using Brivelin.CyGUI;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyGUI.Controls;
  using Brivelin.CyGUI.Draggers;
  using Brivelin.CyAEC.Elements;
  
  
  public partial class HolePropertiesPage {
    
    private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
    
    private System.Windows.Forms.Label lblWidth;
    
    private NumericEditor edtWidth;
    
    private NumericEditor edtHeight;
    
    private System.Windows.Forms.Label lblHeight;
    
    private NumericEditor edtParapetHeight;
    
    private System.Windows.Forms.Label lblParapetHeight;
    
    private Infragistics.Win.Misc.UltraGroupBox grpContour;
    
    private Infragistics.Win.UltraWinEditors.UltraOptionSet optContourType;
    
    private NumericEditor numElementHeight;
    
    private NumericEditor numElementWidth;
    
    private System.Windows.Forms.Label lblElementHeight;
    
    private System.Windows.Forms.Label lblElementWidth;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Infragistics Visual Studio Winforms Designers Code Generator", "15.2.20152.200")]
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HolePropertiesPage));
      Infragistics.Win.ValueListItem vli0 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem vli1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem vli2 = new Infragistics.Win.ValueListItem();
      this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
      this.edtParapetHeight = new NumericEditor();
      this.edtHeight = new NumericEditor();
      this.edtWidth = new NumericEditor();
      this.lblParapetHeight = new System.Windows.Forms.Label();
      this.lblHeight = new System.Windows.Forms.Label();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpContour = new Infragistics.Win.Misc.UltraGroupBox();
      this.numElementHeight = new NumericEditor();
      this.numElementWidth = new NumericEditor();
      this.lblElementHeight = new System.Windows.Forms.Label();
      this.lblElementWidth = new System.Windows.Forms.Label();
      this.optContourType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
      this.grpDimensions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpContour)).BeginInit();
      this.grpContour.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.optContourType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpDimensions
      // 
      this.grpDimensions.Controls.Add(this.edtParapetHeight);
      this.grpDimensions.Controls.Add(this.edtHeight);
      this.grpDimensions.Controls.Add(this.edtWidth);
      this.grpDimensions.Controls.Add(this.lblParapetHeight);
      this.grpDimensions.Controls.Add(this.lblHeight);
      this.grpDimensions.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpDimensions, "grpDimensions");
      this.grpDimensions.Name = "grpDimensions";
      // 
      // edtParapetHeight
      // 
      this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
      this.edtParapetHeight.LabelWidth = 24;
      resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
      this.edtParapetHeight.Name = "edtParapetHeight";
      this.edtParapetHeight.Value = 1D;
      this.edtParapetHeight.ValueType = global::Brivelin.CyGUI.Controls.NumericValueType.Distance;
      // 
      // edtHeight
      // 
      this.edtHeight.BackColor = System.Drawing.Color.Transparent;
      this.edtHeight.LabelWidth = 24;
      resources.ApplyResources(this.edtHeight, "edtHeight");
      this.edtHeight.Name = "edtHeight";
      this.edtHeight.Value = 1D;
      this.edtHeight.ValueType = global::Brivelin.CyGUI.Controls.NumericValueType.Distance;
      // 
      // edtWidth
      // 
      this.edtWidth.BackColor = System.Drawing.Color.Transparent;
      this.edtWidth.LabelWidth = 24;
      resources.ApplyResources(this.edtWidth, "edtWidth");
      this.edtWidth.Name = "edtWidth";
      this.edtWidth.Value = 1D;
      this.edtWidth.ValueType = global::Brivelin.CyGUI.Controls.NumericValueType.Distance;
      // 
      // lblParapetHeight
      // 
      resources.ApplyResources(this.lblParapetHeight, "lblParapetHeight");
      this.lblParapetHeight.Name = "lblParapetHeight";
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // grpContour
      // 
      this.grpContour.Controls.Add(this.numElementHeight);
      this.grpContour.Controls.Add(this.numElementWidth);
      this.grpContour.Controls.Add(this.lblElementHeight);
      this.grpContour.Controls.Add(this.lblElementWidth);
      this.grpContour.Controls.Add(this.optContourType);
      resources.ApplyResources(this.grpContour, "grpContour");
      this.grpContour.Name = "grpContour";
      // 
      // numElementHeight
      // 
      this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
      this.numElementHeight.LabelWidth = 24;
      resources.ApplyResources(this.numElementHeight, "numElementHeight");
      this.numElementHeight.MinValue = 0.01D;
      this.numElementHeight.Name = "numElementHeight";
      this.numElementHeight.Value = 1D;
      this.numElementHeight.ValueType = global::Brivelin.CyGUI.Controls.NumericValueType.Distance;
      // 
      // numElementWidth
      // 
      this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
      this.numElementWidth.LabelWidth = 24;
      resources.ApplyResources(this.numElementWidth, "numElementWidth");
      this.numElementWidth.MinValue = 0.01D;
      this.numElementWidth.Name = "numElementWidth";
      this.numElementWidth.Value = 1D;
      this.numElementWidth.ValueType = global::Brivelin.CyGUI.Controls.NumericValueType.Distance;
      // 
      // lblElementHeight
      // 
      resources.ApplyResources(this.lblElementHeight, "lblElementHeight");
      this.lblElementHeight.Name = "lblElementHeight";
      // 
      // lblElementWidth
      // 
      resources.ApplyResources(this.lblElementWidth, "lblElementWidth");
      this.lblElementWidth.Name = "lblElementWidth";
      // 
      // optContourType
      // 
      this.optContourType.BackColor = System.Drawing.Color.Transparent;
      this.optContourType.BackColorInternal = System.Drawing.Color.Transparent;
      this.optContourType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
      vli0.DataValue = 0;
      resources.ApplyResources(vli0, "valueListItem4");
      vli1.DataValue = 1;
      resources.ApplyResources(vli1, "valueListItem5");
      vli2.DataValue = 2;
      resources.ApplyResources(vli2, "valueListItem6");
      this.optContourType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
      vli0,vli1,vli2});
      this.optContourType.ItemSpacingVertical = 2;
      resources.ApplyResources(this.optContourType, "optContourType");
      this.optContourType.Name = "optContourType";
      this.optContourType.TextIndentation = 2;
      // 
      // HolePropertiesPage
      // 
      this.Controls.Add(this.grpContour);
      this.Controls.Add(this.grpDimensions);
      this.Name = "HolePropertiesPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
      this.grpDimensions.ResumeLayout(false);
      this.grpDimensions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpContour)).EndInit();
      this.grpContour.ResumeLayout(false);
      this.grpContour.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.optContourType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
