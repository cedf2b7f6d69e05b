namespace Brivelin.PlugIns.ConstructionalParts.Openings {
  using System.ComponentModel;
  using System.Windows.Forms;
  using Brivelin.CyAEC.Elements.Openings;
  using Brivelin.CyCore.Graphics2D;
  using Brivelin.CyCore.Hatchures;
  using Brivelin.CyAEC.Reps.Drawing;
  using Brivelin.CyAEC.Reps;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyGUI.Controls;
  using Brivelin.CyGUI.Drawing;
  using Brivelin.CyGUI.Reps.Drawing;
  using Brivelin.CyCore;
  using Brivelin.CyAEC.Elements;
  
  
  public partial class HoleRepTopViewPage {
    
    private LinePropertiesPreview prvOuterEdgeLineProps;
    
    private LinePropertiesPreview prvInnerEdgeLineProps;
    
    private System.Windows.Forms.Label lblInnerEdgeLineProps;
    
    private System.Windows.Forms.Label lblOuterEdgeLineProps;
    
    private Brivelin.CyCore.Graphics2D.FillPropertiesPreview prvTopViewFillProps;
    
    private System.Windows.Forms.Label lblTopViewFillProps;
    
    private LinePropertiesPreview prvTopViewLineProps;
    
    private System.Windows.Forms.Label lblTopViewLineProps;
    
    private System.ComponentModel.IContainer components;
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows.Forms.Design", "2.0.0.0")]
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows.Forms.Design", "2.0.0.0")]
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HoleRepTopViewPage));
      this.prvOuterEdgeLineProps = new LinePropertiesPreview();
      this.prvInnerEdgeLineProps = new LinePropertiesPreview();
      this.lblInnerEdgeLineProps = new System.Windows.Forms.Label();
      this.lblOuterEdgeLineProps = new System.Windows.Forms.Label();
      this.prvTopViewFillProps = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
      this.lblTopViewFillProps = new System.Windows.Forms.Label();
      this.prvTopViewLineProps = new LinePropertiesPreview();
      this.lblTopViewLineProps = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // prvOuterEdgeLineProps
      // 
      this.prvOuterEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvOuterEdgeLineProps, "prvOuterEdgeLineProps");
      this.prvOuterEdgeLineProps.Name = "prvOuterEdgeLineProps";
      this.prvOuterEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPropertiesChanged);
      // 
      // prvInnerEdgeLineProps
      // 
      this.prvInnerEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvInnerEdgeLineProps, "prvInnerEdgeLineProps");
      this.prvInnerEdgeLineProps.Name = "prvInnerEdgeLineProps";
      this.prvInnerEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPropertiesChanged);
      // 
      // lblInnerEdgeLineProps
      // 
      resources.ApplyResources(this.lblInnerEdgeLineProps, "lblInnerEdgeLineProps");
      this.lblInnerEdgeLineProps.Name = "lblInnerEdgeLineProps";
      // 
      // lblOuterEdgeLineProps
      // 
      resources.ApplyResources(this.lblOuterEdgeLineProps, "lblOuterEdgeLineProps");
      this.lblOuterEdgeLineProps.Name = "lblOuterEdgeLineProps";
      // 
      // prvTopViewFillProps
      // 
      this.prvTopViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
      this.prvTopViewFillProps.FillProperties = ((global::Brivelin.CyCore.Hatchures.HatchFillProperties)(null));
      resources.ApplyResources(this.prvTopViewFillProps, "prvTopViewFillProps");
      this.prvTopViewFillProps.Name = "prvTopViewFillProps";
      this.prvTopViewFillProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPropertiesChanged);
      // 
      // lblTopViewFillProps
      // 
      resources.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
      this.lblTopViewFillProps.Name = "lblTopViewFillProps";
      // 
      // prvTopViewLineProps
      // 
      this.prvTopViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvTopViewLineProps, "prvTopViewLineProps");
      this.prvTopViewLineProps.Name = "prvTopViewLineProps";
      this.prvTopViewLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPropertiesChanged);
      // 
      // lblTopViewLineProps
      // 
      resources.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
      this.lblTopViewLineProps.Name = "lblTopViewLineProps";
      // 
      // HoleRepTopViewPage
      // 
      this.Controls.Add(this.lblTopViewLineProps);
      this.Controls.Add(this.prvTopViewLineProps);
      this.Controls.Add(this.lblTopViewFillProps);
      this.Controls.Add(this.prvTopViewFillProps);
      this.Controls.Add(this.prvOuterEdgeLineProps);
      this.Controls.Add(this.prvInnerEdgeLineProps);
      this.Controls.Add(this.lblInnerEdgeLineProps);
      this.Controls.Add(this.lblOuterEdgeLineProps);
      this.Name = "HoleRepTopViewPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
