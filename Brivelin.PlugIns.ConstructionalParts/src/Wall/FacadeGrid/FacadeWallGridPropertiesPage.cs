/*
 * Property page for a facade wall grid: a surface grid control plus a group with cell colour,
 * outer material and texture transform selectors. Controls are created at construction or, for a
 * pre-initialized page, only in PostInitialize, which has to run before use. OnInitDialogPage
 * binds the FacadeWallGridProperties. UpdateDialogData copies grid values and cell colour in
 * either direction, guarded by updatingDialogData against re-entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Structures;
using Brivelin.CyAEC.Elements.Grids;
using Brivelin.CyAEC.Elements.Wall.FacadeGrid;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.PlugIns.ConstructionalParts.Wall.FacadeGrid
{
	public class FacadeWallGridPropertiesPage : CyUserDialogPage
	{
		private System.ComponentModel.IContainer components;

		public FacadeWallGridPropertiesPage() : this(false)
		{
		}

		public FacadeWallGridPropertiesPage(bool preInitialize)
		{
			// Pre-initialization reads only the page size and title from resources and leaves
			// control creation to PostInitialize.
			if (preInitialize)
			{
				preInitialized = true;

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FacadeWallGridPropertiesPage));
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else 
			{
				InitializeComponent();
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Controls
		private SurfaceGridControl surfaceGridControl;
		private AECMaterialSelector aecOuterMaterialSelector;
		private TextureTransformSelector outerTextureTransformSelector;
		private System.Windows.Forms.GroupBox grpMaterial;
		private System.Windows.Forms.Label lblColor;
		private ColorSelector colColor;
		#endregion

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Set while the controls are filled, so UpdateDialogData ignores change events raised
			// in the meantime.
			updatingDialogData = true;

			FacadeWallGridProperties props = Data as FacadeWallGridProperties;

			if (props == null)
			{
				return;
			}

			this.surfaceGridControl.Props = props;

			// Only the first material and the first texture transform are shown, and only when
			// their lists are non-empty.
			if (props.Materials.Count > 0)
				this.aecOuterMaterialSelector.InitializeSelection(props.Materials, 0);

			if (props.TextureTransformList.Count > 0)
				this.outerTextureTransformSelector.TextureTransform = props.TextureTransformList[0];

			this.updatingDialogData = false;

			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// Fills the dialog with data and vice versa.
		/// </summary>
		/// <param name="updateDialogData">Flag to indicate the direction of the data transfer.</param>
		/// <returns>The enum indicates what is changed during the data transfer.</returns>
		protected override UpdateDialogDataResult UpdateDialogData (Boolean updateDialogData)
		{
			// A transfer already in progress makes this return Nothing, which stops recursion from
			// control events.
			if (updatingDialogData)
				return UpdateDialogDataResult.Nothing;

			FacadeWallGridProperties props = Data as FacadeWallGridProperties;

			if (props == null)  
				return UpdateDialogDataResult.Error;

			UpdateDialogDataResult result = UpdateDialogDataResult.DialogAll;
			updatingDialogData = true;

			try
			{
				// True copies controls to data and false copies data to controls. The grid control
				// receives false in the first direction and true in the other.
				if (updateDialogData)
				{
					this.surfaceGridControl.UpdateDialog (false);
					props.CellColor = this.colColor.Color;

					result = UpdateDialogDataResult.DialogToData;
				}
				else
				{
					this.surfaceGridControl.UpdateDialog (true);
					this.colColor.Color = props.CellColor;

					result = UpdateDialogDataResult.DataToDialog;
				}
			}
			catch (Exception ex)
			{
				// After a logged exception the initial DialogAll is returned, because each branch
				// assigns its result last.
				Logging.Log (this, "UpdateDialogData", ex, LoggingType.Error);
			}
			finally
			{
				updatingDialogData = false;
			}

			return result;
		}

		/// <summary>
		/// Builds the grid control and the material group. Position, size and text come from
		/// resources, and the colour defaults to white before resources are applied.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FacadeWallGridPropertiesPage));
			this.surfaceGridControl = new SurfaceGridControl();
			this.aecOuterMaterialSelector = new AECMaterialSelector();
			this.outerTextureTransformSelector = new TextureTransformSelector();
			this.grpMaterial = new System.Windows.Forms.GroupBox();
			this.lblColor = new System.Windows.Forms.Label();
			this.colColor = new ColorSelector();
			((System.ComponentModel.ISupportInitialize)(this.aecOuterMaterialSelector)).BeginInit();
			this.grpMaterial.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// surfaceGridControl
			// 
			resources.ApplyResources(this.surfaceGridControl, "surfaceGridControl");
			this.surfaceGridControl.Name = "surfaceGridControl";
			this.surfaceGridControl.Props = null;
			// 
			// aecOuterMaterialSelector
			// 
			resources.ApplyResources(this.aecOuterMaterialSelector, "aecOuterMaterialSelector");
			this.aecOuterMaterialSelector.Name = "aecOuterMaterialSelector";
			// 
			// outerTextureTransformSelector
			// 
			resources.ApplyResources(this.outerTextureTransformSelector, "outerTextureTransformSelector");
			this.outerTextureTransformSelector.Name = "outerTextureTransformSelector";
			this.outerTextureTransformSelector.TextureTransform = null;
			// 
			// grpMaterial
			// 
			this.grpMaterial.Controls.Add(this.lblColor);
			this.grpMaterial.Controls.Add(this.colColor);
			this.grpMaterial.Controls.Add(this.aecOuterMaterialSelector);
			this.grpMaterial.Controls.Add(this.outerTextureTransformSelector);
			resources.ApplyResources(this.grpMaterial, "grpMaterial");
			this.grpMaterial.Name = "grpMaterial";
			this.grpMaterial.TabStop = false;
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// colColor
			// 
			this.colColor.Color = System.Drawing.Color.White;
			resources.ApplyResources(this.colColor, "colColor");
			this.colColor.Name = "colColor";
			// 
			// FacadeWallGridPropertiesPage
			// 
			this.Controls.Add(this.grpMaterial);
			this.Controls.Add(this.surfaceGridControl);
			this.Name = "FacadeWallGridPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.aecOuterMaterialSelector)).EndInit();
			this.grpMaterial.ResumeLayout(false);
			this.grpMaterial.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
