namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    using System.Windows.Forms;

    using Brivelin.CyCore.Graphics3D;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyAEC.Materials;

    public partial class StripFoundationPropertiesPage
    {
        /// <summary>
        /// Builds the page's controls: the dimensions group (thickness, height, level) and the
        /// representation group (line properties, material, texture).
        /// </summary>
        private void T()
        {
            this.SuspendLayout();
            this.grpDimensions = new GroupBox();
            this.edtThickness = new NumericEditor();
            this.lblThichness = new Label();
            this.edtHeight = new NumericEditor();
            this.edtLevel = new NumericEditor();
            this.lblHeight = new Label();
            this.lblLevel = new Label();
            this.grpRepresentation = new GroupBox();
            this.lblLineProperties = new Label();
            this.linePropertiesPreview = new LinePropertiesPreview();
            this.cboMaterial = new AECMaterialSelector();
            this.textureTransformSelector = new TextureTransformSelector();
            this.grpDimensions.Controls.AddRange(new Control[] { this.lblThichness, this.edtThickness, this.lblHeight, this.edtHeight, this.lblLevel, this.edtLevel });
            this.grpRepresentation.Controls.AddRange(new Control[] { this.lblLineProperties, this.linePropertiesPreview, this.cboMaterial, this.textureTransformSelector });
            this.Controls.AddRange(new Control[] { this.grpDimensions, this.grpRepresentation });
            this.grpDimensions.Text = ResourceHelper.GetString("grpDimensions");
            this.grpRepresentation.Text = ResourceHelper.GetString("grpRepresentation");
            this.lblThichness.Text = ResourceHelper.GetString("lblThichness");
            this.lblHeight.Text = ResourceHelper.GetString("lblHeight");
            this.lblLevel.Text = ResourceHelper.GetString("lblLevel");
            this.lblLineProperties.Text = ResourceHelper.GetString("lblLineProperties");
            this.Text = ResourceHelper.GetString("strStripFoundationPropertiesPage");
            this.ResumeLayout(false);
        }
    }
}
