/*
 * Edits the level, thickness, material, line properties and texture transform of a foundation,
 * using a BaseFoundationProperties object taken from the page's Data. The page can be built in two
 * ways. Pre-initialized, it reads only its size and title from resources and builds its controls
 * later in PostInitialize. Otherwise it builds them at once. OnInitDialogPage fills the controls
 * and links the foundation properties to the layout properties found among the dialog data
 * objects, and Dispose undoes that link. UpdateDialogData then moves level and thickness between
 * the editors and the properties in both directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
	/// <summary>
	/// Class for the parameter page of foundations
	/// </summary>
	public partial class FoundationPropertiesPage : CyUserDialogPage
	{
		#region Controls
		/// <summary>
		/// Dimensions
		/// </summary>
		private GroupBox grpDimensions;

		/// <summary>
		/// Edit control for level
		/// </summary>
		private NumericEditor edtLevel;

		/// <summary>
		/// Label for level
		/// </summary>
		private Label lblLevel;

		/// <summary>
		/// Representations
		/// </summary>
		private GroupBox grpRepresentation;

		/// <summary>
		/// Label for line properties
		/// </summary>
		private Label lblLineProperties;

		/// <summary>
		/// Line properties preview
		/// </summary>
		private LinePropertiesPreview prvLineProperties;

		/// <summary>
		/// Material selector
		/// </summary>
		private AECMaterialSelector aecMaterialSelector;

		/// <summary>
		/// Texture Transform Selector
		/// </summary>
		private TextureTransformSelector textureTransformSelector;

		/// <summary>
		/// Layout Properties
		/// </summary>
		private BaseLayoutProperties layoutProps = null;

		/// <summary>
		/// Numeric editor for thickness
		/// </summary>
		private NumericEditor edtThickness;

		/// <summary>
		/// Label for thickness
		/// </summary>
		private Label lblThichness;

		/// <summary>
		/// Label for the material
		/// </summary>
		private Label lblMaterial;
		#endregion

		#region Construction
		/// <summary>
		/// Constructor for FoundationPropertiesPage
		/// </summary>
		public FoundationPropertiesPage() : this(false) {}

		/// <summary>
		/// Constructor for FoundationPropertiesPage
		/// </summary>
		/// <param name="preInitialize">If <c>true</c>, pre-initialize the page controls.</param>
		public FoundationPropertiesPage(Boolean preInitialize)
		{
			// In pre-initialized mode no controls are created here, so PostInitialize must run
			// before the page is shown or filled.
			if (preInitialize)
			{
				preInitialized = true;
				// Only the size and title are taken from the resources, so the host can lay out
				// the page before its controls exist.
				var resources = new System.Resources.ResourceManager(typeof(FoundationPropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeControls();
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Disposes of the pages
		/// </summary>
		/// <param name="disposing">Dispose or not</param>
		protected override void Dispose(Boolean disposing)
		{
			// This removes the thickness subscription made in OnInitDialogPage, so the layout
			// properties no longer hold the foundation properties' handler after the page is gone.
			base.Dispose(disposing);
			var props = Data as BaseFoundationProperties;
			if (layoutProps != null && props != null)
			{
				layoutProps.ThicknessChanged -= props.OnThicknessChanged;
			}
		}
		/// <summary>
		/// Post-initializes the page controls if they weren't pre-initialized yet.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeControls();
		}

		/// <summary>
		/// Initializes the dialog page
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		protected override void OnInitDialogPage(Object sender, CyInitDialogEventArgs e)
		{
			// If Data is not foundation properties, the controls stay unfilled but the base
			// initialization still runs.
			BaseFoundationProperties props = Data as BaseFoundationProperties;
			if (props != null)
			{
				// The material selector is set only when at least one material exists, and it
				// starts on the first entry.
				if (props.Materials.Count > 0)
					aecMaterialSelector.InitializeSelection(props.Materials, 0);
			}

			if (props != null)
			{
				prvLineProperties.LineProperties = props.LineProps;
				textureTransformSelector.TextureTransform = props.TextureTransform;
			}

			// Subscribing the foundation's handler lets a thickness change made on the layout
			// properties reach the foundation properties while the dialog is open.
			layoutProps = GetLayoutProperties();
			if (layoutProps != null && props != null)
			{
				layoutProps.ThicknessChanged += props.OnThicknessChanged;
			}

			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Updates the dialogData
		/// </summary>
		/// <param name="updateDialogData">Data or controls to update</param>
		protected override UpdateDialogDataResult UpdateDialogData(Boolean updateDialogData)
		{
			// The flag stops re-entry while this method is already writing values, since a value
			// change it triggers could call back into it.
			if (updatingDialogData)
				return UpdateDialogDataResult.NONE;
			BaseFoundationProperties props = Data as BaseFoundationProperties;
			// Without foundation properties nothing is copied, and the guard flag is left unset.
			if (props == null)
				return UpdateDialogDataResult.NOK;
			updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
				// Both editors are length editors, with limits set in their designer settings
				// (level from -1000 to 1000, thickness from 0.001 to 10).
				props.Level = edtLevel.Value;
				props.Thickness = edtThickness.Value;
				if (layoutProps != null)
				{
					// The entered thickness is passed on to the layout properties so that their
					// layout matches the foundation.
					layoutProps.AdjustLayout(props.Thickness);
				}
				result = UpdateDialogDataResult.DATA_2_CONTROLS;
			}
			else
			{
				// When layout properties exist, their thickness is used and is also copied into
				// the foundation properties. For example, layout 0.3 and foundation 0.25 results
				// in an editor value and a foundation thickness of 0.3.
				if (layoutProps != null)
				{
					edtThickness.Value = layoutProps.Thickness;
					props.Thickness = layoutProps.Thickness;
				}
				else
				{
					edtThickness.Value = props.Thickness;
				}

				edtLevel.Value = props.Level;

				result = UpdateDialogDataResult.CONTROLS_2_DATA;
			}
			// The flag is cleared only on this path, after all values have been written.
			updatingDialogData = false;
			return result;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Delegate for a control's OnParamChanged event
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event arguments</param>
		private void OnPrvLineProperties_PropertiesChanged(Object sender, PropertiesPreviewEventArgs e)
		{
			// A line-property edit in the preview is reported as a non-visual parameter change.
			base.OnNonVisualParamChanged(sender, e);
		}

		#region Internal Methods
		/// <summary>
		/// Returns the light-weight extrusion props
		/// </summary>
		private BaseLayoutProperties GetLayoutProperties()
		{
			// The method returns the first dialog data object that is BaseLayoutProperties, or
			// null when the list is null or holds no such object.
			if (Data.DialogDataObjects != null)
			{
				foreach (object dataObject in Data.DialogDataObjects)
				{
					if (dataObject is BaseLayoutProperties)
						return dataObject as BaseLayoutProperties;
				}
			}
			return null;
		}
		#endregion
		#endregion

		#region InitializeComponent
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoundationPropertiesPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.edtThickness = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblThichness = new System.Windows.Forms.Label();
			this.edtLevel = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblLevel = new System.Windows.Forms.Label();
			this.grpRepresentation = new System.Windows.Forms.GroupBox();
			this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.lblMaterial = new System.Windows.Forms.Label();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLevel)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// grpDimensions
			//
			this.grpDimensions.Controls.Add(this.edtThickness);
			this.grpDimensions.Controls.Add(this.lblThichness);
			this.grpDimensions.Controls.Add(this.edtLevel);
			this.grpDimensions.Controls.Add(this.lblLevel);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			//
			// edtThickness
			// 
			this.edtThickness.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtThickness, "edtThickness");
			this.edtThickness.MaxValue = 10D;
			this.edtThickness.MinValue = 0.001D;
			this.edtThickness.Name = "edtThickness";
			this.edtThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LENGTH;
			//
			// lblThickness
			//
			resources.ApplyResources(this.lblThichness, "lblThichness");
			this.lblThichness.Name = "lblThichness";
			//
			// edtLevel
			//
			this.edtLevel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtLevel, "edtLevel");
			this.edtLevel.MaxValue = 1000D;
			this.edtLevel.MinValue = -1000D;
			this.edtLevel.Name = "edtLevel";
			this.edtLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LENGTH;
			//
			// lblLevel
			//
			resources.ApplyResources(this.lblLevel, "lblLevel");
			this.lblLevel.Name = "lblLevel";
			//
			// grpRepresentation
			//
			this.grpRepresentation.Controls.Add(this.lblMaterial);
			this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
			this.grpRepresentation.Controls.Add(this.lblLineProperties);
			this.grpRepresentation.Controls.Add(this.prvLineProperties);
			this.grpRepresentation.Controls.Add(this.textureTransformSelector);
			resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
			this.grpRepresentation.Name = "grpRepresentation";
			this.grpRepresentation.TabStop = false;
			//
			// aecMaterialSelector
			//
			this.aecMaterialSelector.DynamicList = false;
			resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
			this.aecMaterialSelector.Name = "aecMaterialSelector";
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
			this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.OnPrvLineProperties_PropertiesChanged);
			//
			// textureTransformSelector
			//
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			//
			// lblMaterial
			//
			resources.ApplyResources(this.lblMaterial, "lblMaterial");
			this.lblMaterial.Name = "lblMaterial";
			//
			// FoundationPropertiesPage
			//
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpDimensions);
			this.Name = "FoundationPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLevel)).EndInit();
			this.grpRepresentation.ResumeLayout(false);
			this.grpRepresentation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
