/*
 * A borderless, initially transparent form shows one formatted energy value and keeps itself
 * placed relative to its owner window. The constructor loads background and mask bitmaps, OnLoad
 * positions the form and OnShown fades it in. OnMove stores the drag offset in static fields that
 * Relocate reads, so every instance in the process shares one saved position. Double-clicking the
 * surface or either label refreshes the active document's plants and widget.
 */
using System;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.SolarPlants {
  public class SolarWidget : System.Windows.Forms.Form {
    /// <summary>
    /// Set during Relocate so that its own moves do not overwrite the saved offsets in OnMove.
    /// </summary>
    private bool relocating;
    private System.ComponentModel.IContainer components;
    private Brivelin.CyGUI.Controls.AlphaForms.AlphaFormsTransformer alphaFormsTransformer;
    private System.Windows.Forms.Label lblValue;
    private System.Windows.Forms.Label lblText;
    private Brivelin.CyGUI.Controls.AlphaForms.AlphaFormsMarker alphaFormsMarker;
    /// <summary>
    /// Offsets shared by all instances: relocateX is taken from the owner's right edge minus the
    /// widget width, and relocateY from the owner's top.
    /// </summary>
    private static int relocateX = -300;
    private static int relocateY = 50;

    public SolarWidget() {
      InitializeComponent();
      // Both bitmap reads sit between ReadOpen and ReadClose, and each falls back to null when
      // missing.
      CyUtil.VersionResources.ReadOpen();
      this.BackgroundImage = CyUtil.VersionResources.ReadValue<System.Drawing.Bitmap>("imgSolarWidgetBack", null);
      this.alphaFormsTransformer.BackgroundImage = CyUtil.VersionResources.ReadValue<System.Drawing.Bitmap>("imgSolarWidgetMask", null);
      CyUtil.VersionResources.ReadClose();
    }

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      Relocate();
      alphaFormsTransformer.TransformForm(0);
    }

    protected override void OnShown(EventArgs e) {
      alphaFormsTransformer.Fade(Brivelin.CyGUI.Controls.AlphaForms.FadeType.In, false, false, 250);
      base.OnShown(e);
    }

    protected override void OnMove(EventArgs e) {
      base.OnMove(e);
      // Moves made before the form is shown, or made by Relocate itself, are ignored.
      if (!this.Visible || relocating) return;
      // This inverts Relocate: with Owner.Right 1000, Width 200 and Left 500, relocateX is -300,
      // and Relocate then gives 1000 - 200 - 300 = 500.
      relocateX = this.Left - this.Owner.Right + this.Width;
      relocateY = this.Top - this.Owner.Top;
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
      alphaFormsTransformer.Fade(Brivelin.CyGUI.Controls.AlphaForms.FadeType.Out, true, false, 250);
      base.OnClosing(e);
    }

    public double Value {
      set {
        CyUtil.Unit unit = CyUtil.GlobalConfig.Units[15];
        // With no configured unit, the value is shown with two decimals and a fixed kWh suffix.
        lblValue.Text = (unit != null) ? unit.FormatValue(value, true, 2) : string.Format("{0:########0.00} kWh", value);
      }
    }

    public void Relocate() {
      relocating = true;
      try {
        if (this.Owner == null) 
          return;
        if (this.Owner.WindowState == System.Windows.Forms.FormWindowState.Minimized) {
          this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
        }
        else {
          this.WindowState = System.Windows.Forms.FormWindowState.Normal;
        }
        int x = this.Owner.Left + this.Owner.Width / 2;
        int y = this.Owner.Top + this.Owner.Height / 2;
        // The widget's left edge stays at or right of the owner's horizontal centre, and its top
        // stays at or above the owner's vertical centre.
        this.Left = CyMath.Util.Max(x, this.Owner.Right - this.Width + relocateX);
        this.Top = CyMath.Util.Min(y, this.Owner.Top + relocateY);
      }
      finally {
        relocating = false;
      }
    }

    private void _OnDoubleClick(object sender, System.EventArgs e) {
      SolarPlants.UpdateSolarPlants(Application.ActiveDocument);
      SolarPlants.UpdateSolarWidget(Application.ActiveDocument);
    }

    /// <summary>
    /// Dispose the resources used by the form.
    /// </summary>
    /// <param name="disposing">true if managed resources or if called by Dispose.</param>
    protected override void Dispose(bool disposing) {
      // The designer components are released only on an explicit Dispose, not during finalization.
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initialize the form.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarWidget));
      this.alphaFormsTransformer = new Brivelin.CyGUI.Controls.AlphaForms.AlphaFormsTransformer();
      this.alphaFormsMarker = new Brivelin.CyGUI.Controls.AlphaForms.AlphaFormsMarker();
      this.lblValue = new System.Windows.Forms.Label();
      this.lblText = new System.Windows.Forms.Label();
      this.alphaFormsTransformer.SuspendLayout();
      this.SuspendLayout();
      // 
      // alphaFormsTransformer
      // 
      resources.ApplyResources(this.alphaFormsTransformer, "alphaFormsTransformer");
      this.alphaFormsTransformer.CanDrag = true;
      this.alphaFormsTransformer.Controls.Add(this.alphaFormsMarker);
      this.alphaFormsTransformer.Controls.Add(this.lblValue);
      this.alphaFormsTransformer.Controls.Add(this.lblText);
      this.alphaFormsTransformer.DragSleep = ((uint)(30u));
      this.alphaFormsTransformer.Name = "alphaFormsTransformer";
      this.alphaFormsTransformer.DoubleClick += new System.EventHandler(this._OnDoubleClick);
      // 
      // alphaFormsMarker
      // 
      this.alphaFormsMarker.BackColor = System.Drawing.Color.Transparent;
      this.alphaFormsMarker.FillBorder = ((uint)(0u));
      resources.ApplyResources(this.alphaFormsMarker, "alphaFormsMarker");
      this.alphaFormsMarker.Name = "alphaFormsMarker";
      // 
      // lblValue
      // 
      resources.ApplyResources(this.lblValue, "lblValue");
      this.lblValue.BackColor = System.Drawing.Color.Transparent;
      this.lblValue.Name = "lblValue";
      this.lblValue.DoubleClick += new System.EventHandler(this._OnDoubleClick);
      // 
      // lblText
      // 
      resources.ApplyResources(this.lblText, "lblText");
      this.lblText.BackColor = System.Drawing.Color.Transparent;
      this.lblText.Name = "lblText";
      this.lblText.DoubleClick += new System.EventHandler(this._OnDoubleClick);
      // 
      // SolarWidget
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Controls.Add(this.alphaFormsTransformer);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "SolarWidget";
      this.Opacity = 0;
      this.ShowInTaskbar = false;
      this.alphaFormsTransformer.ResumeLayout(false);
      this.alphaFormsTransformer.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
