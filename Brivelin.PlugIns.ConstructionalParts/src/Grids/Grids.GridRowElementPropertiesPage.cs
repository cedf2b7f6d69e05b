/*
 * Edits the height, width, top border, resize mode and opening handling of a grid row element in a
 * dialog page. OnInitDialogPage first decides whether the height is typed into a numeric editor or
 * picked from the element's list of fixed dimensions. UpdateDialogData then copies values between
 * the controls and the BaseGridRowElementProperties in Data, in either direction. The height the
 * user edits excludes the top border, which is added on write and subtracted on read. The shared
 * updatingDialogData flag keeps these transfers from re-entering, and controls come from resources
 * either in the constructor or, for pre-initialized pages, in PostInitialize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Controls.Layer;
using Brivelin.CyGUI.Collections;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Controls;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Grids;

namespace Brivelin.PlugIns.ConstructionalParts.Grids {
  public partial class GridRowElementPropertiesPage : CyUserDialogPage {
    #region Initializations

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    public GridRowElementPropertiesPage()
      : this(false) {
    }

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    /// <param name="preInitialize">To initialize more within context sensitive system</param>
    public GridRowElementPropertiesPage(bool preInitialize) {
      // A pre-initialized page reads only its size and caption here; the controls are filled later
      // by PostInitialize.
      if (preInitialize) {
        this.preInitialized = true;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GridRowElementPropertiesPage));
        preInitSize = (Size)(resources.GetObject("$this.Size"));
        preInitText = resources.GetString("$this.Text");
        return;
      }
      fillControlsFromResources();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes the dialog page
    /// </summary>
    /// <param name="sender">sender Object</param>
    /// <param name="e">Event Arguments with Message Item</param>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      // Raised before the combo box is populated, so that any UpdateDialogData call caused by the
      // DataSource or selection changes below returns Nothing.
      this.updatingDialogData = true;
      BaseGridRowElementProperties properties = this.Data as BaseGridRowElementProperties;
      if (properties == null)
        return;
      // When at least one fixed dimension exists, the height is chosen from a list instead of
      // typed, and the combo box takes the numeric editor's place on the page.
      this.cboHeight.Visible = (properties.FixDimensions.Count > 0);

      if (this.cboHeight.Visible) {
        this.numHeight.Visible = false;
        this.cboHeight.Left = this.numHeight.Left;
        this.cboHeight.DataSource = properties.FixDimensions;
        // Selects the entry matching the current Height; the check below falls back to the first
        // entry when no item ends up selected.
        this.cboHeight.SelectedItem = properties.Height;
        if (this.cboHeight.SelectedIndex < 0)
          this.cboHeight.SelectedIndex = 0;
      }
      this.updatingDialogData = false;
      // The base handler runs only after the flag is cleared, so whatever it triggers is processed
      // normally.
      base.OnInitDialogPage(sender, e);
    }

    /// <summary>
    /// Event to update the dialog page
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      // Returning Nothing during a transfer stops control change events from feeding back into
      // another transfer.
      if (updatingDialogData)
        return UpdateDialogDataResult.Nothing;

      BaseGridRowElementProperties properties = this.Data as BaseGridRowElementProperties;
      // A page whose Data is not row properties is closed.
      if (properties == null)
        return UpdateDialogDataResult.Close;
      // Remains Failed if any assignment throws; the exception is logged below and swallowed.
      UpdateDialogDataResult result = UpdateDialogDataResult.Failed;

      updatingDialogData = true;
      try {
        if (updateDialogData) {
          // The stored height includes the top border: numHeight 2.40 and numExtraHeight 0.10 give
          // Height 2.50 and BorderTop 0.10.
          properties.Height = this.numHeight.Value + this.numExtraHeight.Value;
          properties.Width = this.numWidth.Value;
          properties.ResizeOptions = this.chbResize.Checked ? GridResizeOptions.Grid : GridResizeOptions.None;
          properties.BorderTop = this.numExtraHeight.Value;
          properties.IgnoreOpenings = this.chbIgnoreOpenings.Checked;

          result = UpdateDialogDataResult.Updated;
        }
        else {
          // This reverses that sum: Height 2.50 with BorderTop 0.10 shows 2.40 in numHeight.
          this.numHeight.Value = properties.Height - properties.BorderTop;
          this.numWidth.Value = properties.Width;
          // Only Grid checks the box, and a cleared box writes None back.
          this.chbResize.Checked = (properties.ResizeOptions == GridResizeOptions.Grid);
          this.numExtraHeight.Value = properties.BorderTop;
          this.chbIgnoreOpenings.Checked = properties.IgnoreOpenings;

          result = UpdateDialogDataResult.Updated;
        }
      }
      catch (Exception ex) {
        Brivelin.CyUtil.Logging.Log(this, "UpdateDialogData", ex, Brivelin.CyUtil.LoggingType.Error);
      }
      finally {
        // Reset in finally so that a failed transfer does not block all later ones.
        updatingDialogData = false;
      }
      return result;
    }

    protected override void OnDialogPageChanged(object sender, EventArgs e) {
      base.OnDialogPageChanged(sender, e);
    }

    #endregion

    #region DialogPage Events

    private void fillControlsFromResources() {
      _fillControlsFromResources();
    }

    #endregion

    #region DialogPage Generated Code

    void cboMaterial_MaterialIndexChange(object sender, EventArgs e) {
      // The material index is written only when Data is a BaseGridArrayElementProperties;
      // otherwise nothing is stored.
      BaseGridArrayElementProperties properties = this.Data as BaseGridArrayElementProperties;
      if (properties != null)
        properties.MaterialId = this.cboMaterial.Material.VisuMaterialIndex;
    }

    /// <summary>
    /// Fills the controls skipped by a preInitialize construction.
    /// </summary>
    public override void PostInitialize() {
      base.PostInitialize();
      fillControlsFromResources();
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox grpSize;
    private System.Windows.Forms.Label lblMaterial;
    private AECMaterialDynamicSelector cboMaterial;
    private TextureTransformSelector grpTextureTransform;
    private System.Windows.Forms.Label lblExtraHeight;
    private System.Windows.Forms.Label lblHeight;
    private NumericEditor numExtraHeight;
    private NumericEditor numHeight;
    private NumericEditor numWidth;
    private System.Windows.Forms.Label lblWidth;
    private System.Windows.Forms.ComboBox cboHeight;
    private System.Windows.Forms.CheckBox chbResize;
    private System.Windows.Forms.CheckBox chbIgnoreOpenings;
    #endregion
  }
}
