/*
 * A property page edits a ceiling's level, thickness, material, line and texture settings and
 * copies them between its controls and the BaseCeilingProperties object held in Data. The controls
 * are built either in the constructor or later in PostInitialize. OnInitDialogPage fills the
 * selectors, detects an automatic BaseCeiling parent and links the first layout object, whose
 * thickness then drives the height editor. UpdateDialogData moves values in one direction per call
 * and guards against reentry. For automatic ceilings, edtHeight_ValueChanged and UpdateDialogData
 * keep the level at the fixed top minus the thickness.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Ceiling
{
	/// <summary>
	/// Summary description for CeilingPropertiesPage.
	/// </summary>
	public class CeilingPropertiesPage : CyUserDialogPage
	{
		// Controls:
		private GroupBox grpDimensions;
		/// <summary>
		/// Holds the thickness, limited to 0.001 through 10 in InitializeComponent; for automatic
		/// ceilings its change handler also recomputes the level.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtLevel;
		private Label lblLevel;
		private GroupBox grpRepresentation;
		private Label lblLineProps;
		private LinePropertiesPreview prvLineProperties;
		private AECMaterialSelector aecMaterialSelector;
		private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;


		// Fields:
		private CheckBox chkUseMaterialFillProps;
		/// <summary>
		/// Set in OnInitDialogPage and read by UpdateDialogData and Dispose; it stays null when
		/// Data carries no layout object.
		/// </summary>
		private BaseLayoutProperties layoutProperties;
		/// <summary>
		/// True when the ceiling belongs to an automatic BaseCeiling; its top edge then stays fixed
		/// and the level follows the thickness.
		/// </summary>
		private bool hasRoofParent = false;
		/// <summary>
		/// Fixed top of an automatic ceiling, Level plus Thickness at page start; for example,
		/// level 2.5 and thickness 0.2 keep 2.7.
		/// </summary>
		private double interfaz;


		#region INITIALIZATION
		// Constructors:
		public CeilingPropertiesPage()
			: this(false)
		{
		}

		/// <summary>
		/// On the pre-initialize path the controls stay null until PostInitialize runs, so
		/// OnInitDialogPage and UpdateDialogData cannot be used before then.
		/// </summary>
		public CeilingPropertiesPage(bool preInitialize)
		{
			if (preInitialize)
			{
				// Only size and text are read from resources here; the controls are built later by
				// PostInitialize.
				this.preInitialized = true;
				System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(CeilingPropertiesPage));
				this.preInitSize = ((System.Drawing.Size)(res.GetObject("$this.Size")));
				this.preInitText = res.GetString("$this.Text");
			}
			else
			{
				this.InitComponents();
			}
		}

		// Destructor:
		protected override void Dispose(bool disposing)
		{
			// The thickness handler hooked in OnInitDialogPage is unhooked here so the layout
			// stops calling into the ceiling properties.
			base.Dispose(disposing);
			BaseCeilingProperties ceilingProps = this.Data as BaseCeilingProperties;
			if (this.layoutProperties != null && ceilingProps != null)
			{
				this.layoutProperties.ThicknessChanged -= ceilingProps.OnThicknessChanged;
			}
		}


		public override void PostInitialize()
		{
			base.PostInitialize();
			this.InitComponents();
		}
		#endregion

		// Event handlers:
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Select material:
			BaseCeilingProperties ceilingProps = this.Data as BaseCeilingProperties;
			// The selection starts at index 0, the first material; with an empty list the selector
			// is left untouched.
			if (ceilingProps != null && ceilingProps.Materials.Count > 0)
			{
				this.aecMaterialSelector.InitializeSelection(ceilingProps.Materials, 0);
			}

			// Init other controls:
			if (ceilingProps != null)
			{
				this.prvLineProperties.LineProperties = ceilingProps.LineProps;
				this.textureTransformSelector.TextureTransform = ceilingProps.TextureTransform;

				if (ceilingProps.Parent != null)
				{
					BaseCeiling bceil = ceilingProps.Parent as BaseCeiling;

					// A parent of another type, or a BaseCeiling that is not automatic, leaves
					// hasRoofParent false and the level editable.
					if (bceil != null && bceil.Automatic)
					{
						hasRoofParent = true;
						interfaz = ceilingProps.Level + ceilingProps.Thickness;
						// The level is derived from interfaz minus the thickness, so it cannot be
						// edited.
						this.edtLevel.Enabled = false;
					}
				}
			}

			// Link layout:
			this.layoutProperties = GetLayoutProperties();
			if (this.layoutProperties != null && ceilingProps != null)
			{
				// Changes to layout thickness are passed on to the ceiling properties.
				this.layoutProperties.ThicknessChanged += ceilingProps.OnThicknessChanged;
			}

			// The base handler is called only after hasRoofParent, interfaz and layoutProperties
			// have been set.
			base.OnInitDialogPage(sender, e);
		}

		// Operations:
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Protection against reentry:
			if (this.updatingDialogData) return UpdateDialogDataResult.NotUpdated;

			// Can't work without data:
			BaseCeilingProperties props = this.Data as BaseCeilingProperties;
			// Without ceiling data the method returns before the reentry flag is set, so the flag
			// is not left set.
			if (props == null) return UpdateDialogDataResult.Error;

			// Enter protected zone:
			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			// Transfer data:
			if (updateDialogData)
			{
				// Controls -> data:
				props.Level = this.edtLevel.Value;
				// For automatic ceilings the Level written just before this already equals
				// interfaz minus this height, because the editors were kept in step.
				props.Thickness = this.edtHeight.Value;
				props.UseMaterialFillProps = this.chkUseMaterialFillProps.Checked;

				// Adjust layout:
				if (this.layoutProperties != null)
				{
					// The layout is fitted to the entered thickness so the two stay equal.
					this.layoutProperties.AdjustLayout(props.Thickness);
				}

				// Set result:
				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				// Data -> controls:
				if (this.layoutProperties != null)
				{
					this.edtHeight.Value = this.layoutProperties.Thickness;
					// The layout thickness wins over the stored one and is written back to the
					// data.
					props.Thickness = this.layoutProperties.Thickness;
				}
				else
				{
					this.edtHeight.Value = props.Thickness;
				}
				if (this.hasRoofParent)
				{
					// With interfaz 2.7 and thickness 0.3, the level becomes 2.4 and is stored
					// too.
					this.edtLevel.Value = this.interfaz - this.edtHeight.Value;
					props.Level = this.edtLevel.Value;
				}
				else
				{
					this.edtLevel.Value = props.Level;
				}
				this.chkUseMaterialFillProps.Checked = props.UseMaterialFillProps;

				// Set result:
				result = UpdateDialogDataResult.Changed;
			}

			// Leave protected zone:
			this.updatingDialogData = false;
			return result;
		}

		// Eventhandling:
		private void prvLineProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
		{
			// Line property edits are reported in the same way as edits to the level and the
			// checkbox.
			this.OnNonVisualParamChanged(sender, e);
		}

		private void edtHeight_ValueChanged(object sender, EventArgs e)
		{
			// With interfaz 2.7 and a new height of 0.25, the level becomes 2.45. Setting edtLevel
			// also raises its own ValueChanged, which reports a non-visual change as well.
			if (this.hasRoofParent)
				this.edtLevel.Value = this.interfaz - this.edtHeight.Value;

			this.OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.ValueChange));
		}


		// Helpers:
		private void InitComponents()
		{
			// The handlers are hooked only after InitializeComponent, so setting the designer
			// default for the level raises no event.
			this.InitializeComponent();	// Init components

			// Connect:
			this.edtLevel.ValueChanged += new System.EventHandler(this.OnNonVisualParamChanged);
			this.aecMaterialSelector.MaterialChanged += new EventHandler(this.OnMaterialChanged);
			this.textureTransformSelector.TextureTransformed += new EventHandler(this.OnTextureTransformed);
			this.chkUseMaterialFillProps.CheckedChanged += new EventHandler(this.OnNonVisualParamChanged);
		}

		private BaseLayoutProperties GetLayoutProperties()
		{
			// Find layout data:
			if (this.Data.DialogDataObjects != null)
			{
				// Only DialogDataObjects is searched; Data itself is not checked against
				// BaseLayoutProperties.
				foreach (Object obj in this.Data.DialogDataObjects)
				{
					if (obj is BaseLayoutProperties)
					{
						// The first layout object found is used; without one, thickness comes from
						// the ceiling data alone.
						return obj as BaseLayoutProperties;
					}
				}
			}
			return null;
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Sizes, positions and texts are applied from resources; lblLineProps is looked up under
		/// the resource key lblLineProperties.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CeilingPropertiesPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtLevel = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblLevel = new System.Windows.Forms.Label();
			this.grpRepresentation = new System.Windows.Forms.GroupBox();
			this.chkUseMaterialFillProps = new System.Windows.Forms.CheckBox();
			this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.lblLineProps = new System.Windows.Forms.Label();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtLevel)).BeginInit();
			this.grpRepresentation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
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
			this.edtHeight.MaxValue = 10;
			this.edtHeight.MinValue = 0.001;
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1;
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.edtHeight.ValueChanged += new System.EventHandler(this.edtHeight_ValueChanged);
			// 
			// edtLevel
			// 
			this.edtLevel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtLevel, "edtLevel");
			this.edtLevel.MaxValue = 1000;
			this.edtLevel.MinValue = -1000;
			this.edtLevel.Name = "edtLevel";
			this.edtLevel.Value = 1;
			this.edtLevel.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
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
			this.grpRepresentation.Controls.Add(this.chkUseMaterialFillProps);
			this.grpRepresentation.Controls.Add(this.aecMaterialSelector);
			this.grpRepresentation.Controls.Add(this.lblLineProps);
			this.grpRepresentation.Controls.Add(this.prvLineProperties);
			this.grpRepresentation.Controls.Add(this.textureTransformSelector);
			resources.ApplyResources(this.grpRepresentation, "grpRepresentation");
			this.grpRepresentation.Name = "grpRepresentation";
			this.grpRepresentation.TabStop = false;
			// 
			// chkUseMaterialFillProps
			// 
			resources.ApplyResources(this.chkUseMaterialFillProps, "chkUseMaterialFillProps");
			this.chkUseMaterialFillProps.Name = "chkUseMaterialFillProps";
			this.chkUseMaterialFillProps.UseVisualStyleBackColor = true;
			// 
			// aecMaterialSelector
			// 
			resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
			this.aecMaterialSelector.Name = "aecMaterialSelector";
			// 
			// lblLineProps
			// 
			resources.ApplyResources(this.lblLineProps, "lblLineProperties");
			this.lblLineProps.Name = "lblLineProperties";
			// 
			// prvLineProperties
			// 
			this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
			this.prvLineProperties.Name = "prvLineProperties";
			this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.prvLineProperties_PropertiesChanged);
			// 
			// textureTransformSelector
			// 
			resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
			this.textureTransformSelector.Name = "textureTransformSelector";
			this.textureTransformSelector.TextureTransform = null;
			// 
			// CeilingPropertiesPage
			// 
			this.Controls.Add(this.grpRepresentation);
			this.Controls.Add(this.grpDimensions);
			this.Name = "CeilingPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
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
