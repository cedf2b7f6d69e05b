using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Views;
using Brivelin.CyCore.Data;
using Brivelin.CyPlugIn;

namespace Brivelin.PlugIns.SolarPlants
{
	public partial class SolarResultPropertiesPage : CyUserDialogPage
	{
	    #region [Private control access]
	    
	    private System.ComponentModel.IContainer components = null;
	    
		private GroupBox grpPlant;
		private NumericEditor numNumberOfModules;
		private NumericEditor numModuleArea;
		private Label lblNumberOfModules;
		private Label lblModuleArea;
		private GroupBox grpPower;
		private NumericEditor numEnergyPerYear;
		private NumericEditor numEnergyPerSquareMeter;
		private NumericEditor numPeakPowerPerSquareMeter;
		private NumericEditor numSumPeakPower;
		private Label lblEnergyPerYear;
		private Label lblEnergyPerSquareMeter;
		private Label lblPeakPowerPerSquareMeter;
		private Label lblSumPeakPower;
		private GroupBox grpYield;
		private NumericEditor numReimbursementAverage;
		private NumericEditor numReimbursementPerSquareMeter;
		private NumericEditor numReimbursementPerYear;
		private Label lblReimbursementAverage;
		private Label lblReimbursementPerSquareMeter;
		private Label lblReimbursementPerYear;
		private GroupBox grpSelfConsumption;
		private Label label1;
		private NumericEditor numReimbursement;
		private NumericEditor numSavedPriceOfPower;
		private Label lblSavedPriceOfPower;
		private Label lblReimbursement;
		private Label lblActualPriceOfPower;
		private NumericEditor numActualPriceOfPower;
		private NumericEditor numOwnConsumptionPercentage;
	    private GroupBox grpWidget;
	    private CheckBox chkShowSolarWidget;
	    
	    #endregion [Private control access]

