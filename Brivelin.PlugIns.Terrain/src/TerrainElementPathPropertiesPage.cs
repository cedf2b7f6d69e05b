/*
 * Shows and edits a terrain path's properties on a dialog page with two groups. One group holds
 * the representation controls: line and fill previews, material and texture transform. The other
 * holds width, height, height below ground and name, plus area and volume. OnInitDialogPage fills
 * the representation controls from the path properties in Data, and takes area and volume from
 * that object's parent path. UpdateDialogData copies width, height, height below ground and name
 * between Data and the editors in either direction. The two preview handlers pass their change
 * events on to the base page.
 */
using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Terrain;


namespace Brivelin.Plugins.Terrain
{
    public partial class TerrainElementPathPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Holds the material, texture transform, fill and line preview controls, apart from the
        /// value editors in grpProperties.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
        private FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;

        private System.Windows.Forms.Label lblMaterial;
        private TextureTransformSelector textureTransformSelector;
        private AECMaterialSelector aecMaterialSelector;
        private Infragistics.Win.Misc.UltraGroupBox grpProperties;
        private System.Windows.Forms.Label lblWidth;
        /// <summary>
        /// Width is the only editor here with a lower bound: InitializeComponent gives it MinValue
        /// 0.1 and MaxValue 500000, while the other numeric editors get MaxValue 500000000000 and
        /// no minimum.
        /// </summary>
        private NumericEditor numWidth;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the parent path's volume above and below ground added together; UpdateDialogData
        /// never reads it back.
        /// </summary>
        private NumericEditor numVolume;
        private System.Windows.Forms.Label lblVolume;
        /// <summary>
        /// Area of the parent path, filled once in OnInitDialogPage; edits to it are not copied to
        /// the data.
        /// </summary>
        private NumericEditor numArea;
        private System.Windows.Forms.Label lblArea;
        private NumericEditor numHeightBelowGround;
        private System.Windows.Forms.Label label2;
        private NumericEditor numHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;


        //--------------------------------------------------------------------------
        /// <summary>
        /// Dialog Page for the properties of SAEC Terrain Element Paths
        /// </summary>
        //--------------------------------------------------------------------------
        public TerrainElementPathPropertiesPage()
        {
            InitializeComponent();
            InitializeValues();
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// Dispose()
        /// </summary>
        /// <param name="disposing">disposing</param>
        //--------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose when it is non-null;
            // base.Dispose runs on both paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// OnInitDialogPage()
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        //--------------------------------------------------------------------------
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // Any Data that is not TerrainElementPathProperties leaves every control as it is and
            // goes straight to the base handler.
            TerrainElementPathProperties prop = Data as TerrainElementPathProperties;
            if (prop != null)
            {
                prvLineProperties.LineProperties = prop.LineProps;
                prvFillProperties.FillProperties = prop.FillProps;

                // The guard keeps the selector from being asked for index 0 when the material list
                // is empty.
                if (prop.Materials.Count > 0)
                {
                    aecMaterialSelector.InitializeSelection(prop.Materials, 0);
                }

                textureTransformSelector.TextureTransform = prop.TextureTransform;

                // Area and volume are taken from the owning element, not from the properties; a
                // parent that is not a TerrainElementPath leaves both editors unchanged.
                TerrainElementPath path = prop.Parent as TerrainElementPath;
                if (path != null)
                {
                    // For example, 40 above ground and 15 below ground show as 55.
                    numVolume.Value = path.VolumeAboveGround + path.VolumeBelowGround;
                    numArea.Value = path.Area;
                }
            }

            // The base handler runs after this page has filled its own controls.
            base.OnInitDialogPage(sender, e);
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// UpdateDialogData()
        /// </summary>
        /// <param name="updateDialogData">updateDialogData</param>
        /// <returns>UpdateDialogDataResult</returns>
        //--------------------------------------------------------------------------
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {               
            // Re-entry guard: a call made while a transfer is already running returns NoChanges
            // and changes neither data nor controls.
            if (updatingDialogData) return UpdateDialogDataResult.NoChanges;

            updatingDialogData = true;

            TerrainElementPathProperties path = Data as TerrainElementPathProperties;
            if (path == null)
            {
                // The flag is reset before this return too, or every later transfer would stop at
                // the guard.
                updatingDialogData = false;
                return UpdateDialogDataResult.Error;
            }

            UpdateDialogDataResult result;

            // false copies the data into the editors and true copies the editors into the data;
            // width, height, height below ground and name are the only values moved.
            if (!updateDialogData)
            {
                numWidth.Value = path.Width;
                numHeight.Value = path.Height;
                numHeightBelowGround.Value = path.HeightBelowGround;
                txtName.Text = path.ObjectName;
                
                result = UpdateDialogDataResult.TransferredToDialog;
            }
            else
            {
                path.Width = numWidth.Value;
                path.Height = numHeight.Value;
                path.HeightBelowGround = numHeightBelowGround.Value;
                path.ObjectName = txtName.Text;
                
                result = UpdateDialogDataResult.TransferredToData;
            }

            // Both branches reach this reset, so the next call can transfer again.
            updatingDialogData = false;

            return result;
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// OnNonVisualParamChanged_FillProperties()
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        //--------------------------------------------------------------------------
        private void OnNonVisualParamChanged_FillProperties(object sender, PropertiesPreviewEventArgs e)
        {
            // Passes fill preview changes unchanged to the base page's OnNonVisualParamChanged.
            OnNonVisualParamChanged(sender, e);
        }


        //--------------------------------------------------------------------------
        /// <summary>
        /// OnNonVisualParamChanged_LineProperties()
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        //--------------------------------------------------------------------------
        private void OnNonVisualParamChanged_LineProperties(object sender, PropertiesPreviewEventArgs e)
        {
            // Same forwarding, for the line preview.
            OnNonVisualParamChanged(sender, e);
        }


        #region Windows Form Designer generated code

        //--------------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        //--------------------------------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementPathPropertiesPage));
            this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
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
            this.lblWidth = new System.Windows.Forms.Label();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).BeginInit();
            this.grpProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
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
            // aecMaterialSelector
            // 
            this.aecMaterialSelector.DynamicList = false;
            resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
            this.aecMaterialSelector.Name = "aecMaterialSelector";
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
            this.grpProperties.Controls.Add(this.lblWidth);
            this.grpProperties.Controls.Add(this.numWidth);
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
            this.numVolume.MaxValue = 500000000000D;
            this.numVolume.Name = "numVolume";
            this.numVolume.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume;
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
            this.numArea.MaxValue = 500000000000D;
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
            this.numHeightBelowGround.MaxValue = 500000000000D;
            this.numHeightBelowGround.Name = "numHeightBelowGround";
            this.numHeightBelowGround.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.numHeight.MaxValue = 500000000000D;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = 500000D;
            this.numWidth.MinValue = 0.1D;
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // TerrainElementPathPropertiesPage
            // 
            this.Controls.Add(this.grpProperties);
            this.Controls.Add(this.grpRepresentation);
            this.Name = "TerrainElementPathPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).EndInit();
            this.grpProperties.ResumeLayout(false);
            this.grpProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
