/*
 * Shows and edits a terrain bed's properties on a dialog page with two groups. One group holds the
 * representation controls: line and fill previews, material and texture transform. The other holds
 * height, height below ground and name, plus area and volume. OnInitDialogPage fills the
 * representation controls from the properties object in Data, and takes area and volume from that
 * object's parent bed. UpdateDialogData copies height, height below ground and name between Data
 * and the editors, in the direction its argument picks. The two preview handlers pass their change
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
    public partial class TerrainElementBedPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Holds the material, texture transform, fill and line preview controls; grpProperties
        /// holds the value editors and the computed area and volume.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
        private FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;

        private System.Windows.Forms.Label lblMaterial;
        private TextureTransformSelector textureTransformSelector;
        private AECMaterialSelector aecMaterialSelector;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Distance editor whose MaxValue is set to 500000000 in InitializeComponent; the other
        /// three numeric editors on this page get the same cap.
        /// </summary>
        private NumericEditor numHeight;
        private System.Windows.Forms.Label label1;
        private NumericEditor numHeightBelowGround;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Filled from the parent bed in OnInitDialogPage and never read by UpdateDialogData, so a
        /// value typed here does not reach the data.
        /// </summary>
        private NumericEditor numArea;
        private System.Windows.Forms.Label lblArea;
        /// <summary>
        /// Shows the parent bed's volume above and below ground added together; like numArea it is
        /// only written, never read back.
        /// </summary>
        private NumericEditor numVolume;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private Infragistics.Win.Misc.UltraGroupBox grpProperties;


        //--------------------------------------------------------------------------
        /// <summary>
        /// Dialog Page for the properties of SAEC Terrain Element Beds
        /// </summary>
        //--------------------------------------------------------------------------
        public TerrainElementBedPropertiesPage()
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
            // Owned components are released only on an explicit dispose with a non-null container;
            // base.Dispose runs in either case.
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
            // Data is read with a type check, so any other properties type skips all control setup
            // and goes straight to the base handler.
            TerrainElementBedProperties prop = Data as TerrainElementBedProperties;
            if (prop != null)
            {
                prvLineProperties.LineProperties = prop.LineProps;
                prvFillProperties.FillProperties = prop.FillProps;

                // The guard keeps the selector from being asked for index 0 of an empty material
                // list.
                if (prop.Materials.Count > 0)
                {
                    aecMaterialSelector.InitializeSelection(prop.Materials, 0);
                }

                textureTransformSelector.TextureTransform = prop.TextureTransform;

                // Area and volume come from the owning element, not from the properties object;
                // without a TerrainElementBed parent both editors are left untouched.
                TerrainElementBed bed = prop.Parent as TerrainElementBed;
                if (bed != null)
                {
                    // For example, 12.5 above ground and 3.5 below ground show as 16.
                    numVolume.Value = bed.VolumeAboveGround + bed.VolumeBelowGround;
                    numArea.Value = bed.Area;
                }
            }

            // The base handler runs only after this page's controls have been filled.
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
            // updatingDialogData guards against re-entry: a nested call made while a transfer is
            // running returns NoChanges without touching data or controls.
            if (updatingDialogData) return UpdateDialogDataResult.NoChanges;

            updatingDialogData = true;

            TerrainElementBedProperties bed = Data as TerrainElementBedProperties;
            if (bed == null)
            {
                // The flag is cleared before this early return, so later transfers are not
                // blocked.
                updatingDialogData = false;
                return UpdateDialogDataResult.Error;
            }

            UpdateDialogDataResult result;

            // false copies the data into the editors and true copies the editors into the data;
            // the same three values take part in both directions.
            if (!updateDialogData)
            {
                numHeight.Value = bed.Height;
                numHeightBelowGround.Value = bed.HeightBelowGround;
                txtName.Text = bed.ObjectName;
                
                result = UpdateDialogDataResult.TransferredToDialog;
            }
            else
            {
                bed.Height = numHeight.Value;
                bed.HeightBelowGround = numHeightBelowGround.Value;
                bed.ObjectName = txtName.Text;
                
                result = UpdateDialogDataResult.TransferredToData;
            }

            // Both branches reach this reset, which lets the next transfer run.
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
            // Forwards fill preview changes to the base page's OnNonVisualParamChanged with the
            // same sender and arguments.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementBedPropertiesPage));
            this.grpRepresentation = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.prvFillProperties = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
            this.lblFill = new System.Windows.Forms.Label();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.numHeightBelowGround = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.numArea = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblArea = new System.Windows.Forms.Label();
            this.numVolume = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblVolume = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.grpProperties = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).BeginInit();
            this.grpProperties.SuspendLayout();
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
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MaxValue = 500000000D;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numHeightBelowGround
            // 
            this.numHeightBelowGround.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeightBelowGround, "numHeightBelowGround");
            this.numHeightBelowGround.MaxValue = 500000000D;
            this.numHeightBelowGround.Name = "numHeightBelowGround";
            this.numHeightBelowGround.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numArea
            // 
            this.numArea.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numArea, "numArea");
            this.numArea.MaxValue = 500000000D;
            this.numArea.Name = "numArea";
            this.numArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Area;
            // 
            // lblArea
            // 
            resources.ApplyResources(this.lblArea, "lblArea");
            this.lblArea.Name = "lblArea";
            // 
            // numVolume
            // 
            this.numVolume.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numVolume, "numVolume");
            this.numVolume.MaxValue = 500000000D;
            this.numVolume.Name = "numVolume";
            this.numVolume.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Volume;
            // 
            // lblVolume
            // 
            resources.ApplyResources(this.lblVolume, "lblVolume");
            this.lblVolume.Name = "lblVolume";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.txtName.Name = "txtName";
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
            // TerrainElementBedPropertiesPage
            // 
            this.Controls.Add(this.grpProperties);
            this.Controls.Add(this.grpRepresentation);
            this.Name = "TerrainElementBedPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).EndInit();
            this.grpProperties.ResumeLayout(false);
            this.grpProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
