/*
 * Lets the user edit the ordered layers of a layout. The user picks a layer in a combo box and
 * changes its width, load-bearing flag, material, separator line and name, and can also insert,
 * delete or reorder layers. The page keeps the BaseLayoutProperties from Data in LayoutProperties
 * and remembers the chosen row in SelectedLayerIndex; the button handlers set that index before
 * changing the layer list, so a later read in UpdateDialogData selects that position.
 * UpdateDialogData rebuilds the combo box on read and writes the current layer's width and
 * load-bearing flag on write, then refreshes the button states and the preview. The
 * updatingDialogData flag suppresses re-entry and keeps programmatic combo box changes from
 * counting as renames.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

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

namespace Brivelin.PlugIns.ConstructionalParts.Layer {
  public partial class LayoutPropertiesPage : CyUserDialogPage {
    #region Initializations

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    public LayoutPropertiesPage()
      : this(false) {
    }

    /// <summary>
    /// Constructor to create a new instance
    /// </summary>
    /// <param name="preInitialize">To initialize more within context sensitive system</param>
    public LayoutPropertiesPage(bool preInitialize) {
      // A pre-initialized page reads only its size and caption; PostInitialize fills the controls
      // later.
      if (preInitialize) {
        this.preInitialized = true;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayoutPropertiesPage));
        preInitSize = (Size)(resources.GetObject("$this.Size"));
        preInitText = resources.GetString("$this.Text");
        return;
      }
      fillControlsFromResources();
    }

    /// <summary>
    /// Post Initializations of the Dialog Page
    /// </summary>
    public override void PostInitialize() {
      // Fills the controls that a preInitialize construction skipped.
      base.PostInitialize();
      fillControlsFromResources();
    }

    /// <summary>
    /// Initializes the dialog page
    /// </summary>
    /// <param name="sender">sender Object</param>
    /// <param name="e">Event Arguments with Message Item</param>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      // Image indexes 0 to 4 in LayoutImages are assigned in the order new top, new bottom,
      // delete, up, down, so reordering the image list changes the icon each button shows.
      this.btnNewTop.ImageList = this.LayoutImages;
      this.btnNewTop.ImageIndex = 0;
      this.btnNewTop.ImageAlign = ContentAlignment.MiddleLeft;

      this.btnNewBottom.ImageList = this.LayoutImages;
      this.btnNewBottom.ImageIndex = 1;
      this.btnNewBottom.ImageAlign = ContentAlignment.MiddleLeft;

      this.btnDelete.ImageList = this.LayoutImages;
      this.btnDelete.ImageIndex = 2;
      this.btnDelete.ImageAlign = ContentAlignment.MiddleLeft;

      this.btnUp.ImageList = this.LayoutImages;
      this.btnUp.ImageIndex = 3;
      this.btnUp.ImageAlign = ContentAlignment.MiddleLeft;

      this.btnDown.ImageList = this.LayoutImages;
      this.btnDown.ImageIndex = 4;
      this.btnDown.ImageAlign = ContentAlignment.MiddleLeft;

      base.OnInitDialogPage(sender, e);
    }

    #endregion

    #region Events

    /// <summary>
    /// Event to update the dialog page
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      if (updatingDialogData)
        return UpdateDialogDataResult.Nothing;

      // Reassigned on every call so that all handlers work on the object currently in Data.
      LayoutProperties = Data as BaseLayoutProperties;

      if (LayoutProperties == null)
        return UpdateDialogDataResult.Close;

      updatingDialogData = true;
      UpdateDialogDataResult res;
      try {
        if (updateDialogData) {
          // Only the layer selected in the combo box is written; with no valid selection every
          // layer stays unchanged, yet the result is still Updated.
          int i = this.cboLayer.SelectedIndex;
          BaseLayer layer = null;
          if (LayoutProperties != null && i >= 0 && i < LayoutProperties.Layers.Count)
            layer = LayoutProperties.Layers[i];
          if (layer != null) {
            layer.Width = numWidth.Value;
            layer.LoadBearing = chkLoadBearing.Checked;
            // Runs only when a layer was actually changed.
            LayoutProperties.UpdateLayoutChanges();
          }
          res = UpdateDialogDataResult.Updated;
        }
        else {
          // Clamps the remembered row into the range 0 to Count-1. For example, deleting layer 0
          // leaves -1, which becomes 0, and a remembered 3 with two layers becomes 1. With no
          // layers it ends at -1, which clears the selection.
          if (SelectedLayerIndex < 0)
            SelectedLayerIndex = 0;
          // The list is rebuilt from Layers on each read, so after an insert, swap or delete the
          // names follow the new order.
          this.cboLayer.Items.Clear();
          foreach (BaseLayer layer in LayoutProperties.Layers)
            this.cboLayer.Items.Add(layer.Name);
          if (SelectedLayerIndex > cboLayer.Items.Count - 1)
            SelectedLayerIndex = cboLayer.Items.Count - 1;
          // This can raise SelectedIndexChanged, whose handler loads the chosen layer's values
          // into the controls while the flag is still raised.
          this.cboLayer.SelectedIndex = SelectedLayerIndex;
          res = UpdateDialogDataResult.Updated;
        }

        // Runs after both directions, still inside the guard, so the button states and the preview
        // match the list just read or written.
        Internal_UpdateEnableStates();
        Internal_UpdatePreview();
      }
      finally {
        updatingDialogData = false;
      }

      return res;
    }

    #endregion

    #region Inverse Methods via events from DialogPage

    private void Internal_UpdateEnableStates() {
      // Delete is offered only while two or more layers exist; Up needs a layer above the
      // selection and Down a layer below it.
      this.btnDelete.Enabled = LayoutProperties.Layers.Count > 1;
      this.btnUp.Enabled = LayoutProperties.Layers.Count > 1 && cboLayer.SelectedIndex > 0;
      this.btnDown.Enabled = LayoutProperties.Layers.Count > 1 && cboLayer.SelectedIndex < LayoutProperties.Layers.Count - 1;
    }

    private void Internal_UpdatePreview() {
      this.layoutPreview.LayoutProperties = LayoutProperties;
    }

    #endregion

    #region Internal Events from DialogPage

    private void btnNewTop_Click(object sender, System.EventArgs e) {
      int previousLayerIndex = this.cboLayer.SelectedIndex;

      if (LayoutProperties == null || previousLayerIndex < 0 || previousLayerIndex > LayoutProperties.Layers.Count)
        return;
      // Set before the insert so that a later read keeps the same row selected; with row 2
      // selected, the new layer goes in at 2 and row 2 stays selected.
      SelectedLayerIndex = previousLayerIndex;
      LayoutProperties.InsertLayerFromIndex(previousLayerIndex, previousLayerIndex);
    }

    private void btnNewBottom_Click(object sender, System.EventArgs e) {
      int previousLayerIndex = this.cboLayer.SelectedIndex;
      if (LayoutProperties == null || previousLayerIndex < 0 || previousLayerIndex > LayoutProperties.Layers.Count)
        return;
      // Inserting below targets the next row: with row 2 selected, the insertion is at 3 and row 3
      // is remembered.
      SelectedLayerIndex = previousLayerIndex + 1;
      LayoutProperties.InsertLayerFromIndex(previousLayerIndex, previousLayerIndex + 1);
    }

    private void btnUp_Click(object sender, System.EventArgs e) {
      int previousLayerIndex = this.cboLayer.SelectedIndex;
      if (LayoutProperties == null || previousLayerIndex < 0 || previousLayerIndex > LayoutProperties.Layers.Count)
        return;
      // The selection follows the moved layer one row up; the Up button is disabled at row 0.
      SelectedLayerIndex = previousLayerIndex - 1;
      LayoutProperties.SwapLayer(previousLayerIndex, previousLayerIndex - 1);
    }

    private void btnDown_Click(object sender, System.EventArgs e) {
      int previousLayerIndex = this.cboLayer.SelectedIndex;
      if (LayoutProperties == null || previousLayerIndex < 0 || previousLayerIndex > LayoutProperties.Layers.Count)
        return;
      // The selection follows the moved layer one row down; the Down button is disabled on the
      // last row.
      SelectedLayerIndex = previousLayerIndex + 1;
      LayoutProperties.SwapLayer(previousLayerIndex, previousLayerIndex + 1);
    }

    private void btnDelete_Click(object sender, System.EventArgs e) {
      int previousLayerIndex = this.cboLayer.SelectedIndex;
      if (LayoutProperties == null || previousLayerIndex < 0 || previousLayerIndex > LayoutProperties.Layers.Count)
        return;
      // After deletion the row above is remembered; deleting row 0 leaves -1, which the next read
      // clamps to 0.
      SelectedLayerIndex = previousLayerIndex - 1;
      LayoutProperties.RemoveLayer(previousLayerIndex);
    }

    private void cboLayer_SelectedIndexChanged(object sender, EventArgs e) {
      int layerIndex = this.cboLayer.SelectedIndex;
      if (LayoutProperties == null || layerIndex < 0 || layerIndex > LayoutProperties.Layers.Count)
        return;
      BaseLayer layer = LayoutProperties.Layers[layerIndex];
      if (layer == null)
        return;
      SelectedLayerIndex = layerIndex;
      // The previous flag value is saved and restored rather than cleared, because this handler
      // also runs from the selection set inside UpdateDialogData, where the flag must stay raised.
      bool wasUpdatingDialog = this.updatingDialogData;
      this.updatingDialogData = true;

      this.numWidth.Value = layer.Width;
      this.aecMaterialSelector.InitializeSelection(LayoutProperties.Materials, layerIndex);
      this.prvLineProperties.LineProperties = layer.Separator;
      this.chkLoadBearing.Checked = layer.LoadBearing;

      this.updatingDialogData = wasUpdatingDialog;
      // Button states depend on the new selection, so they are refreshed even when the flag was
      // already raised.
      Internal_UpdateEnableStates();
    }

    private void cboLayer_TextChanged(object sender, EventArgs e) {
      // Only free typing counts as a rename: changes made under the flag are ignored, and so is
      // any change while an item is still selected.
      if (updatingDialogData || this.cboLayer.SelectedIndex >= 0)
        return;
      // Uses the remembered row, because the combo box has no selected item while the text is
      // being edited.
      int layerIndex = SelectedLayerIndex;
      if (LayoutProperties == null || layerIndex < 0 || layerIndex > LayoutProperties.Layers.Count)
        return;
      BaseLayer layer = LayoutProperties.Layers[layerIndex];
      if (layer == null)
        return;
      layer.Name = this.cboLayer.Text;
      // Replacing the list entry keeps the drop-down in step with the renamed layer.
      this.cboLayer.Items[layerIndex] = layer.Name;
      LayoutProperties.Changed = true;
    }

    void lineProperties_LinePropertiesChanged(object sender, CyGUI.Drawing.PropertiesPreviewEventArgs e) {
      if (LayoutProperties == null)
        return;
      Internal_UpdatePreview();
      LayoutProperties.Changed = true;
    }

    private void aecMaterialSelector_MaterialIndexChange(object sender, EventArgs e) {
      if (LayoutProperties == null)
        return;
      Internal_UpdatePreview();
      LayoutProperties.Changed = true;
    }

    private void layoutPreview_SelectedLayerChanged(object sender, EventArgs e) {
      // The preview passes the clicked layer as sender; its position in Layers selects the same
      // row in the combo box, which then loads it through cboLayer_SelectedIndexChanged.
      BaseLayer selectedLayer = sender as BaseLayer;
      if (LayoutProperties != null && selectedLayer != null) {
        int index = LayoutProperties.Layers.IndexOf(selectedLayer);
        if (index >= 0 && index < this.cboLayer.Items.Count)
          this.cboLayer.SelectedIndex = index;
      }
    }

    #endregion

    #region DialogPage Generated Code

    private System.Windows.Forms.GroupBox grpCurrentLayer;
    private System.Windows.Forms.GroupBox grpLayout;
    private System.Windows.Forms.Button btnNewTop;
    private System.Windows.Forms.Button btnNewBottom;
    private System.Windows.Forms.ComboBox cboLayer;
    private System.Windows.Forms.CheckBox chkLoadBearing;
    private CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
    private AECMaterialSelector aecMaterialSelector;
    private NumericEditor numWidth;
    private System.Windows.Forms.Label lblLineProperties;
    private System.Windows.Forms.Label lblMaterialSelector;
    private System.Windows.Forms.Label lblWidth;
    private System.Windows.Forms.Label lblLayer;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.Button btnDown;
    private System.Windows.Forms.Button btnUp;
    private System.Windows.Forms.ImageList LayoutImages;
    private LayoutPreview layoutPreview;
    /// <summary>
    /// The layout being edited is reassigned from Data on each UpdateDialogData call; the handlers
    /// return early while it is null.
    /// </summary>
    private BaseLayoutProperties LayoutProperties;
    /// <summary>
    /// The row to select on the next read. The buttons set it before changing Layers, and selection
    /// changes also update it. It can briefly be -1 or past the end, and UpdateDialogData clamps
    /// it.
    /// </summary>
    private int SelectedLayerIndex = 0;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutPropertiesPage));
      this.grpCurrentLayer = new System.Windows.Forms.GroupBox();
      this.cboLayer = new System.Windows.Forms.ComboBox();
      this.chkLoadBearing = new System.Windows.Forms.CheckBox();
      this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblLineProperties = new System.Windows.Forms.Label();
      this.lblMaterialSelector = new System.Windows.Forms.Label();
      this.lblWidth = new System.Windows.Forms.Label();
      this.lblLayer = new System.Windows.Forms.Label();
      this.grpLayout = new System.Windows.Forms.GroupBox();
      this.btnDelete = new System.Windows.Forms.Button();
      this.btnDown = new System.Windows.Forms.Button();
      this.btnUp = new System.Windows.Forms.Button();
      this.btnNewBottom = new System.Windows.Forms.Button();
      this.btnNewTop = new System.Windows.Forms.Button();
      this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      this.layoutPreview = new Brivelin.CyAEC.Controls.Layer.LayoutPreview();
      this.grpCurrentLayer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      this.grpLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutPreview)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpCurrentLayer
      // 
      this.grpCurrentLayer.Controls.Add(this.cboLayer);
      this.grpCurrentLayer.Controls.Add(this.chkLoadBearing);
      this.grpCurrentLayer.Controls.Add(this.prvLineProperties);
      this.grpCurrentLayer.Controls.Add(this.aecMaterialSelector);
      this.grpCurrentLayer.Controls.Add(this.numWidth);
      this.grpCurrentLayer.Controls.Add(this.lblLineProperties);
      this.grpCurrentLayer.Controls.Add(this.lblMaterialSelector);
      this.grpCurrentLayer.Controls.Add(this.lblWidth);
      this.grpCurrentLayer.Controls.Add(this.lblLayer);
      resources.ApplyResources(this.grpCurrentLayer, "grpCurrentLayer");
      this.grpCurrentLayer.Name = "grpCurrentLayer";
      this.grpCurrentLayer.TabStop = false;
      // 
      // cboLayer
      // 
      this.cboLayer.FormattingEnabled = true;
      resources.ApplyResources(this.cboLayer, "cboLayer");
      this.cboLayer.Name = "cboLayer";
      this.cboLayer.SelectedIndexChanged += new System.EventHandler(this.cboLayer_SelectedIndexChanged);
      this.cboLayer.TextChanged += new System.EventHandler(this.cboLayer_TextChanged);
      // 
      // chkLoadBearing
      // 
      resources.ApplyResources(this.chkLoadBearing, "chkLoadBearing");
      this.chkLoadBearing.Name = "chkLoadBearing";
      this.chkLoadBearing.UseVisualStyleBackColor = true;
      // 
      // prvLineProperties
      // 
      this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
      this.prvLineProperties.Name = "prvLineProperties";
      // 
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.MaxValue = 10D;
      this.numWidth.MinValue = 0.001D;
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblLineProperties
      // 
      resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
      this.lblLineProperties.Name = "lblLineProperties";
      // 
      // lblMaterialSelector
      // 
      resources.ApplyResources(this.lblMaterialSelector, "lblMaterialSelector");
      this.lblMaterialSelector.Name = "lblMaterialSelector";
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // lblLayer
      // 
      resources.ApplyResources(this.lblLayer, "lblLayer");
      this.lblLayer.Name = "lblLayer";
      // 
      // grpLayout
      // 
      this.grpLayout.Controls.Add(this.btnDelete);
      this.grpLayout.Controls.Add(this.btnDown);
      this.grpLayout.Controls.Add(this.btnUp);
      this.grpLayout.Controls.Add(this.btnNewBottom);
      this.grpLayout.Controls.Add(this.btnNewTop);
      resources.ApplyResources(this.grpLayout, "grpLayout");
      this.grpLayout.Name = "grpLayout";
      this.grpLayout.TabStop = false;
      // 
      // btnDelete
      // 
      resources.ApplyResources(this.btnDelete, "btnDelete");
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // btnDown
      // 
      resources.ApplyResources(this.btnDown, "btnDown");
      this.btnDown.Name = "btnDown";
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // btnUp
      // 
      resources.ApplyResources(this.btnUp, "btnUp");
      this.btnUp.Name = "btnUp";
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // btnNewBottom
      // 
      resources.ApplyResources(this.btnNewBottom, "btnNewBottom");
      this.btnNewBottom.Name = "btnNewBottom";
      this.btnNewBottom.Click += new System.EventHandler(this.btnNewBottom_Click);
      // 
      // btnNewTop
      // 
      resources.ApplyResources(this.btnNewTop, "btnNewTop");
      this.btnNewTop.Name = "btnNewTop";
      this.btnNewTop.Click += new System.EventHandler(this.btnNewTop_Click);
      // 
      // aecMaterialSelector
      // 
      resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
      this.aecMaterialSelector.Name = "aecMaterialSelector";
      // 
      // layoutPreview
      // 
      this.layoutPreview.BackColor = System.Drawing.Color.White;
      this.layoutPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.layoutPreview.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.layoutPreview, "layoutPreview");
      this.layoutPreview.Name = "layoutPreview";
      // 
      // LayoutPropertiesPage
      // 
      this.Controls.Add(this.grpLayout);
      this.Controls.Add(this.grpCurrentLayer);
      this.Controls.Add(this.layoutPreview);
      this.Name = "LayoutPropertiesPage";
      resources.ApplyResources(this, "$this");
      this.grpCurrentLayer.ResumeLayout(false);
      this.grpCurrentLayer.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      this.grpLayout.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutPreview)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
