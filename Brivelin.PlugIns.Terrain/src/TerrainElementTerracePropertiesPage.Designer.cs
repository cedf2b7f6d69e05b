namespace Brivelin.Plugins.Terrain
{
	partial class TerrainElementTerracePropertiesPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerrainElementTerracePropertiesPage));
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
            ((System.ComponentModel.ISupportInitialize)(this.grpRepresentation)).BeginInit();
            this.grpRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpProperties)).BeginInit();
            this.grpProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeightBelowGround)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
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
            this.numVolume.MaxValue = 5E+09;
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
            this.numArea.MaxValue = 5E+09;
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
            this.numHeightBelowGround.MaxValue = 5E+09;
            this.numHeightBelowGround.Name = "numHeightBelowGround";
            this.numHeightBelowGround.ValueType = Brivelin.CyGUI.Controls.NumericValueType.AbsolutePosition;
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
            this.numHeight.MaxValue = 5E+09;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.AbsolutePosition;
            // 
            // TerrainElementTerracePropertiesPage
            // 
            this.Controls.Add(this.grpProperties);
            this.Controls.Add(this.grpRepresentation);
            this.Name = "TerrainElementTerracePropertiesPage";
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
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion

        private Infragistics.Win.Misc.UltraGroupBox grpRepresentation;
        private Brivelin.CyCore.Graphics2D.FillPropertiesPreview prvFillProperties;
        private System.Windows.Forms.Label lblFill;
        private System.Windows.Forms.Label lblLineProperties;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
        private System.Windows.Forms.Label lblMaterial;
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
        private Infragistics.Win.Misc.UltraGroupBox grpProperties;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblVolume;
        private Brivelin.CyGUI.Controls.NumericEditor numVolume;
        private System.Windows.Forms.Label lblArea;
        private Brivelin.CyGUI.Controls.NumericEditor numArea;
        private System.Windows.Forms.Label label2;
        private Brivelin.CyGUI.Controls.NumericEditor numHeightBelowGround;
        private System.Windows.Forms.Label label1;
        private Brivelin.CyGUI.Controls.NumericEditor numHeight;
	}
}
