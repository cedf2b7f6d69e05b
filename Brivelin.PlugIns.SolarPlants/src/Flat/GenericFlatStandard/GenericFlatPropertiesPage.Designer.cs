namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
{
	partial class GenericFlatPropertiesPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericFlatPropertiesPage));
            this.lblPeakPower = new System.Windows.Forms.Label();
            this.catalogFileSelector = new CyGUI.Controls.CatalogFileSelector();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnPDF = new CyGUI.Controls.PdfChunkButton();
            this.numPeakPower = new CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            this.edtDepth = new CyGUI.Controls.NumericEditor();
            this.edtHeight = new CyGUI.Controls.NumericEditor();
            this.edtWidth = new CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpElement = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numDistanceBetween = new CyGUI.Controls.NumericEditor();
            this.lbDistanceBetween = new System.Windows.Forms.Label();
            this.cboMounting = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbStand = new System.Windows.Forms.Label();
            this.cboStand = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.lblProfileH = new System.Windows.Forms.Label();
            this.cboProfileH = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.boxStand = new System.Windows.Forms.GroupBox();
            this.cBStandBetweenModul = new System.Windows.Forms.CheckBox();
            this.numStandDistance = new CyGUI.Controls.NumericEditor();
            this.lbStandDistance = new System.Windows.Forms.Label();
            this.boxProfil = new System.Windows.Forms.GroupBox();
            this.numFieldX = new CyGUI.Controls.NumericEditor();
            this.lbFieldX = new System.Windows.Forms.Label();
            this.numFieldY = new CyGUI.Controls.NumericEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.boxFieldSize = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbShaddowDistAuto = new System.Windows.Forms.CheckBox();
            this.numProjHeight = new CyGUI.Controls.NumericEditor();
            this.lbProjHeight = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkOt = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboEndClamps = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.lblClamps = new System.Windows.Forms.Label();
            this.cboMidClamps = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.edtSolarPlantName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.grpElement.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceBetween)).BeginInit();
            this.boxStand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStandDistance)).BeginInit();
            this.boxProfil.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFieldX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFieldY)).BeginInit();
            this.boxFieldSize.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProjHeight)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPeakPower
            // 
            resources.ApplyResources(this.lblPeakPower, "lblPeakPower");
            this.lblPeakPower.Name = "lblPeakPower";
            // 
            // catalogFileSelector
            // 
            this.catalogFileSelector.Category = CyGUI.Controls.CatalogCategoryType.PdModul;
            this.catalogFileSelector.DisplayFilter = null;
            resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
            this.catalogFileSelector.Name = "catalogFileSelector";
            this.catalogFileSelector.SplitButton = false;
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            // 
            // btnPDF
            // 
            resources.ApplyResources(this.btnPDF, "btnPDF");
            this.btnPDF.Name = "btnPDF";
            // 
            // numPeakPower
            // 
            this.numPeakPower.BackColor = System.Drawing.Color.Transparent;
            this.numPeakPower.Editable = false;
            this.numPeakPower.LabelWidth = 40;
            resources.ApplyResources(this.numPeakPower, "numPeakPower");
            this.numPeakPower.MaxValue = 10000D;
            this.numPeakPower.Name = "numPeakPower";
            this.numPeakPower.ValueType = CyGUI.Controls.NumericValueType.SolarPeakPower;
            // 
            // lblDepth
            // 
            resources.ApplyResources(this.lblDepth, "lblDepth");
            this.lblDepth.Name = "lblDepth";
            // 
            // edtDepth
            // 
            this.edtDepth.BackColor = System.Drawing.Color.Transparent;
            this.edtDepth.Editable = false;
            this.edtDepth.LabelWidth = 40;
            resources.ApplyResources(this.edtDepth, "edtDepth");
            this.edtDepth.Name = "edtDepth";
            this.edtDepth.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.Editable = false;
            this.edtHeight.LabelWidth = 40;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.Editable = false;
            this.edtWidth.LabelWidth = 40;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // grpElement
            // 
            this.grpElement.Controls.Add(this.lblDepth);
            this.grpElement.Controls.Add(this.lblPeakPower);
            this.grpElement.Controls.Add(this.edtDepth);
            this.grpElement.Controls.Add(this.numPeakPower);
            this.grpElement.Controls.Add(this.edtHeight);
            this.grpElement.Controls.Add(this.catalogFileSelector);
            this.grpElement.Controls.Add(this.edtWidth);
            this.grpElement.Controls.Add(this.lblFile);
            this.grpElement.Controls.Add(this.lblHeight);
            this.grpElement.Controls.Add(this.btnPDF);
            this.grpElement.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpElement, "grpElement");
            this.grpElement.Name = "grpElement";
            this.grpElement.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numDistanceBetween);
            this.groupBox1.Controls.Add(this.lbDistanceBetween);
            this.groupBox1.Controls.Add(this.cboMounting);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numDistanceBetween
            // 
            this.numDistanceBetween.BackColor = System.Drawing.Color.Transparent;
            this.numDistanceBetween.LabelWidth = 24;
            resources.ApplyResources(this.numDistanceBetween, "numDistanceBetween");
            this.numDistanceBetween.Name = "numDistanceBetween";
            this.numDistanceBetween.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // lbDistanceBetween
            // 
            resources.ApplyResources(this.lbDistanceBetween, "lbDistanceBetween");
            this.lbDistanceBetween.Name = "lbDistanceBetween";
            // 
            // cboMounting
            // 
            this.cboMounting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMounting.FormattingEnabled = true;
            this.cboMounting.Items.AddRange(new object[] {
            resources.GetString("cboMounting.Items"),
            resources.GetString("cboMounting.Items1")});
            resources.ApplyResources(this.cboMounting, "cboMounting");
            this.cboMounting.Name = "cboMounting";
            this.cboMounting.SelectedIndexChanged += new System.EventHandler(this.ComboBoxChanged_UpdatingDialog);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbStand
            // 
            resources.ApplyResources(this.lbStand, "lbStand");
            this.lbStand.Name = "lbStand";
            // 
            // cboStand
            // 
            this.cboStand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStand.FormattingEnabled = true;
            this.cboStand.Items.AddRange(new object[] {
            resources.GetString("cboStand.Items"),
            resources.GetString("cboStand.Items1"),
            resources.GetString("cboStand.Items2")});
            resources.ApplyResources(this.cboStand, "cboStand");
            this.cboStand.Name = "cboStand";
            this.cboStand.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRightSide_SelectedIndexChanged);
            // 
            // lblProfileH
            // 
            resources.ApplyResources(this.lblProfileH, "lblProfileH");
            this.lblProfileH.Name = "lblProfileH";
            // 
            // cboProfileH
            // 
            this.cboProfileH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProfileH.FormattingEnabled = true;
            this.cboProfileH.Items.AddRange(new object[] {
            resources.GetString("cboProfileH.Items"),
            resources.GetString("cboProfileH.Items1")});
            resources.ApplyResources(this.cboProfileH, "cboProfileH");
            this.cboProfileH.Name = "cboProfileH";
            // 
            // boxStand
            // 
            this.boxStand.Controls.Add(this.cBStandBetweenModul);
            this.boxStand.Controls.Add(this.numStandDistance);
            this.boxStand.Controls.Add(this.lbStandDistance);
            this.boxStand.Controls.Add(this.lbStand);
            this.boxStand.Controls.Add(this.cboStand);
            resources.ApplyResources(this.boxStand, "boxStand");
            this.boxStand.Name = "boxStand";
            this.boxStand.TabStop = false;
            // 
            // cBStandBetweenModul
            // 
            resources.ApplyResources(this.cBStandBetweenModul, "cBStandBetweenModul");
            this.cBStandBetweenModul.Name = "cBStandBetweenModul";
            this.cBStandBetweenModul.UseVisualStyleBackColor = true;
            this.cBStandBetweenModul.CheckedChanged += new System.EventHandler(this.CbCheckBoxLRS_CheckedChanged);
            // 
            // numStandDistance
            // 
            this.numStandDistance.BackColor = System.Drawing.Color.Transparent;
            this.numStandDistance.LabelWidth = 24;
            resources.ApplyResources(this.numStandDistance, "numStandDistance");
            this.numStandDistance.Name = "numStandDistance";
            this.numStandDistance.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            this.numStandDistance.ValueChanged += new System.EventHandler(this.numStandDistanceRightSide_ValueChanged);
            // 
            // lbStandDistance
            // 
            resources.ApplyResources(this.lbStandDistance, "lbStandDistance");
            this.lbStandDistance.Name = "lbStandDistance";
            // 
            // boxProfil
            // 
            this.boxProfil.Controls.Add(this.lblProfileH);
            this.boxProfil.Controls.Add(this.cboProfileH);
            resources.ApplyResources(this.boxProfil, "boxProfil");
            this.boxProfil.Name = "boxProfil";
            this.boxProfil.TabStop = false;
            // 
            // numFieldX
            // 
            this.numFieldX.BackColor = System.Drawing.Color.Transparent;
            this.numFieldX.Editable = false;
            this.numFieldX.LabelWidth = 24;
            resources.ApplyResources(this.numFieldX, "numFieldX");
            this.numFieldX.Name = "numFieldX";
            this.numFieldX.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // lbFieldX
            // 
            resources.ApplyResources(this.lbFieldX, "lbFieldX");
            this.lbFieldX.Name = "lbFieldX";
            // 
            // numFieldY
            // 
            this.numFieldY.BackColor = System.Drawing.Color.Transparent;
            this.numFieldY.Editable = false;
            this.numFieldY.LabelWidth = 24;
            resources.ApplyResources(this.numFieldY, "numFieldY");
            this.numFieldY.Name = "numFieldY";
            this.numFieldY.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // boxFieldSize
            // 
            this.boxFieldSize.Controls.Add(this.numFieldY);
            this.boxFieldSize.Controls.Add(this.numFieldX);
            this.boxFieldSize.Controls.Add(this.label3);
            this.boxFieldSize.Controls.Add(this.lbFieldX);
            resources.ApplyResources(this.boxFieldSize, "boxFieldSize");
            this.boxFieldSize.Name = "boxFieldSize";
            this.boxFieldSize.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbShaddowDistAuto);
            this.groupBox2.Controls.Add(this.numProjHeight);
            this.groupBox2.Controls.Add(this.lbProjHeight);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cbShaddowDistAuto
            // 
            resources.ApplyResources(this.cbShaddowDistAuto, "cbShaddowDistAuto");
            this.cbShaddowDistAuto.Name = "cbShaddowDistAuto";
            this.cbShaddowDistAuto.UseVisualStyleBackColor = true;
            // 
            // numProjHeight
            // 
            this.numProjHeight.BackColor = System.Drawing.Color.Transparent;
            this.numProjHeight.Editable = false;
            this.numProjHeight.LabelWidth = 24;
            resources.ApplyResources(this.numProjHeight, "numProjHeight");
            this.numProjHeight.Name = "numProjHeight";
            this.numProjHeight.ValueType = CyGUI.Controls.NumericValueType.BuildingLength;
            // 
            // lbProjHeight
            // 
            resources.ApplyResources(this.lbProjHeight, "lbProjHeight");
            this.lbProjHeight.Name = "lbProjHeight";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkOt);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.cboEndClamps);
            this.groupBox3.Controls.Add(this.lblClamps);
            this.groupBox3.Controls.Add(this.cboMidClamps);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chkOt
            // 
            resources.ApplyResources(this.chkOt, "chkOt");
            this.chkOt.Name = "chkOt";
            this.chkOt.UseVisualStyleBackColor = true;
            this.chkOt.CheckedChanged += new System.EventHandler(this.validEvent);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboEndClamps
            // 
            this.cboEndClamps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEndClamps.FormattingEnabled = true;
            resources.ApplyResources(this.cboEndClamps, "cboEndClamps");
            this.cboEndClamps.Name = "cboEndClamps";
            this.cboEndClamps.SelectedIndexChanged += new System.EventHandler(this.ComboMidClampsIndexChange);
            // 
            // lblClamps
            // 
            resources.ApplyResources(this.lblClamps, "lblClamps");
            this.lblClamps.Name = "lblClamps";
            // 
            // cboMidClamps
            // 
            this.cboMidClamps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMidClamps.FormattingEnabled = true;
            resources.ApplyResources(this.cboMidClamps, "cboMidClamps");
            this.cboMidClamps.Name = "cboMidClamps";
            // 
            // edtSolarPlantName
            // 
            resources.ApplyResources(this.edtSolarPlantName, "edtSolarPlantName");
            this.edtSolarPlantName.Name = "edtSolarPlantName";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.edtSolarPlantName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.boxFieldSize);
            this.Controls.Add(this.boxProfil);
            this.Controls.Add(this.boxStand);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpElement);
            this.Name = "GenericFlatPropertiesPage";
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.grpElement.ResumeLayout(false);
            this.grpElement.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceBetween)).EndInit();
            this.boxStand.ResumeLayout(false);
            this.boxStand.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numStandDistance)).EndInit();
            this.boxProfil.ResumeLayout(false);
            this.boxProfil.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFieldX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFieldY)).EndInit();
            this.boxFieldSize.ResumeLayout(false);
            this.boxFieldSize.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProjHeight)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion


        private System.Windows.Forms.Label lblPeakPower;
		private CyGUI.Controls.CatalogFileSelector catalogFileSelector;
		private System.Windows.Forms.Label lblFile;
		private CyGUI.Controls.PdfChunkButton btnPDF;
		private CyGUI.Controls.NumericEditor numPeakPower;
		private System.Windows.Forms.Label lblDepth;
		private CyGUI.Controls.NumericEditor edtDepth;
		private CyGUI.Controls.NumericEditor edtHeight;
		private CyGUI.Controls.NumericEditor edtWidth;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.GroupBox grpElement;
        private System.Windows.Forms.GroupBox groupBox1;
        private CyGUI.Controls.UniqueStringObjectComboBox cboMounting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbStand;
        private CyGUI.Controls.UniqueStringObjectComboBox cboStand;
        private System.Windows.Forms.Label lblProfileH;
        private CyGUI.Controls.UniqueStringObjectComboBox cboProfileH;
        private System.Windows.Forms.GroupBox boxStand;
        private System.Windows.Forms.CheckBox cBStandBetweenModul;
        private CyGUI.Controls.NumericEditor numStandDistance;
        private System.Windows.Forms.Label lbStandDistance;
        private System.Windows.Forms.GroupBox boxProfil;
        private CyGUI.Controls.NumericEditor numFieldX;
        private System.Windows.Forms.Label lbFieldX;
        private CyGUI.Controls.NumericEditor numFieldY;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox boxFieldSize;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbShaddowDistAuto;
        private CyGUI.Controls.NumericEditor numProjHeight;
        private System.Windows.Forms.Label lbProjHeight;
        private CyGUI.Controls.NumericEditor numDistanceBetween;
        private System.Windows.Forms.Label lbDistanceBetween;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkOt;
        private System.Windows.Forms.Label label2;
        private CyGUI.Controls.UniqueStringObjectComboBox cboEndClamps;
        private System.Windows.Forms.Label lblClamps;
        private CyGUI.Controls.UniqueStringObjectComboBox cboMidClamps;
		private System.Windows.Forms.TextBox edtSolarPlantName;
		private System.Windows.Forms.Label label4;

    }
}
