/*
 * Builds the grid column properties page in code and labels its controls from the plug-in's
 * resource strings. Unlike the row page, its size group holds an extra-width editor and a width
 * combo box.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Grids
{
  public partial class GridColumnElementPropertiesPage {
    /// <summary>
    /// Builds the page's controls (the size group with its editors, the material and texture
    /// selectors) and takes their texts from the strings of the plug-in.
    /// </summary>
    private void _fillControlsFromResources() {
      // Layout is suspended while the controls are created and added, and resumed at the end
      // without an immediate layout pass.
      this.SuspendLayout();
      this.grpSize = new System.Windows.Forms.GroupBox();
      this.lblMaterial = new System.Windows.Forms.Label();
      this.cboMaterial = new AECMaterialDynamicSelector();
      this.grpTextureTransform = new TextureTransformSelector();
      this.chbResize = new System.Windows.Forms.CheckBox();
      this.lblExtraHeight = new System.Windows.Forms.Label();
      this.chbIgnoreOpenings = new System.Windows.Forms.CheckBox();
      this.lblHeight = new System.Windows.Forms.Label();
      this.numExtraWidth = new NumericEditor();
      this.numWidth = new NumericEditor();
      this.numHeight = new NumericEditor();
      this.lblWidth = new System.Windows.Forms.Label();
      this.cboWidth = new System.Windows.Forms.ComboBox();
      // The size group owns the check boxes, the labels, the three numeric editors and the width
      // combo box. The material label, the material selector and the texture selector sit directly
      // on the page.
      this.grpSize.Controls.AddRange(new Control[] { this.chbResize, this.lblExtraHeight, this.chbIgnoreOpenings, this.lblHeight, this.numExtraWidth, this.numWidth, this.numHeight, this.lblWidth, this.cboWidth });
      this.Controls.AddRange(new Control[] { this.grpSize, this.lblMaterial, this.cboMaterial, this.grpTextureTransform });
      this.grpSize.Text = ResourceHelper.GetString("grpSize");
      this.lblMaterial.Text = ResourceHelper.GetString("lblMaterial");
      this.chbResize.Text = ResourceHelper.GetString("chbResize");
      this.lblExtraHeight.Text = ResourceHelper.GetString("lblExtraHeight");
      this.chbIgnoreOpenings.Text = ResourceHelper.GetString("chbIgnoreOpenings");
      this.lblHeight.Text = ResourceHelper.GetString("lblHeight");
      this.lblWidth.Text = ResourceHelper.GetString("lblWidth");
      // The page title comes from its own resource key; the editors, the combo box and the
      // selectors get no text here.
      this.Text = ResourceHelper.GetString("strGridColumnElementPropertiesPage");
      this.ResumeLayout(false);
    }
  }
}
