/*
 * A property page for a support that edits its width, depth and height, whether the height is
 * automatic, and its material, texture transform and line properties. OnInitDialogPage fills the
 * representation controls from the BaseSupportProperties held in Data and then calls the base
 * initialization. UpdateDialogData moves the sizes and the auto-height choice between Data and the
 * editors in the direction its flag gives, then calls UpdateComponents so the fixed option and the
 * height editor follow the auto option. Line-property edits reach the host through
 * OnNonVisualParamChanged instead.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using System.Windows.Forms;

using Brivelin.CyMath;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyAEC.Structures;

using Brivelin.CyCore;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyUtil;
using Brivelin.CyUtil.GUI;
using Brivelin.CyUtil.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Support
{
	public class SupportPropertyPage : CyUserDialogPage
	{
		private LinePropertiesPreview prvLineProperties;
	    private System.Windows.Forms.GroupBox grpDimensions;
	    
	    private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblDepth;
		
		private CyGUI.Controls.NumericEditor edtWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtDepth;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.GroupBox grpRepresentation;
		private System.Windows.Forms.RadioButton optHeightFixed;
		private System.Windows.Forms.RadioButton optHeightAuto;
		private System.Windows.Forms.Label lblLineProperties;
		private TextureTransformSelector textureTransformSelector;
		private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
		private System.ComponentModel.Container components = null;

		public SupportPropertyPage()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose (disposing);
		}

		/// <summary>
		/// The material selector shows only the first material; with no materials it keeps its
		/// previous selection.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// If Data is not a BaseSupportProperties, the cast gives null and no control is
			// loaded, but the base initialization still runs.
			BaseSupportProperties props = Data as BaseSupportProperties;

            // Init MaterialSelector
            if (props != null && props.Materials.Count > 0)
                this.aecMaterialSelector.InitializeSelection(props.Materials, 0);
            
            // Initialize LinePropertiesPreview
			if (props != null)
			{
			    prvLineProperties.LineProperties = props.LineProps;
                textureTransformSelector.TextureTransform = props.TextureTransform;
			}

			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// Returns Nothing while a transfer is already running, because setting the controls below
		/// can raise change events that call back in.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData (bool updateDialogData)
		{
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			BaseSupportProperties props = Data as BaseSupportProperties;

			// A Data object of another type returns Error before the flag is set, so the controls
			// and the flag stay as they were.
			if (props == null)  
				return UpdateDialogDataResult.Error;

			updatingDialogData = true;
			UpdateDialogDataResult result;

			if (updateDialogData)
			{
				// AutoHeight is read before the sizes; Height is still written from the editor
				// even when automatic height is chosen.
				props.AutoHeight = this.optHeightAuto.Checked;
				
				props.Width = this.edtWidth.Value;
				props.Depth = this.edtDepth.Value;
				props.Height = this.edtHeight.Value;

				result = UpdateDialogDataResult.DialogToData;
			}
			else
			{
                this.optHeightAuto.Checked = props.AutoHeight;

				// For example, loading props with AutoHeight true checks the auto option, and
				// UpdateComponents then disables the height editor, which still shows
				// props.Height.
				this.edtWidth.Value = props.Width;
				this.edtDepth.Value = props.Depth;

				this.edtHeight.Value = props.Height;

				result = UpdateDialogDataResult.DataToDialog;
			}

            // Run in both directions so the fixed option and the height editor's enabled state
            // follow AutoHeight.
            UpdateComponents();

			// This flag is reset without try/finally, so an exception above leaves it set and
			// later calls return Nothing.
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Event handler when line properties have been changed
		/// </summary>
		private void prvLineProperties_PropertiesChanged (object sender, PropertiesPreviewEventArgs e)
		{
			// Line property edits are forwarded as a non-visual change and do not pass through
			// UpdateDialogData.
			OnNonVisualParamChanged (sender, e);
		}

        private void UpdateComponents()
        {
            // The auto option is treated as the source of truth; the height editor is usable only
            // for a fixed height.
            this.optHeightFixed.Checked = !this.optHeightAuto.Checked;
            // With the auto option checked, this clears the fixed option and disables the editor.
            // With it unchecked, the fixed option is checked and the editor becomes editable.
            this.edtHeight.Enabled = this.optHeightFixed.Checked;
        }

	    /// <summary>
	    /// The auto option starts checked here, so until the first data load the page shows
	    /// automatic height with the height editor enabled. All three editors take Length values,
	    /// and text and layout come from the page's resources.
	    /// </summary>
	    private void InitializeComponent()
		{
	        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportPropertyPage));
	        this.lblLineProperties = new System.Windows.Forms.Label();
	        this.prvLineProperties = new LinePropertiesPreview();
	        this.grpDimensions = new System.Windows.Forms.GroupBox();
	        this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
	        this.optHeightFixed = new System.Windows.Forms.RadioButton();
	        this.optHeightAuto = new System.Windows.Forms.RadioButton();
	        this.lblHeight = new System.Windows.Forms.Label();
	        this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
	        this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
	        this.lblDepth = new System.Windows.Forms.Label();
	        this.lblWidth = new System.Windows.Forms.Label();
	        this.grpRepresentation = new System.Windows.Forms.GroupBox();
	        this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
	        this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
	        this.grpDimensions.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
	        ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
	        ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
	        this.grpRepresentation.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
	        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
	        this.SuspendLayout();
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
	        this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvLineProperties_PropertiesChanged);
	        // 
	        // grpDimensions
	        // 
	        this.grpDimensions.Controls.Add(this.edtHeight);
	        this.grpDimensions.Controls.Add(this.optHeightFixed);
	        this.grpDimensions.Controls.Add(this.optHeightAuto);
	        this.grpDimensions.Controls.Add(this.lblHeight);
	        this.grpDimensions.Controls.Add(this.edtDepth);
	        this.grpDimensions.Controls.Add(this.edtWidth);
	        this.grpDimensions.Controls.Add(this.lblDepth);
	        this.grpDimensions.Controls.Add(this.lblWidth);
	        resources.ApplyResources(this.grpDimensions, "grpDimensions");
	        this.grpDimensions.Name = "grpDimensions";
	        // 
	        // edtHeight
	        // 
	        this.edtHeight.BackColor = System.Drawing.Color.Transparent;
	        resources.ApplyResources(this.edtHeight, "edtHeight");
	        this.edtHeight.Name = "edtHeight";
	        this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
	        // 
	        // optHeightFixed
	        // 
	        resources.ApplyResources(this.optHeightFixed, "optHeightFixed");
	        this.optHeightFixed.Name = "optHeightFixed";
	        // 
	        // optHeightAuto
	        // 
	        this.optHeightAuto.Checked = true;
	        resources.ApplyResources(this.optHeightAuto, "optHeightAuto");
	        this.optHeightAuto.Name = "optHeightAuto";
	        this.optHeightAuto.TabStop = true;
	        // 
	        // lblHeight
	        // 
	        resources.ApplyResources(this.lblHeight, "lblHeight");
	        this.lblHeight.Name = "lblHeight";
	        // 
	        // edtDepth
	        // 
	        this.edtDepth.BackColor = System.Drawing.Color.Transparent;
	        resources.ApplyResources(this.edtDepth, "edtDepth");
	        this.edtDepth.Name = "edtDepth";
	        this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
	        // 
	        // edtWidth
	        // 
	        this.edtWidth.BackColor = System.Drawing.Color.Transparent;
	        resources.ApplyResources(this.edtWidth, "edtWidth");
	        this.edtWidth.Name = "edtWidth";
	        this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
	        // 
	        // lblDepth
	        // 
	        resources.ApplyResources(this.lblDepth, "lblDepth");
	        this.lblDepth.Name = "lblDepth";
	        // 
	        // lblWidth
	        // 
	        resources.ApplyResources(this.lblWidth, "lblWidth");
	        this.lblWidth.Name = "lblWidth";
	        // 
	        // grpRepresentation
	        // 
	        this.grpRepresentation.Controls.Add(this.textureTransformSelector);
	        this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
	        this.grpRepresentation.Controls.Add(this.lblLineProperties);
	        this.grpRepresentation.Controls.Add(this.prvLineProperties);
	        resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
	        this.grpRepresentation.Name = "grpRepresentation";
	        // 
	        // textureTransformSelector
	        // 
	        resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
	        this.textureTransformSelector.Name = "textureTransformSelector";
	        this.textureTransformSelector.TextureTransform = null;
	        // 
	        // aecMaterialSelector
	        // 
	        resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
	        this.aecMaterialSelector.Name = "aecMaterialSelector";
	        // 
	        // SupportPropertyPage
	        // 
	        this.Controls.Add(this.grpRepresentation);
	        this.Controls.Add(this.grpDimensions);
	        this.Name = "SupportPropertyPage";
	        resources.ApplyResources(this, "$this");
	        this.grpDimensions.ResumeLayout(false);
	        this.grpDimensions.PerformLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
	        ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
	        ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
	        this.grpRepresentation.ResumeLayout(false);
	        this.grpRepresentation.PerformLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
	        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
	        this.ResumeLayout(false);

		}
	}
}
