/*
 * Edits the width, height, resize mode, right border and opening handling of a grid column element
 * in a dialog page. UpdateDialogData copies values between the controls and the
 * BaseGridColumnElementProperties held in Data, in either direction. The updatingDialogData flag
 * makes any call that arrives during a transfer return Nothing. The width the user edits excludes
 * the right border: the stored Width is the sum of both editors, and reading splits it back apart.
 * Controls are filled from resources in the constructor or, for a pre-initialized page, later in
 * PostInitialize.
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
  public partial class GridColumnElementPropertiesPage : CyUserDialogPage {
    #region Initializations

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    public GridColumnElementPropertiesPage()
      : this(false) {
    }

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    /// <param name="preInitialize">To initialize more within context sensitive system</param>
    public GridColumnElementPropertiesPage(bool preInitialize) {
      // With preInitialize the page only reads its size and caption from the resources and skips
      // filling the controls, leaving that to PostInitialize.
      if (preInitialize) {
        this.preInitialized = true;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GridColumnElementPropertiesPage));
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
    /// Event to update the dialog page
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      // Assigning control values below can raise change events; any call that arrives during a
      // transfer returns Nothing instead of starting another transfer.
      if (updatingDialogData)
        return UpdateDialogDataResult.Nothing;

      BaseGridColumnElementProperties properties = this.Data as BaseGridColumnElementProperties;
      // Data of any other type closes the page rather than reporting a failure.
      if (properties == null)
        return UpdateDialogDataResult.Close;
      // Stays Failed when an assignment throws; the exception is only logged, not rethrown.
      UpdateDialogDataResult result = UpdateDialogDataResult.Failed;

      updatingDialogData = true;
      try {
        if (updateDialogData) {
          // The stored width includes the right border: numWidth 0.24 and numExtraWidth 0.01 give
          // Width 0.25 and BorderRight 0.01.
          properties.Width = this.numExtraWidth.Value + this.numWidth.Value;
          properties.Height = this.numHeight.Value;
          properties.ResizeOptions = this.chbResize.Checked ? GridResizeOptions.Grid : GridResizeOptions.None;
          properties.BorderRight = this.numExtraWidth.Value;
          properties.IgnoreOpenings = this.chbIgnoreOpenings.Checked;

          result = UpdateDialogDataResult.Updated;
        }
        else {
          this.numExtraWidth.Value = properties.BorderRight;
          // This reverses the sum written above: Width 0.25 with BorderRight 0.01 shows 0.24 in
          // numWidth.
          this.numWidth.Value = properties.Width - properties.BorderRight;
          this.numHeight.Value = properties.Height;
          // Any option other than Grid clears the box, and writing back maps a cleared box to
          // None.
          this.chbResize.Checked = (properties.ResizeOptions == GridResizeOptions.Grid);
          this.chbIgnoreOpenings.Checked = properties.IgnoreOpenings;

          result = UpdateDialogDataResult.Updated;
        }
      }
      catch (Exception ex) {
        Brivelin.CyUtil.Logging.Log(this, "UpdateDialogData", ex, Brivelin.CyUtil.LoggingType.Error);
      }
      finally {
        // The flag is reset in finally so that an exception does not leave the page ignoring every
        // later update.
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

    /// <summary>
    /// The material index is stored only when Data is a BaseGridArrayElementProperties; for any
    /// other type the selection is dropped.
    /// </summary>
    void cboMaterial_MaterialIndexChange(object sender, EventArgs e) {
      BaseGridArrayElementProperties properties = this.Data as BaseGridArrayElementProperties;
      if (properties != null)
        properties.MaterialId = this.cboMaterial.Material.VisuMaterialIndex;
    }

    /// <summary>
    /// Completes a preInitialize construction by filling the controls that the constructor skipped.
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
    private System.Windows.Forms.CheckBox chbResize;
    private System.Windows.Forms.Label lblExtraHeight;
    private System.Windows.Forms.CheckBox chbIgnoreOpenings;
    private System.Windows.Forms.Label lblHeight;
    private NumericEditor numExtraWidth;
    private NumericEditor numWidth;
    private NumericEditor numHeight;
    private System.Windows.Forms.Label lblWidth;
    private System.Windows.Forms.ComboBox cboWidth;
    #endregion
  }
}