		#region [Windows Form Designer generated code]

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarResultPropertiesPage));
			this.grpPlant = new System.Windows.Forms.GroupBox();
			this.numNumberOfModules = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numModuleArea = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblNumberOfModules = new System.Windows.Forms.Label();
			this.lblModuleArea = new System.Windows.Forms.Label();
			this.grpPower = new System.Windows.Forms.GroupBox();
			this.numEnergyPerYear = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numEnergyPerSquareMeter = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numPeakPowerPerSquareMeter = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numSumPeakPower = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblEnergyPerYear = new System.Windows.Forms.Label();
			this.lblEnergyPerSquareMeter = new System.Windows.Forms.Label();
			this.lblPeakPowerPerSquareMeter = new System.Windows.Forms.Label();
			this.lblSumPeakPower = new System.Windows.Forms.Label();
			this.grpYield = new System.Windows.Forms.GroupBox();
			this.numReimbursementAverage = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numReimbursementPerSquareMeter = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numReimbursementPerYear = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblReimbursementAverage = new System.Windows.Forms.Label();
			this.lblReimbursementPerSquareMeter = new System.Windows.Forms.Label();
			this.lblReimbursementPerYear = new System.Windows.Forms.Label();
			this.grpSelfConsumption = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numReimbursement = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numSavedPriceOfPower = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblSavedPriceOfPower = new System.Windows.Forms.Label();
			this.lblReimbursement = new System.Windows.Forms.Label();
			this.lblActualPriceOfPower = new System.Windows.Forms.Label();
			this.numActualPriceOfPower = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numOwnConsumptionPercentage = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpWidget = new System.Windows.Forms.GroupBox();
			this.chkShowSolarWidget = new System.Windows.Forms.CheckBox();
			this.grpPlant.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfModules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numModuleArea)).BeginInit();
			this.grpPower.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnergyPerYear)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnergyPerSquareMeter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPowerPerSquareMeter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSumPeakPower)).BeginInit();
			this.grpYield.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementAverage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementPerSquareMeter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementPerYear)).BeginInit();
			this.grpSelfConsumption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursement)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSavedPriceOfPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numActualPriceOfPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numOwnConsumptionPercentage)).BeginInit();
			this.grpWidget.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpPlant
			// 
			this.grpPlant.Controls.Add(this.numNumberOfModules);
			this.grpPlant.Controls.Add(this.numModuleArea);
			this.grpPlant.Controls.Add(this.lblNumberOfModules);
			this.grpPlant.Controls.Add(this.lblModuleArea);
			resources.ApplyResources(this.grpPlant, "grpPlant");
			this.grpPlant.Name = "grpPlant";
			this.grpPlant.TabStop = false;
			// 
			// numNumberOfModules
			// 
			this.numNumberOfModules.BackColor = System.Drawing.Color.Transparent;
			this.numNumberOfModules.Editable = false;
			resources.ApplyResources(this.numNumberOfModules, "numNumberOfModules");
			this.numNumberOfModules.MaxValue = 100000D;
			this.numNumberOfModules.Name = "numNumberOfModules";
			// 
			// numModuleArea
			// 
			this.numModuleArea.BackColor = System.Drawing.Color.Transparent;
			this.numModuleArea.Editable = false;
			resources.ApplyResources(this.numModuleArea, "numModuleArea");
			this.numModuleArea.MaxValue = 1000000D;
			this.numModuleArea.Name = "numModuleArea";
			this.numModuleArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Area;
			// 
			// lblNumberOfModules
			// 
			resources.ApplyResources(this.lblNumberOfModules, "lblNumberOfModules");
			this.lblNumberOfModules.Name = "lblNumberOfModules";
			// 
			// lblModuleArea
			// 
			resources.ApplyResources(this.lblModuleArea, "lblModuleArea");
			this.lblModuleArea.Name = "lblModuleArea";
			// 
			// grpPower
			// 
			this.grpPower.Controls.Add(this.numEnergyPerYear);
			this.grpPower.Controls.Add(this.numEnergyPerSquareMeter);
			this.grpPower.Controls.Add(this.numPeakPowerPerSquareMeter);
			this.grpPower.Controls.Add(this.numSumPeakPower);
			this.grpPower.Controls.Add(this.lblEnergyPerYear);
			this.grpPower.Controls.Add(this.lblEnergyPerSquareMeter);
			this.grpPower.Controls.Add(this.lblPeakPowerPerSquareMeter);
			this.grpPower.Controls.Add(this.lblSumPeakPower);
			resources.ApplyResources(this.grpPower, "grpPower");
			this.grpPower.Name = "grpPower";
			this.grpPower.TabStop = false;
			// 
			// numEnergyPerYear
			// 
			this.numEnergyPerYear.BackColor = System.Drawing.Color.Transparent;
			this.numEnergyPerYear.Editable = false;
			resources.ApplyResources(this.numEnergyPerYear, "numEnergyPerYear");
			this.numEnergyPerYear.MaxValue = 10000000000D;
			this.numEnergyPerYear.Name = "numEnergyPerYear";
			this.numEnergyPerYear.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPerYear;
			// 
			// numEnergyPerSquareMeter
			// 
			this.numEnergyPerSquareMeter.BackColor = System.Drawing.Color.Transparent;
			this.numEnergyPerSquareMeter.Editable = false;
			resources.ApplyResources(this.numEnergyPerSquareMeter, "numEnergyPerSquareMeter");
			this.numEnergyPerSquareMeter.MaxValue = 1000000D;
			this.numEnergyPerSquareMeter.Name = "numEnergyPerSquareMeter";
			this.numEnergyPerSquareMeter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPerYear;
			// 
			// numPeakPowerPerSquareMeter
			// 
			this.numPeakPowerPerSquareMeter.BackColor = System.Drawing.Color.Transparent;
			this.numPeakPowerPerSquareMeter.Editable = false;
			resources.ApplyResources(this.numPeakPowerPerSquareMeter, "numPeakPowerPerSquareMeter");
			this.numPeakPowerPerSquareMeter.MaxValue = 10000D;
			this.numPeakPowerPerSquareMeter.Name = "numPeakPowerPerSquareMeter";
			this.numPeakPowerPerSquareMeter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PeakPowerPerSquarMeter;
			// 
			// numSumPeakPower
			// 
			this.numSumPeakPower.BackColor = System.Drawing.Color.Transparent;
			this.numSumPeakPower.Editable = false;
			resources.ApplyResources(this.numSumPeakPower, "numSumPeakPower");
			this.numSumPeakPower.MaxValue = 1000000000.0D;
			this.numSumPeakPower.Name = "numSumPeakPower";
			this.numSumPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PeakPowerPerSquarMeter;
			// 
			// lblEnergyPerYear
			// 
			resources.ApplyResources(this.lblEnergyPerYear, "lblEnergyPerYear");
			this.lblEnergyPerYear.Name = "lblEnergyPerYear";
			// 
			// lblEnergyPerSquareMeter
			// 
			resources.ApplyResources(this.lblEnergyPerSquareMeter, "lblEnergyPerSquareMeter");
			this.lblEnergyPerSquareMeter.Name = "lblEnergyPerSquareMeter";
			// 
			// lblPeakPowerPerSquareMeter
			// 
			resources.ApplyResources(this.lblPeakPowerPerSquareMeter, "lblPeakPowerPerSquareMeter");
			this.lblPeakPowerPerSquareMeter.Name = "lblPeakPowerPerSquareMeter";
			// 
			// lblSumPeakPower
			// 
			resources.ApplyResources(this.lblSumPeakPower, "lblSumPeakPower");
			this.lblSumPeakPower.Name = "lblSumPeakPower";
			// 
			// grpYield
			// 
			this.grpYield.Controls.Add(this.numReimbursementAverage);
			this.grpYield.Controls.Add(this.numReimbursementPerSquareMeter);
			this.grpYield.Controls.Add(this.numReimbursementPerYear);
			this.grpYield.Controls.Add(this.lblReimbursementAverage);
			this.grpYield.Controls.Add(this.lblReimbursementPerSquareMeter);
			this.grpYield.Controls.Add(this.lblReimbursementPerYear);
			resources.ApplyResources(this.grpYield, "grpYield");
			this.grpYield.Name = "grpYield";
			this.grpYield.TabStop = false;
			// 
			// numReimbursementAverage
			// 
			this.numReimbursementAverage.BackColor = System.Drawing.Color.Transparent;
			this.numReimbursementAverage.Editable = false;
			resources.ApplyResources(this.numReimbursementAverage, "numReimbursementAverage");
			this.numReimbursementAverage.Name = "numReimbursementAverage";
			this.numReimbursementAverage.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// numReimbursementPerSquareMeter
			// 
			this.numReimbursementPerSquareMeter.BackColor = System.Drawing.Color.Transparent;
			this.numReimbursementPerSquareMeter.Editable = false;
			resources.ApplyResources(this.numReimbursementPerSquareMeter, "numReimbursementPerSquareMeter");
			this.numReimbursementPerSquareMeter.MaxValue = 100000D;
			this.numReimbursementPerSquareMeter.Name = "numReimbursementPerSquareMeter";
			this.numReimbursementPerSquareMeter.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// numReimbursementPerYear
			// 
			this.numReimbursementPerYear.BackColor = System.Drawing.Color.Transparent;
			this.numReimbursementPerYear.Editable = false;
			resources.ApplyResources(this.numReimbursementPerYear, "numReimbursementPerYear");
			this.numReimbursementPerYear.MaxValue = 10000000D;
			this.numReimbursementPerYear.Name = "numReimbursementPerYear";
			this.numReimbursementPerYear.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// lblReimbursementAverage
			// 
			resources.ApplyResources(this.lblReimbursementAverage, "lblReimbursementAverage");
			this.lblReimbursementAverage.Name = "lblReimbursementAverage";
			// 
			// lblReimbursementPerSquareMeter
			// 
			resources.ApplyResources(this.lblReimbursementPerSquareMeter, "lblReimbursementPerSquareMeter");
			this.lblReimbursementPerSquareMeter.Name = "lblReimbursementPerSquareMeter";
			// 
			// lblReimbursementPerYear
			// 
			resources.ApplyResources(this.lblReimbursementPerYear, "lblReimbursementPerYear");
			this.lblReimbursementPerYear.Name = "lblReimbursementPerYear";
			// 
			// grpSelfConsumption
			// 
			this.grpSelfConsumption.Controls.Add(this.label1);
			this.grpSelfConsumption.Controls.Add(this.numReimbursement);
			this.grpSelfConsumption.Controls.Add(this.numSavedPriceOfPower);
			this.grpSelfConsumption.Controls.Add(this.lblSavedPriceOfPower);
			this.grpSelfConsumption.Controls.Add(this.lblReimbursement);
			this.grpSelfConsumption.Controls.Add(this.lblActualPriceOfPower);
			this.grpSelfConsumption.Controls.Add(this.numActualPriceOfPower);
			this.grpSelfConsumption.Controls.Add(this.numOwnConsumptionPercentage);
			resources.ApplyResources(this.grpSelfConsumption, "grpSelfConsumption");
			this.grpSelfConsumption.Name = "grpSelfConsumption";
			this.grpSelfConsumption.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// numReimbursement
			// 
			this.numReimbursement.BackColor = System.Drawing.Color.Transparent;
			this.numReimbursement.Editable = false;
			resources.ApplyResources(this.numReimbursement, "numReimbursement");
			this.numReimbursement.MaxValue = 1000000D;
			this.numReimbursement.Name = "numReimbursement";
			this.numReimbursement.Value = 0D;
			this.numReimbursement.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// numSavedPriceOfPower
			// 
			this.numSavedPriceOfPower.BackColor = System.Drawing.Color.Transparent;
			this.numSavedPriceOfPower.Editable = false;
			resources.ApplyResources(this.numSavedPriceOfPower, "numSavedPriceOfPower");
			this.numSavedPriceOfPower.MaxValue = 1000000D;
			this.numSavedPriceOfPower.Name = "numSavedPriceOfPower";
			this.numSavedPriceOfPower.Value = 0D;
			this.numSavedPriceOfPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// lblSavedPriceOfPower
			// 
			resources.ApplyResources(this.lblSavedPriceOfPower, "lblSavedPriceOfPower");
			this.lblSavedPriceOfPower.Name = "lblSavedPriceOfPower";
			// 
			// lblReimbursement
			// 
			resources.ApplyResources(this.lblReimbursement, "lblReimbursement");
			this.lblReimbursement.Name = "lblReimbursement";
			// 
			// lblActualPriceOfPower
			// 
			resources.ApplyResources(this.lblActualPriceOfPower, "lblActualPriceOfPower");
			this.lblActualPriceOfPower.Name = "lblActualPriceOfPower";
			// 
			// numActualPriceOfPower
			// 
			this.numActualPriceOfPower.BackColor = System.Drawing.Color.Transparent;
			this.numActualPriceOfPower.DecimalPlaces = 4;
			resources.ApplyResources(this.numActualPriceOfPower, "numActualPriceOfPower");
			this.numActualPriceOfPower.MaxValue = 1D;
			this.numActualPriceOfPower.Name = "numActualPriceOfPower";
			this.numActualPriceOfPower.Value = 0.2599D;
			this.numActualPriceOfPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.EnergyPricePerKwh;
			// 
			// numOwnConsumptionPercentage
			// 
			this.numOwnConsumptionPercentage.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numOwnConsumptionPercentage, "numOwnConsumptionPercentage");
			this.numOwnConsumptionPercentage.MaxValue = 1D;
			this.numOwnConsumptionPercentage.Name = "numOwnConsumptionPercentage";
			this.numOwnConsumptionPercentage.Value = 0.30D;
			this.numOwnConsumptionPercentage.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Percentage;
			// 
			// grpWidget
			// 
			this.grpWidget.Controls.Add(this.chkShowSolarWidget);
			resources.ApplyResources(this.grpWidget, "grpWidget");
			this.grpWidget.Name = "grpWidget";
			this.grpWidget.TabStop = false;
			// 
			// chkShowSolarWidget
			// 
			resources.ApplyResources(this.chkShowSolarWidget, "chkShowSolarWidget");
			this.chkShowSolarWidget.Name = "chkShowSolarWidget";
			this.chkShowSolarWidget.UseVisualStyleBackColor = true;
			this.chkShowSolarWidget.CheckedChanged += new System.EventHandler(this.ChkShowSolarWidgetCheckedChanged);
			// 
			// SolarResultPropertiesPage
			// 
			this.Controls.Add(this.grpWidget);
			this.Controls.Add(this.grpSelfConsumption);
			this.Controls.Add(this.grpYield);
			this.Controls.Add(this.grpPower);
			this.Controls.Add(this.grpPlant);
			this.Name = "SolarResultPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpPlant.ResumeLayout(false);
			this.grpPlant.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfModules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numModuleArea)).EndInit();
			this.grpPower.ResumeLayout(false);
			this.grpPower.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnergyPerYear)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnergyPerSquareMeter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPowerPerSquareMeter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSumPeakPower)).EndInit();
			this.grpYield.ResumeLayout(false);
			this.grpYield.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementAverage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementPerSquareMeter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursementPerYear)).EndInit();
			this.grpSelfConsumption.ResumeLayout(false);
			this.grpSelfConsumption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numReimbursement)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSavedPriceOfPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numActualPriceOfPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numOwnConsumptionPercentage)).EndInit();
			this.grpWidget.ResumeLayout(false);
			this.grpWidget.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion [Windows Form Designer generated code]
	}
}
