namespace Brivelin.PlugIns.SolarPlants
{
   partial class SolarResultPlantPage
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarResultPlantPage));
         this.grpPlantSection = new System.Windows.Forms.GroupBox();
         this.lblSectionPower = new System.Windows.Forms.Label();
         this.numSectionPower = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblNumberOfModules = new System.Windows.Forms.Label();
         this.numNumberOfModules = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblPeakPower = new System.Windows.Forms.Label();
         this.numPeakPower = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numArea = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblHeight = new System.Windows.Forms.Label();
         this.lblArea = new System.Windows.Forms.Label();
         this.lblWidth = new System.Windows.Forms.Label();
         this.grpEffectiveYield = new System.Windows.Forms.GroupBox();
         this.lblSystemLosses = new System.Windows.Forms.Label();
         this.lblEffectivity = new System.Windows.Forms.Label();
         this.lblAzimuth = new System.Windows.Forms.Label();
         this.lblSlope = new System.Windows.Forms.Label();
         this.numSystemLosses = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numEffectivity = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numAzimuth = new Brivelin.CyGUI.Controls.NumericEditor();
         this.numSlope = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblYieldUnit = new System.Windows.Forms.Label();
         this.numEffectiveYield = new Brivelin.CyGUI.Controls.NumericEditor();
         this.lblEffectiveYield = new System.Windows.Forms.Label();
         this.cboPlantSection = new System.Windows.Forms.ComboBox();
         this.lblPlantSection = new System.Windows.Forms.Label();
         this.grpPlantSection.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numSectionPower)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numNumberOfModules)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
         this.grpEffectiveYield.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numSystemLosses)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numEffectivity)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numAzimuth)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numSlope)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.numEffectiveYield)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // grpPlantSection
         // 
         this.grpPlantSection.Controls.Add(this.lblSectionPower);
         this.grpPlantSection.Controls.Add(this.numSectionPower);
         this.grpPlantSection.Controls.Add(this.lblNumberOfModules);
         this.grpPlantSection.Controls.Add(this.numNumberOfModules);
         this.grpPlantSection.Controls.Add(this.lblPeakPower);
         this.grpPlantSection.Controls.Add(this.numPeakPower);
         this.grpPlantSection.Controls.Add(this.numHeight);
         this.grpPlantSection.Controls.Add(this.numWidth);
         this.grpPlantSection.Controls.Add(this.numArea);
         this.grpPlantSection.Controls.Add(this.lblHeight);
         this.grpPlantSection.Controls.Add(this.lblArea);
         this.grpPlantSection.Controls.Add(this.lblWidth);
         resources.ApplyResources(this.grpPlantSection, "grpPlantSection");
         this.grpPlantSection.Name = "grpPlantSection";
         this.grpPlantSection.TabStop = false;
         // 
         // lblSectionPower
         // 
         resources.ApplyResources(this.lblSectionPower, "lblSectionPower");
         this.lblSectionPower.Name = "lblSectionPower";
         // 
         // numSectionPower
         // 
         this.numSectionPower.BackColor = System.Drawing.Color.Transparent;
         this.numSectionPower.Editable = false;
         resources.ApplyResources(this.numSectionPower, "numSectionPower");
         this.numSectionPower.MaxValue = 10000000D;
         this.numSectionPower.Name = "numSectionPower";
         this.numSectionPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Power;
         // 
         // lblNumberOfModules
         // 
         resources.ApplyResources(this.lblNumberOfModules, "lblNumberOfModules");
         this.lblNumberOfModules.Name = "lblNumberOfModules";
         // 
         // numNumberOfModules
         // 
         this.numNumberOfModules.BackColor = System.Drawing.Color.Transparent;
         this.numNumberOfModules.Editable = false;
         resources.ApplyResources(this.numNumberOfModules, "numNumberOfModules");
         this.numNumberOfModules.MaxValue = 100000D;
         this.numNumberOfModules.Name = "numNumberOfModules";
         // 
         // lblPeakPower
         // 
         resources.ApplyResources(this.lblPeakPower, "lblPeakPower");
         this.lblPeakPower.Name = "lblPeakPower";
         // 
         // numPeakPower
         // 
         this.numPeakPower.BackColor = System.Drawing.Color.Transparent;
         this.numPeakPower.Editable = false;
         resources.ApplyResources(this.numPeakPower, "numPeakPower");
         this.numPeakPower.MaxValue = 10000D;
         this.numPeakPower.Name = "numPeakPower";
         this.numPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Power;
         // 
         // numHeight
         // 
         this.numHeight.BackColor = System.Drawing.Color.Transparent;
         this.numHeight.Editable = false;
         resources.ApplyResources(this.numHeight, "numHeight");
         this.numHeight.Name = "numHeight";
         this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
         // 
         // numWidth
         // 
         this.numWidth.BackColor = System.Drawing.Color.Transparent;
         this.numWidth.Editable = false;
         resources.ApplyResources(this.numWidth, "numWidth");
         this.numWidth.Name = "numWidth";
         this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
         // 
         // numArea
         // 
         this.numArea.BackColor = System.Drawing.Color.Transparent;
         this.numArea.Editable = false;
         resources.ApplyResources(this.numArea, "numArea");
         this.numArea.Name = "numArea";
         this.numArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Area;
         // 
         // lblHeight
         // 
         resources.ApplyResources(this.lblHeight, "lblHeight");
         this.lblHeight.Name = "lblHeight";
         // 
         // lblArea
         // 
         resources.ApplyResources(this.lblArea, "lblArea");
         this.lblArea.Name = "lblArea";
         // 
         // lblWidth
         // 
         resources.ApplyResources(this.lblWidth, "lblWidth");
         this.lblWidth.Name = "lblWidth";
         // 
         // grpEffectiveYield
         // 
         this.grpEffectiveYield.Controls.Add(this.lblSystemLosses);
         this.grpEffectiveYield.Controls.Add(this.lblEffectivity);
         this.grpEffectiveYield.Controls.Add(this.lblAzimuth);
         this.grpEffectiveYield.Controls.Add(this.lblSlope);
         this.grpEffectiveYield.Controls.Add(this.numSystemLosses);
         this.grpEffectiveYield.Controls.Add(this.numEffectivity);
         this.grpEffectiveYield.Controls.Add(this.numAzimuth);
         this.grpEffectiveYield.Controls.Add(this.numSlope);
         this.grpEffectiveYield.Controls.Add(this.lblYieldUnit);
         this.grpEffectiveYield.Controls.Add(this.numEffectiveYield);
         this.grpEffectiveYield.Controls.Add(this.lblEffectiveYield);
         resources.ApplyResources(this.grpEffectiveYield, "grpEffectiveYield");
         this.grpEffectiveYield.Name = "grpEffectiveYield";
         this.grpEffectiveYield.TabStop = false;
         // 
         // lblSystemLosses
         // 
         resources.ApplyResources(this.lblSystemLosses, "lblSystemLosses");
         this.lblSystemLosses.Name = "lblSystemLosses";
         // 
         // lblEffectivity
         // 
         resources.ApplyResources(this.lblEffectivity, "lblEffectivity");
         this.lblEffectivity.Name = "lblEffectivity";
         // 
         // lblAzimuth
         // 
         resources.ApplyResources(this.lblAzimuth, "lblAzimuth");
         this.lblAzimuth.Name = "lblAzimuth";
         // 
         // lblSlope
         // 
         resources.ApplyResources(this.lblSlope, "lblSlope");
         this.lblSlope.Name = "lblSlope";
         // 
         // numSystemLosses
         // 
         this.numSystemLosses.BackColor = System.Drawing.Color.Transparent;
         this.numSystemLosses.Editable = false;
         resources.ApplyResources(this.numSystemLosses, "numSystemLosses");
         this.numSystemLosses.Name = "numSystemLosses";
         this.numSystemLosses.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
         // 
         // numEffectivity
         // 
         this.numEffectivity.BackColor = System.Drawing.Color.Transparent;
         this.numEffectivity.Editable = false;
         resources.ApplyResources(this.numEffectivity, "numEffectivity");
         this.numEffectivity.Name = "numEffectivity";
         this.numEffectivity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percent;
         // 
         // numAzimuth
         // 
         this.numAzimuth.BackColor = System.Drawing.Color.Transparent;
         this.numAzimuth.Editable = false;
         resources.ApplyResources(this.numAzimuth, "numAzimuth");
         this.numAzimuth.MaxValue = 3.1415926535897931D;
         this.numAzimuth.Name = "numAzimuth";
         this.numAzimuth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
         // 
         // numSlope
         // 
         this.numSlope.BackColor = System.Drawing.Color.Transparent;
         this.numSlope.Editable = false;
         resources.ApplyResources(this.numSlope, "numSlope");
         this.numSlope.MaxValue = 1.5707963267948966D;
         this.numSlope.MinValue = -1.5707963267948966D;
         this.numSlope.Name = "numSlope";
         this.numSlope.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
         // 
         // lblYieldUnit
         // 
         resources.ApplyResources(this.lblYieldUnit, "lblYieldUnit");
         this.lblYieldUnit.Name = "lblYieldUnit";
         // 
         // numEffectiveYield
         // 
         this.numEffectiveYield.BackColor = System.Drawing.Color.Transparent;
         this.numEffectiveYield.Editable = false;
         resources.ApplyResources(this.numEffectiveYield, "numEffectiveYield");
         this.numEffectiveYield.MaxValue = 10000000D;
         this.numEffectiveYield.Name = "numEffectiveYield";
         this.numEffectiveYield.ValueType = Brivelin.CyGUI.Controls.NumericValueType.ElectricityConsumption;
         // 
         // lblEffectiveYield
         // 
         resources.ApplyResources(this.lblEffectiveYield, "lblEffectiveYield");
         this.lblEffectiveYield.Name = "lblEffectiveYield";
         // 
         // cboPlantSection
         // 
         this.cboPlantSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cboPlantSection.FormattingEnabled = true;
         resources.ApplyResources(this.cboPlantSection, "cboPlantSection");
         this.cboPlantSection.Name = "cboPlantSection";
         // 
         // lblPlantSection
         // 
         resources.ApplyResources(this.lblPlantSection, "lblPlantSection");
         this.lblPlantSection.Name = "lblPlantSection";
         // 
         // SolarResultPlantPage
         // 
         this.Controls.Add(this.lblPlantSection);
         this.Controls.Add(this.cboPlantSection);
         this.Controls.Add(this.grpEffectiveYield);
         this.Controls.Add(this.grpPlantSection);
         this.Name = "SolarResultPlantPage";
         resources.ApplyResources(this, "$this");
         this.grpPlantSection.ResumeLayout(false);
         this.grpPlantSection.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numSectionPower)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numNumberOfModules)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
         this.grpEffectiveYield.ResumeLayout(false);
         this.grpEffectiveYield.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.numSystemLosses)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numEffectivity)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numAzimuth)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numSlope)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.numEffectiveYield)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      private System.Windows.Forms.GroupBox grpPlantSection;
      private System.Windows.Forms.Label lblSectionPower;
      private Brivelin.CyGUI.Controls.NumericEditor numSectionPower;
      private System.Windows.Forms.Label lblNumberOfModules;
      private Brivelin.CyGUI.Controls.NumericEditor numNumberOfModules;
      private System.Windows.Forms.Label lblPeakPower;
      private Brivelin.CyGUI.Controls.NumericEditor numPeakPower;
      private Brivelin.CyGUI.Controls.NumericEditor numHeight;
      private Brivelin.CyGUI.Controls.NumericEditor numWidth;
      private Brivelin.CyGUI.Controls.NumericEditor numArea;
      private System.Windows.Forms.Label lblHeight;
      private System.Windows.Forms.Label lblArea;
      private System.Windows.Forms.Label lblWidth;
      private System.Windows.Forms.GroupBox grpEffectiveYield;
      private System.Windows.Forms.Label lblSystemLosses;
      private System.Windows.Forms.Label lblEffectivity;
      private System.Windows.Forms.Label lblAzimuth;
      private System.Windows.Forms.Label lblSlope;
      private Brivelin.CyGUI.Controls.NumericEditor numSystemLosses;
      private Brivelin.CyGUI.Controls.NumericEditor numEffectivity;
      private Brivelin.CyGUI.Controls.NumericEditor numAzimuth;
      private Brivelin.CyGUI.Controls.NumericEditor numSlope;
      private System.Windows.Forms.Label lblYieldUnit;
      private Brivelin.CyGUI.Controls.NumericEditor numEffectiveYield;
      private System.Windows.Forms.Label lblEffectiveYield;
      private System.Windows.Forms.ComboBox cboPlantSection;
      private System.Windows.Forms.Label lblPlantSection;

      #endregion
   }
}
