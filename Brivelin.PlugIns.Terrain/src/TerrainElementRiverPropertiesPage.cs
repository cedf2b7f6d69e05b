/*
 * A dialog page for the settings of a water element. It holds representation controls (material,
 * texture transform, line and fill previews) and numeric fields for width, height, height below
 * ground, name, volume and area. OnInitDialogPage fills the parts that come from object references
 * and from the parent element. UpdateDialogData moves the scalar values between the properties
 * object and the controls in either direction, and a flag stops that exchange from re-entering
 * itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyUtil;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyGUI.Resources;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Execution.Layout;

using Infragistics.Win.Misc;

namespace Brivelin.Plugins.Terrain
{
    public partial class TerrainElementRiverPropertiesPage : CyUserDialogPage
    {
        private UltraGroupBox grpRepresentation;
        private System.Windows.Forms.Label lblMaterial;
        private TextureTransformSelector textureTransformSelector;
        private AECMaterialSelector aecMaterialSelector;
        private FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private LinePropertiesPreview prvLineProperties;
        private UltraGroupBox grpProperties;
        private System.Windows.Forms.Label lblWidth;
        private NumericEditor numWidth;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblVolume;
        private NumericEditor numVolume;
        private System.Windows.Forms.Label lblArea;
        private NumericEditor numArea;
        private System.Windows.Forms.Label label2;
        private NumericEditor numHeightBelowGround;
        private System.Windows.Forms.Label label1;
        private NumericEditor numHeight;


        /// <summary>
        /// Builds both group boxes with every control created between BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout, so layout runs once at the end. Positions and texts come from the
        /// page's resources, while value kinds and limits are set here, e.g. width from 0.1 to
        /// 5,000,000 and the other numeric fields up to 5E+08.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementRiverPropertiesPage));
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
			this.numVolume.MaxValue = 5E+08;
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
			this.numArea.MaxValue = 5E+08;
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
			this.numHeightBelowGround.MaxValue = 5E+08;
			this.numHeightBelowGround.Name = "numHeightBelowGround";
			this.numHeightBelowGround.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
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
			this.numHeight.MaxValue = 5E+08;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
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
			this.numWidth.MaxValue = 5000000D;
			this.numWidth.MinValue = 0.1D;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// TerrainElementRiverPropertiesPage
			// 
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpProperties);
			this.Name = "TerrainElementRiverPropertiesPage";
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

        public TerrainElementRiverPropertiesPage()
		{
			InitializeComponent();
			// Called after InitializeComponent, once all controls exist.
			HookupDataSource();
		}

        /// <summary> 
        /// clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			TerrainElementWaterProperties iProps = Data as TerrainElementWaterProperties;
			// Some more data have to initialized
			if (iProps != null)
			{
				prvLineProperties.LineProperties	= iProps.LineProps;
				prvFillProperties.FillProperties	= iProps.FillProps;

				// With an empty material list the selector gets no initial selection; otherwise
				// the first material is selected.
				if (iProps.Materials.Count > 0)
					aecMaterialSelector.InitializeSelection(iProps.Materials, 0);

				textureTransformSelector.TextureTransform = iProps.TextureTransform;

				TerrainElementWater tew = iProps.Parent as TerrainElementWater;
				if (tew != null)
				{
					// Volume shows the sum above and below ground, e.g. 120 and 30 give 150.
					// Volume and area stay unset when the properties' parent is not a water
					// element.
					numVolume.Value = tew.VolumeAboveGround + tew.VolumeBelowGround;
					numArea.Value = tew.Area;
				}
			}

			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A call made while an exchange is running returns Buffered and touches neither side.
			if (updatingDialogData)					// Prevent infinit loop
				return UpdateDialogDataResult.Buffered;	

			updatingDialogData = true;					// Prevent infinit loop      
			TerrainElementWaterProperties iProps = Data as TerrainElementWaterProperties;
			if (iProps == null)
			{
				// The flag is cleared before the early return so later exchanges are not blocked.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;	// Invalid data type
			}
        
			UpdateDialogDataResult res;
			// false copies the properties into the controls and reports Updated; true copies the
			// controls back and reports Transferred.
			if (!updateDialogData)			// Transfer data to dialog
			{
				numWidth.Value				= iProps.Width;
				numHeight.Value				= iProps.Height;
				numHeightBelowGround.Value  = iProps.HeightBelowGround;
				txtName.Text				= iProps.ObjectName;

				res = UpdateDialogDataResult.Updated;
			}
			else							// Transfer data from dialog
			{
				iProps.Width				= numWidth.Value;
				iProps.Height				= numHeight.Value;
				iProps.HeightBelowGround    = numHeightBelowGround.Value;
				iProps.ObjectName			= txtName.Text;

				res = UpdateDialogDataResult.Transferred;
			}

			updatingDialogData = false;			// Prevent infinit loop
        
			return res;
		}

		/// <summary>
		/// Changes in either preview are reported as a non-visual parameter change.
		/// </summary>
		private void prvLineProperties_LinePropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		private void prvFillProperties_FillPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

    }
}
