/*
 * Shows and edits a terrain water element's properties on a dialog page, working on the
 * TerrainElementWaterProperties object held in Data. OnInitDialogPage binds the line and fill
 * previews, texture transform and material selector to that object, and fills the volume and area
 * fields from its parent water element. UpdateDialogData moves height, below-ground height and
 * name between the controls and the properties, in the direction given by its flag. The
 * updatingDialogData flag blocks re-entry while a transfer runs, so nested calls return None at
 * once. Volume and area are only filled at init and never written back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyArray3D;
using Brivelin.CyAEC.Analysis;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Interfaces;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Representations.AreaRepresentation.Builders;
using Brivelin.CyComp;
using Brivelin.CyComp.Tables;
using Brivelin.CyCore;
using Brivelin.CyCore.Attributes;
using Brivelin.CyCore.CDE;
using Brivelin.CyCore.CDF;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Database;
using Brivelin.CyCore.Events;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics3D.ColorBased;
using Brivelin.CyCore.Graphics3D.Environments;
using Brivelin.CyCore.Graphics3D.Lights;
using Brivelin.CyCore.Plots;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Utils;
using Brivelin.CyCore.Voronoi;
using Brivelin.CyCore.WMF;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Snapping;
using Brivelin.CyGUI.Viewer;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo;
using Brivelin.CyMath.Geo3D;
using Infragistics.Win.Misc;

namespace Brivelin.Plugins.Terrain
{
  /// <summary>
  /// Class for terrain water properties page.
  /// </summary>
  public partial class TerrainElementWaterPropertiesPage : CyUserDialogPage
  {
    #region Constructors and disposing

    /// <summary>
    /// Constructor.
    /// </summary>
    public TerrainElementWaterPropertiesPage( )
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Load images.
      LoadImages();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only on the Dispose() path, not when called from a
      // finalizer.
      if ( disposing )
      {
        // components stays null unless something assigned it, and this check keeps Dispose from
        // being called on null.
        if ( components != null )
        {
          components.Dispose();
        }
      }
      
      // Runs on both paths so the base page still releases its own resources.
      base.Dispose( disposing );
    }

    #endregion

    #region Events of the form and controls

    /// <summary>
    /// Event function for initializing of dialog page.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event data.</param>
    protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
    {
      // Get terrain water properties.
      TerrainElementWaterProperties terrainWaterProps = Data as TerrainElementWaterProperties;

      // Is found.
      if ( terrainWaterProps != null )
      {
        // Initialize controls.
        prvLineProperties.LineProperties = terrainWaterProps.LineProps;
        // Edits made in either preview raise the changed handlers below, which forward them as
        // non-visual parameter changes.
        prvFillProperties.FillProperties = terrainWaterProps.FillProps;

        // Any materials?
        if ( terrainWaterProps.Materials.Count > 0 )
        {
          // Initialize material selector.
          aecMaterialSelector.InitializeSelection( terrainWaterProps.Materials, 0 );
        }

        // Initialize texture selector.
        textureTransformSelector.TextureTransform = terrainWaterProps.TextureTransform;

        // Get terrain water.
        TerrainElementWater terrainWater = terrainWaterProps.Parent as TerrainElementWater;

        // Is found.
        if ( terrainWater != null )
        {
          // Shows the total of both volumes, e.g. 120 above and 30 below ground gives 150; the
          // editor's MaxValue is 5E+07 and its value type is Volume3.
          numVolume.Value = terrainWater.VolumeAboveGround + terrainWater.VolumeBelowGround;
          // Area comes from the parent element, not from Data; if Parent is not a
          // TerrainElementWater, both fields keep their designer values.
          numArea.Value = terrainWater.Area;
        }
      }

      // Initialize page.
      base.OnInitDialogPage( sender, e );
    }

    /// <summary>
    /// Function to update the dialog data and the dialog controls.
    /// </summary>
    /// <param name="updateDialogData">Dialog data.</param>
    /// <returns>Result.</returns>
    protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
    {
      // No redirections.
      if ( updatingDialogData )
      {
        // Return with no changes.
        return UpdateDialogDataResult.None;
      }

      // Initialize result variable.
      UpdateDialogDataResult result;

      // Enable redirections.
      updatingDialogData = true;

      // Get terrain water properties.
      TerrainElementWaterProperties terrainWaterProps = Data as TerrainElementWaterProperties;

      // Is not found.
      if ( terrainWaterProps == null )
      {
        // Disable redirections.
        updatingDialogData = false;

        // Return with no changes.
        return UpdateDialogDataResult.NoChanges;
      }

      // Update from dialog data?
      if ( !updateDialogData )
      {
        // Initialize controls.
        numHeight.Value = terrainWaterProps.Height;
        // Pull direction: the controls are loaded from the properties and the result reports
        // UpdatedDialog.
        numHeightBelowGround.Value = terrainWaterProps.HeightBelowGround;
        // The name goes into a plain TextBox, so any string, including an empty one, is passed
        // straight through.
        txtName.Text = terrainWaterProps.ObjectName;

        // Build result.
        result = UpdateDialogDataResult.UpdatedDialog;
      }

      // Update to dialog data.
      else
      {
        // Reinitialize terrain water properties.
        terrainWaterProps.Height = numHeight.Value;
        // Push direction: control values are written back and DialogChanged is returned even when
        // nothing differs.
        terrainWaterProps.HeightBelowGround = numHeightBelowGround.Value;
        // The name is written back unvalidated.
        terrainWaterProps.ObjectName = txtName.Text;

        // Build result.
        result = UpdateDialogDataResult.DialogChanged;
      }

      // Disable redirections.
      updatingDialogData = false;

      // Return result.
      return result;
    }

    /// <summary>
    /// Event function for a change of a non-visual parameter.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event data.</param>
    private void OnLinePropertiesChanged( object sender, PropertiesPreviewEventArgs e )
    {
      // Pass change of a non-visual parameter.
      OnNonVisualParamChanged( sender, e );
    }

    /// <summary>
    /// Event function for a change of a non-visual parameter.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event data.</param>
    private void OnFillPropertiesChanged( object sender, PropertiesPreviewEventArgs e )
    {
      // Pass change of a non-visual parameter.
      OnNonVisualParamChanged( sender, e );
    }

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementWaterPropertiesPage));
      this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
      this.lblMaterial = new System.Windows.Forms.Label();
      this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
      this.prvFillProperties = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
      this.lblFill = new System.Windows.Forms.Label();
      this.lblLineProperties = new System.Windows.Forms.Label();
      this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
      this.grpProperties = new Infragistics.Win.Misc.UltraGroupBox();
      this.txtName = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.lblVolume = new System.Windows.Forms.Label();
      this.numVolume = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblArea = new System.Windows.Forms.Label();
      this.numArea = new Brivelin.CyGUI.Controls.NumericEditor();
      this.label2 = new System.Windows.Forms.Label();
      this.numHeightBelowGround = new Brivelin.CyGUI.Controls.NumericEditor();
      this.label1 = new System.Windows.Forms.Label();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
      this.grpRepresentation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).BeginInit();
      this.grpProperties.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpRepresentation
      // 
      this.grpRepresentation.Controls.Add(this.lblMaterial);
      this.grpRepresentation.Controls.Add(this.textureTransformSelector);
      this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
      this.grpRepresentation.Controls.Add(this.prvFillProperties);
      this.grpRepresentation.Controls.Add(this.lblFill);
      this.grpRepresentation.Controls.Add(this.lblLineProperties);
      this.grpRepresentation.Controls.Add(this.prvLineProperties);
      resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
      this.grpRepresentation.Name = "grpRepresentation";
      // 
      // lblMaterial
      // 
      resources.ApplyResources(this.lblMaterial, "lblMaterial");
      this.lblMaterial.Name = "lblMaterial";
      // 
      // textureTransformSelector
      // 
      resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
      this.textureTransformSelector.Name = "textureTransformSelector";
      this.textureTransformSelector.TextureTransform = null;
      // 
      // prvFillProperties
      // 
      this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      this.prvFillProperties.FillProperties = null;
      resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
      this.prvFillProperties.Name = "prvFillProperties";
      // 
      // lblFill
      // 
      resources.ApplyResources(this.lblFill, "lblFill");
      this.lblFill.Name = "lblFill";
      // 
      // lblLineProperties
      // 
      resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
      this.lblLineProperties.Name = "lblLineProperties";
      // 
      // prvLineProperties
      // 
      this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
      this.prvLineProperties.Name = "prvLineProperties";
      // 
      // grpProperties
      // 
      this.grpProperties.Controls.Add(this.txtName);
      this.grpProperties.Controls.Add(this.lblName);
      this.grpProperties.Controls.Add(this.lblVolume);
      this.grpProperties.Controls.Add(this.numVolume);
      this.grpProperties.Controls.Add(this.lblArea);
      this.grpProperties.Controls.Add(this.numArea);
      this.grpProperties.Controls.Add(this.label2);
      this.grpProperties.Controls.Add(this.numHeightBelowGround);
      this.grpProperties.Controls.Add(this.label1);
      this.grpProperties.Controls.Add(this.numHeight);
      resources.ApplyResources(this.grpProperties, "grpProperties");
      this.grpProperties.Name = "grpProperties";
      // 
      // txtName
      // 
      resources.ApplyResources(this.txtName, "txtName");
      this.txtName.Name = "txtName";
      // 
      // lblName
      // 
      resources.ApplyResources(this.lblName, "lblName");
      this.lblName.Name = "lblName";
      // 
      // lblVolume
      // 
      resources.ApplyResources(this.lblVolume, "lblVolume");
      this.lblVolume.Name = "lblVolume";
      // 
      // numVolume
      // 
      this.numVolume.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numVolume, "numVolume");
      this.numVolume.MaxValue = 5E+07;
      this.numVolume.Name = "numVolume";
      this.numVolume.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume3;
      // 
      // lblArea
      // 
      resources.ApplyResources(this.lblArea, "lblArea");
      this.lblArea.Name = "lblArea";
      // 
      // numArea
      // 
      this.numArea.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numArea, "numArea");
      this.numArea.MaxValue = 5E+07;
      this.numArea.Name = "numArea";
      this.numArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Area;
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // numHeightBelowGround
      // 
      this.numHeightBelowGround.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeightBelowGround, "numHeightBelowGround");
      this.numHeightBelowGround.MaxValue = 5E+07;
      this.numHeightBelowGround.Name = "numHeightBelowGround";
      this.numHeightBelowGround.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Default;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.MaxValue = 5E+07;
      this.numHeight.Name = "numHeight";
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Default;
      // 
      // aecMaterialSelector
      // 
      this.aecMaterialSelector.DynamicList = false;
      resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
      this.aecMaterialSelector.Name = "aecMaterialSelector";
      // 
      // TerrainElementWaterPropertiesPage
      // 
      this.Controls.Add(this.grpProperties);
      this.Controls.Add(this.grpRepresentation);
      this.Name = "TerrainElementWaterPropertiesPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
      this.grpRepresentation.ResumeLayout(false);
      this.grpRepresentation.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).EndInit();
      this.grpProperties.ResumeLayout(false);
      this.grpProperties.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numVolume)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    #region Variables

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;
    /// <summary>
    /// Groups the line, fill, material and texture controls.
    /// </summary>
    private UltraGroupBox grpRepresentation;
    private FillPropertiesPreview prvFillProperties;
    private Label lblFill;
    private Label lblLineProperties;
    private LinePropertiesPreview prvLineProperties;
    private Label lblMaterial;
    private TextureTransformSelector textureTransformSelector;
    private AECMaterialSelector aecMaterialSelector;
    /// <summary>
    /// Groups the name, volume, area and both height editors.
    /// </summary>
    private UltraGroupBox grpProperties;
    private TextBox txtName;
    private Label lblName;
    private Label lblVolume;
    /// <summary>
    /// Filled only in OnInitDialogPage and not read back by UpdateDialogData.
    /// </summary>
    private NumericEditor numVolume;
    private Label lblArea;
    private NumericEditor numArea;
    private Label label2;
    /// <summary>
    /// Bound to HeightBelowGround in both directions of UpdateDialogData.
    /// </summary>
    private NumericEditor numHeightBelowGround;
    private Label label1;
    /// <summary>
    /// Bound to Height in both directions of UpdateDialogData.
    /// </summary>
    private NumericEditor numHeight;

    #endregion
  }
}
