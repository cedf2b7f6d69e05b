/*
 * Builds the grid row properties page in code and labels its controls from the plug-in's resource
 * strings. Unlike the column page, its size group holds an extra-height editor and a height combo
 * box.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Grids
{
  public partial class GridRowElementPropertiesPage {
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
      this.lblExtraHeight = new System.Windows.Forms.Label();
      this.lblHeight = new System.Windows.Forms.Label();
      this.numExtraHeight = new NumericEditor();
      this.numHeight = new NumericEditor();
      this.numWidth = new NumericEditor();
      this.lblWidth = new System.Windows.Forms.Label();
      this.cboHeight = new System.Windows.Forms.ComboBox();
      this.chbResize = new System.Windows.Forms.CheckBox();
      this.chbIgnoreOpenings = new System.Windows.Forms.CheckBox();
      // The size group owns the labels, the three numeric editors, the height combo box and both
      // check boxes. The material label, the material selector and the texture selector sit
      // directly on the page.
      this.grpSize.Controls.AddRange(new Control[] { this.lblExtraHeight, this.lblHeight, this.numExtraHeight, this.numHeight, this.numWidth, this.lblWidth, this.cboHeight, this.chbResize, this.chbIgnoreOpenings });
      this.Controls.AddRange(new Control[] { this.grpSize, this.lblMaterial, this.cboMaterial, this.grpTextureTransform });
      this.grpSize.Text = ResourceHelper.GetString("grpSize");
      this.lblMaterial.Text = ResourceHelper.GetString("lblMaterial");
      this.lblExtraHeight.Text = ResourceHelper.GetString("lblExtraHeight");
      this.lblHeight.Text = ResourceHelper.GetString("lblHeight");
      this.lblWidth.Text = ResourceHelper.GetString("lblWidth");
      this.chbResize.Text = ResourceHelper.GetString("chbResize");
      this.chbIgnoreOpenings.Text = ResourceHelper.GetString("chbIgnoreOpenings");
      // The page title comes from its own resource key; the editors, the combo box and the
      // selectors get no text here.
      this.Text = ResourceHelper.GetString("strGridRowElementPropertiesPage");
      this.ResumeLayout(false);
    }
  }
}
