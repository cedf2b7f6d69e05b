namespace Brivelin.PlugIns.ConstructionalParts.Floor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyAEC.Elements.Floor;
    using Brivelin.CyAEC.Elements.Layer;

    /// <summary>
    /// A property page for user access to floor properties.
    /// </summary>
    /// <remarks>Derived from CyUserDialogPage.</remarks>
    public class FloorPropertiesPage : CyGUI.Base.CyUserDialogPage
    {
        #region Constructors (2) 

        /// <summary>
        /// Initializes a new instance of the <see cref="FloorPropertiesPage"/> class.
        /// </summary>
        public FloorPropertiesPage()
            : this(false)
        {
        }

        public FloorPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                ResourceManager resources = new ResourceManager(typeof(FloorPropertiesPage));
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializePage();
            }
        }

        #endregion Constructors 

        #region Overrides (4) 


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

            BaseFloorProperties floorProperties = base.Data as BaseFloorProperties;
            if (cboLevel != null &&
                floorProperties != null)
            {
                cboLevel.ThicknessChanged -= floorProperties.OnThicknessChanged;
            }
        }

        public override void PostInitialize()
        {
            base.PostInitialize();

            this.InitializePage();
        }


        protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs e)
        {
            BaseFloorProperties floorProperties = base.Data as BaseFloorProperties;
            if (floorProperties != null &&
                floorProperties.Materials.Count > 0)
            {
                this.updatingDialogData = true; // possible duplicate UpdateDialog call
                this.cboMaterial.InitializeSelection(floorProperties.Materials, 0);
                this.updatingDialogData = false;
            }

            if (floorProperties != null)
            {
                this.linePropertiesPreview.LineProperties = floorProperties.LineProps;
                this.textureTransformSelector.TextureTransform = floorProperties.TextureTransform;
            }

            this.cboLevel = this.GetLayerLayoutDataObject();
            if (cboLevel != null &&
                floorProperties != null)
            {
                cboLevel.ThicknessChanged += floorProperties.OnThicknessChanged;
            }

            base.OnInitDialogPage(sender, e);
        }


        protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (this.updatingDialogData)
            {
                return CyGUI.Base.UpdateDialogDataResult.Canceled;
            }

            BaseFloorProperties floorProperties = base.Data as BaseFloorProperties;
            if (floorProperties == null)
            {
                return CyGUI.Base.UpdateDialogDataResult.Invalid;
            }

            this.updatingDialogData = true;

            CyGUI.Base.UpdateDialogDataResult updateDialogDataResult;
            if (updateDialogData)
            {
                floorProperties.Level = edtLevel.Value;
                floorProperties.Thickness = edtHeight.Value;
                floorProperties.UseMaterialFillProps = chkUseMaterialFillProps.Checked;

                if (this.cboLevel != null)
                {
                    this.cboLevel.AdjustLayout(floorProperties.Thickness);
                }

                updateDialogDataResult = CyGUI.Base.UpdateDialogDataResult.Updated;
            }
            else
            {
                edtLevel.Value = floorProperties.Level;
                if (this.cboLevel != null)
                {
                    edtHeight.Value = this.cboLevel.Thickness;
                }
                else
                {
                    edtHeight.Value = floorProperties.Thickness;
                }
                chkUseMaterialFillProps.Checked = floorProperties.UseMaterialFillProps;

                updateDialogDataResult = CyGUI.Base.UpdateDialogDataResult.UpToDate;
            }

            this.updatingDialogData = false;

            return updateDialogDataResult;
        }

        #endregion Overrides 

        #region Event Handlers (2) 


        private void linePropertiesPreview_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            this.OnNonVisualParamChanged(sender, e);
        }

        private void edtHeight_ValueChanged(object sender, EventArgs e)
        {
            if (this.cboLevel != null)
            {
                this.cboLevel.AdjustLayout(edtHeight.Value);
            }

            base.OnDialogPageChanged(sender, e);
        }
        #endregion Event Handlers 

        #region Helper Methods (3) 

        private void InitializePage()
        {
            this.InitializeComponentEx();

            this.edtHeight.ValueChanged += new EventHandler(this.edtHeight_ValueChanged);
            this.edtLevel.ValueChanged += new EventHandler(base.OnNonVisualParamChanged);
            this.cboMaterial.MaterialChanged += new EventHandler(base.OnMaterialChanged);
            this.textureTransformSelector.TextureTransformed += new EventHandler(base.OnTextureTransformed);
            this.chkUseMaterialFillProps.CheckedChanged += new EventHandler(base.OnNonVisualParamChanged);
        }


        private BaseLayoutProperties GetLayerLayoutDataObject()
        {
            if (this.Data.DialogDataObjects != null)
            {
                foreach (object dataObject in this.Data.DialogDataObjects)
                {
                    if (dataObject is BaseLayoutProperties)
                    {
                        return dataObject as BaseLayoutProperties;
                    }
                }
            }

            return null;
        }


        private void InitializeComponentEx()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FloorPropertiesPage));
            this.grpMaterial = new System.Windows.Forms.GroupBox();
            this.chkUseMaterialFillProps = new System.Windows.Forms.CheckBox();
            this.linePropertiesPreview = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.cboMaterial = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtLevel = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.grpMaterial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMaterial)).BeginInit();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMaterial
            // 
            this.grpMaterial.Controls.Add(this.chkUseMaterialFillProps);
            this.grpMaterial.Controls.Add(this.linePropertiesPreview);
            this.grpMaterial.Controls.Add(this.textureTransformSelector);
            this.grpMaterial.Controls.Add(this.cboMaterial);
            this.grpMaterial.Controls.Add(this.lblLineProperties);
            resources.ApplyResources(this.grpMaterial, "grpMaterial");
            this.grpMaterial.Name = "grpMaterial";
            this.grpMaterial.TabStop = false;
            // 
            // chkUseMaterialFillProps
            // 
            resources.ApplyResources(this.chkUseMaterialFillProps, "chkUseMaterialFillProps");
            this.chkUseMaterialFillProps.Name = "chkUseMaterialFillProps";
            this.chkUseMaterialFillProps.UseVisualStyleBackColor = true;
            // 
            // linePropertiesPreview
            // 
            this.linePropertiesPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.linePropertiesPreview, "prvLineProperties");
            this.linePropertiesPreview.Name = "prvLineProperties";
            this.linePropertiesPreview.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.linePropertiesPreview_PropertiesChanged);
            // 
            // textureTransformSelector
            // 
            resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
            this.textureTransformSelector.Name = "textureTransformSelector";
            this.textureTransformSelector.TextureTransform = null;
            // 
            // cboMaterial
            // 
            resources.ApplyResources(this.cboMaterial, "aecMaterialSelector");
            this.cboMaterial.Name = "aecMaterialSelector";
            // 
            // lblLineProperties
            // 
            resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtLevel);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblLevel);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.Value = 1D;
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // edtLevel
            // 
            this.edtLevel.BackColor = System.Drawing.Color.Transparent;
            this.edtLevel.Editable = false;
            resources.ApplyResources(this.edtLevel, "edtLevel");
            this.edtLevel.Name = "edtLevel";
            this.edtLevel.Value = 1D;
            this.edtLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblLevel
            // 
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            // 
            // FloorPropertiesPage
            // 
            this.Controls.Add(this.grpDimensions);
            this.Controls.Add(this.grpMaterial);
            this.Name = "FloorPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpMaterial.ResumeLayout(false);
            this.grpMaterial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMaterial)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Helper Methods 

        #region Fields (13) 

        private CheckBox chkUseMaterialFillProps;

        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.GroupBox grpMaterial;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;

        private Brivelin.CyGUI.Controls.NumericEditor edtLevel;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblLevel;
        private Brivelin.CyAEC.Materials.AECMaterialSelector cboMaterial;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview linePropertiesPreview;
        private TextureTransformSelector textureTransformSelector;
        private BaseLayoutProperties cboLevel;
        #endregion Fields 

    }
}
