/*
 * Edits a strip foundation's level, height and thickness, plus its material, wall-face line
 * properties and texture transform, stored in a BaseStripFoundationProperties read from Data. If
 * the dialog data also holds a BaseLayoutProperties, the page links the two: on init it subscribes
 * the foundation's OnThicknessChanged to the layout's ThicknessChanged, UpdateDialogData keeps
 * both thicknesses in step in both directions, and Dispose removes the subscription.
 * UpdateDialogData moves values between the numeric editors and the data and guards against nested
 * calls. The material and line-preview handlers push changes into the data or report them as they
 * happen.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;

    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyAEC.Materials;
    using Brivelin.CyAEC.Elements.Foundation;
    using Brivelin.CyAEC.Elements.Layer;

    public partial class StripFoundationPropertiesPage : CyGUI.Base.CyUserDialogPage
    {
        #region Constructors (2) 

        /// <summary>
        /// Passing false sets up the controls at once.
        /// </summary>
        public StripFoundationPropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize true, only the page size and title are read from the resources, and
        /// InitializeControls is left for PostInitialize; with false the controls are set up
        /// immediately.
        /// </summary>
        public StripFoundationPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;

                // These are the same "$this" resources that ApplyResources(this, "$this") in
                // InitializeUI applies to the page, so the early size and title match the finished
                // page.
                ResourceManager resources = new ResourceManager(typeof(StripFoundationPropertiesPage));
                preInitSize = (Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                this.InitializeControls();
            }
        }

        #endregion Constructors 


        #region Overrides (4) 


        /// <summary>
        /// Unhooks the foundation's thickness handler from the layout object, so the layout no
        /// longer calls into the foundation through this page's link. Nothing happens when either
        /// object was never found.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            BaseStripFoundationProperties stripFoundation = Data as BaseStripFoundationProperties;
            if (cboLevel != null &&
                stripFoundation != null)
            {
                cboLevel.ThicknessChanged -= stripFoundation.OnThicknessChanged;
            }
        }


        /// <summary>
        /// Completes a page created with preInitialize true by setting up the controls after the
        /// base post-initialisation.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();

            this.InitializeControls();
        }


        /// <summary>
        /// Fills the controls from the foundation and links the foundation to the layout object
        /// before base.OnInitDialogPage runs.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs e)
        {
            BaseStripFoundationProperties stripFoundation = Data as BaseStripFoundationProperties;
            if (stripFoundation != null &&
                stripFoundation.Materials.Count > 0)
            {
                // The selector starts on the first material; with an empty list it is left without
                // a selection.
                this.cboMaterial.InitializeSelection(stripFoundation.Materials, 0);
            }

            if (stripFoundation != null)
            {
                // Only the first wall face's line properties and the first texture transform are
                // shown, so both lists need at least one entry or the index throws.
                this.linePropertiesPreview.LineProperties = stripFoundation.WallFaceLineProps[0];
                this.textureTransformSelector.TextureTransform = stripFoundation.TextureTransformList[0];
            }

            // Looked up again on every init, so the field follows the current dialog data; it is
            // null when no layout object is present.
            this.cboLevel = this.GetLayerLayoutDataObject();
            if (this.cboLevel != null &&
                stripFoundation != null)
            {
                // From now on, a thickness change on the layout calls the foundation's
                // OnThicknessChanged; Dispose removes this handler.
                cboLevel.ThicknessChanged += stripFoundation.OnThicknessChanged;
            }

            base.OnInitDialogPage(sender, e);
        }


        /// <summary>
        /// With updateDialogData true, the editor values are written to the foundation and the
        /// layout; with false, the controls are refreshed from the data. Returns Updated or
        /// UpToDate respectively, Canceled for a nested call and Invalid when Data is not a strip
        /// foundation.
        /// </summary>
        protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A call that arrives while another is still running returns without touching controls
            // or data.
            if (this.updatingDialogData)
            {
                return CyGUI.Base.UpdateDialogDataResult.Canceled;
            }

            BaseStripFoundationProperties stripFoundation = Data as BaseStripFoundationProperties;
            if (stripFoundation == null)
            {
                return CyGUI.Base.UpdateDialogDataResult.Invalid;
            }

            // Set only after the type check, so an Invalid return leaves the flag clear.
            this.updatingDialogData = true;

            CyGUI.Base.UpdateDialogDataResult updateDialogDataResult;
            if (updateDialogData)
            {
                stripFoundation.Level = edtLevel.Value;
                stripFoundation.Height = edtHeight.Value;
                stripFoundation.Thickness = edtThickness.Value;

                // The layout follows the new thickness: entering 0.3 in edtThickness sets
                // Thickness to 0.3 and then calls AdjustLayout(0.3).
                if (this.cboLevel != null)
                {
                    this.cboLevel.AdjustLayout(stripFoundation.Thickness);
                }

                // Every wall face receives the values of the single preview, so after an update
                // all faces share one set of line properties.
                foreach (LineProperties wallFaceLineProperties in stripFoundation.WallFaceLineProps)
                {
                    wallFaceLineProperties.CopyValuesFrom(this.linePropertiesPreview.LineProperties);
                }

                updateDialogDataResult = CyGUI.Base.UpdateDialogDataResult.Updated;
            }
            else
            {
                // When a layout object exists, its thickness wins over the foundation's and is
                // also stored in the foundation. A foundation of 0.25 on a layout of 0.3 therefore
                // shows and keeps 0.3.
                if (this.cboLevel != null)
                {
                    edtThickness.Value = this.cboLevel.Thickness;
                    stripFoundation.Thickness = this.cboLevel.Thickness;
                }
                else
                {
                    edtThickness.Value = stripFoundation.Thickness;
                }
                edtLevel.Value = stripFoundation.Level;
                // The preview takes only the first face's values, matching the single preview that
                // is copied to all faces on update.
                this.linePropertiesPreview.LineProperties.CopyValuesFrom(stripFoundation.WallFaceLineProps[0]);
                edtHeight.Value = stripFoundation.Height;

                updateDialogDataResult = CyGUI.Base.UpdateDialogDataResult.UpToDate;
            }

            // Cleared on both branches so that later calls are accepted again.
            this.updatingDialogData = false;

            return updateDialogDataResult;
        }


        #endregion Overrides 

        #region Event Handlers (1) 


        /// <summary>
        /// A line-property change is only reported as a non-visual parameter change; the faces
        /// receive it on the next UpdateDialogData(true).
        /// </summary>
        private void linePropertiesPreview_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            this.OnNonVisualParamChanged(sender, e);
        }


        #endregion Event Handlers 

        #region Helper Methods (3) 

        /// <summary>
        /// Returns the first BaseLayoutProperties among the dialog's data objects, or null when the
        /// list is null or holds none; later matches are ignored.
        /// </summary>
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


        /// <summary>
        /// Creates the controls and applies their resources. Layout and ISupportInitialize are
        /// suspended while the properties are set and resumed at the end, so the controls are not
        /// laid out or initialised half-configured.
        /// </summary>
        private void InitializeUI()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StripFoundationPropertiesPage));
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtThickness = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblThichness = new System.Windows.Forms.Label();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtLevel = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.grpRepresentation = new System.Windows.Forms.GroupBox();
            this.cboMaterial = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.lblLineProperties = new System.Windows.Forms.Label();
            this.linePropertiesPreview = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLevel)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.edtThickness);
            this.grpDimensions.Controls.Add(this.lblThichness);
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtLevel);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblLevel);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // edtThickness
            // 
            resources.ApplyResources(this.edtThickness, "edtThickness");
            this.edtThickness.BackColor = System.Drawing.Color.Transparent;
            // Thickness and height accept distances from 0.001 to 10, which rules out zero; the
            // level accepts -1000 to 1000.
            this.edtThickness.MaxValue = 10.0D;
            this.edtThickness.MinValue = 0.001D;
            this.edtThickness.Name = "edtThickness";
            this.edtThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblThichness
            // 
            resources.ApplyResources(this.lblThichness, "lblThichness");
            this.lblThichness.Name = "lblThichness";
            // 
            // edtHeight
            // 
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.MaxValue = 10.0D;
            this.edtHeight.MinValue = 0.001D;
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // edtLevel
            // 
            resources.ApplyResources(this.edtLevel, "edtLevel");
            this.edtLevel.BackColor = System.Drawing.Color.Transparent;
            this.edtLevel.MaxValue = 1000.0D;
            this.edtLevel.MinValue = -1000.0D;
            this.edtLevel.Name = "edtLevel";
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
            // grpRepresentation
            // 
            this.grpRepresentation.Controls.Add(this.cboMaterial);
            this.grpRepresentation.Controls.Add(this.lblLineProperties);
            this.grpRepresentation.Controls.Add(this.linePropertiesPreview);
            this.grpRepresentation.Controls.Add(this.textureTransformSelector);
            resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
            this.grpRepresentation.Name = "grpRepresentation";
            this.grpRepresentation.TabStop = false;
            // 
            // cboMaterial
            // 
            resources.ApplyResources(this.cboMaterial, "aecMaterialSelector");
            this.cboMaterial.DynamicList = false;
            this.cboMaterial.Name = "aecMaterialSelector";
            // Each material choice is pushed into the foundation by
            // aecMaterialSelector_MaterialChanged.
            this.cboMaterial.MaterialChanged += new System.EventHandler(this.aecMaterialSelector_MaterialChanged);
            // 
            // lblLineProperties
            // 
            resources.ApplyResources(this.lblLineProperties, "lblLineProperties");
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // linePropertiesPreview
            // 
            resources.ApplyResources(this.linePropertiesPreview, "prvLineProperties");
            this.linePropertiesPreview.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linePropertiesPreview.Name = "prvLineProperties";
            this.linePropertiesPreview.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.linePropertiesPreview_PropertiesChanged);
            // 
            // textureTransformSelector
            // 
            resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
            this.textureTransformSelector.Name = "textureTransformSelector";
            // Stays empty until OnInitDialogPage assigns the foundation's first texture transform.
            this.textureTransformSelector.TextureTransform = null;
            // 
            // StripFoundationPropertiesPage
            // 
            this.Controls.Add(this.grpRepresentation);
            this.Controls.Add(this.grpDimensions);
            this.Name = "StripFoundationPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLevel)).EndInit();
            this.grpRepresentation.ResumeLayout(false);
            this.grpRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Copies the selected material into every material of the foundation, then raises
        /// OnMaterialChanged. When Data is not a strip foundation, nothing is copied and no event
        /// is raised.
        /// </summary>
        private void aecMaterialSelector_MaterialChanged(object sender, System.EventArgs e)
        {
            BaseStripFoundationProperties stripFoundation = Data as BaseStripFoundationProperties;
            if (stripFoundation == null)
            {
                return;
            }

            foreach (AECMaterial material in stripFoundation.Materials)
            {
                material.CopyValuesFrom(this.cboMaterial.Material);
            }

            this.OnMaterialChanged(sender, e);
        }


        #endregion Helper Methods 

        #region Fields (13) 

        private System.Windows.Forms.GroupBox grpDimensions;
        private Brivelin.CyGUI.Controls.NumericEditor edtThickness;
        private System.Windows.Forms.Label lblThichness;
        private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
        private Brivelin.CyGUI.Controls.NumericEditor edtLevel;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.GroupBox grpRepresentation;
        private Label lblLineProperties;
        private LinePropertiesPreview linePropertiesPreview;
        private AECMaterialSelector cboMaterial;
        private TextureTransformSelector textureTransformSelector;
        /// <summary>
        /// Holds the layout properties object found in the dialog data, not a control, and is null
        /// when the data has none. It is set in OnInitDialogPage and read by UpdateDialogData and
        /// Dispose.
        /// </summary>
        private BaseLayoutProperties cboLevel;

        #endregion Fields 
    }
}
