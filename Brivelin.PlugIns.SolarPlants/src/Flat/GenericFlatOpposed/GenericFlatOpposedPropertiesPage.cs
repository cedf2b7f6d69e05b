/*
 * Edits a flat-roof solar field of opposed module rows, bound to GenericFlatOpposedProperties.
 * OnInitDialogPage sets the module display filter, runs the catalog-file handler once, then fills
 * the orientation, stand, profile and clamp combos. UpdateDialogData moves sizes, slope,
 * distances, clamp IDs and the plant name between the data and the controls. The event handlers
 * change the data directly, call RebuildModelData, redisplay with UpdateDialogData(false) and
 * signal OnDialogPageChanged. The shared updatingDialogData flag keeps the handlers from reacting
 * while the page sets its own controls.
 */
using System.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyAEC.BOM;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.DataSource;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.ModuleFlatTile;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Plants;
using Brivelin.PlugIns.SolarPlants.Properties;
using Brivelin.PlugIns.SolarPlants.Resources;
using Convert = System.Convert;
using Size = System.Drawing.Size;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatOpposed
{
    /// <summary>
    /// Description de GenericFlatOpposedPropertiesPage.
    /// </summary>
    public class GenericFlatOpposedPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericFlatOpposedPropertiesPage"/> class.
        /// </summary>
        public GenericFlatOpposedPropertiesPage()
        {
            // Controls are built at construction; this page has no pre-initialization path.
            InitializeComponent();
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericFlatOpposedPropertiesPage));
            this.lblPeakPower = new System.Windows.Forms.Label();
            this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnPDF = new Brivelin.CyGUI.Controls.PdfChunkButton();
            this.numPeakPower = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDepth = new System.Windows.Forms.Label();
            this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpElement = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numRidgeDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblModuleRidge = new System.Windows.Forms.Label();
            this.cboModuleSlope = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numDistanceBetween = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbDistanceBetween = new System.Windows.Forms.Label();
            this.cboMounting = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbStand = new System.Windows.Forms.Label();
            this.cboStand = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
            this.lblProfileH = new System.Windows.Forms.Label();
            this.cboProfileH = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
            this.boxStand = new System.Windows.Forms.GroupBox();
            this.cBStandBetweenModul = new System.Windows.Forms.CheckBox();
            this.numStandDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbStandDistance = new System.Windows.Forms.Label();
            this.boxProfil = new System.Windows.Forms.GroupBox();
            this.numFieldX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbFieldX = new System.Windows.Forms.Label();
            this.numFieldY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.boxFieldSize = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbShaddowDistAuto = new System.Windows.Forms.CheckBox();
            this.numProjHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbProjHeight = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkOt = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboEndClamps = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
            this.lblClamps = new System.Windows.Forms.Label();
            this.cboMidClamps = new Brivelin.CyGUI.Controls.UniqueStringObjectComboBox();
            this.edtSolarPlantName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.grpElement.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRidgeDistance)).BeginInit();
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
            this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.SolarModule;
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
            this.numPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Power;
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
            this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.Editable = false;
            this.edtHeight.LabelWidth = 40;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.Editable = false;
            this.edtWidth.LabelWidth = 40;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.groupBox1.Controls.Add(this.numRidgeDistance);
            this.groupBox1.Controls.Add(this.lblModuleRidge);
            this.groupBox1.Controls.Add(this.cboModuleSlope);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.numDistanceBetween);
            this.groupBox1.Controls.Add(this.lbDistanceBetween);
            this.groupBox1.Controls.Add(this.cboMounting);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numRidgeDistance
            // 
            this.numRidgeDistance.BackColor = System.Drawing.Color.Transparent;
            this.numRidgeDistance.LabelWidth = 24;
            resources.ApplyResources(this.numRidgeDistance, "numRidgeDistance");
            this.numRidgeDistance.Name = "numRidgeDistance";
            this.numRidgeDistance.Value = 0D;
            this.numRidgeDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblModuleRidge
            // 
            resources.ApplyResources(this.lblModuleRidge, "lblModuleRidge");
            this.lblModuleRidge.Name = "lblModuleRidge";
            // 
            // cboModuleSlope
            // 
            this.cboModuleSlope.FormattingEnabled = true;
            this.cboModuleSlope.Items.AddRange(new object[] {
            resources.GetString("cboModuleSlope.Items"),
            resources.GetString("cboModuleSlope.Items1"),
            resources.GetString("cboModuleSlope.Items2"),
            resources.GetString("cboModuleSlope.Items3")});
            resources.ApplyResources(this.cboModuleSlope, "cboModuleSlope");
            this.cboModuleSlope.Name = "cboModuleSlope";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // numDistanceBetween
            // 
            this.numDistanceBetween.BackColor = System.Drawing.Color.Transparent;
            this.numDistanceBetween.Editable = false;
            this.numDistanceBetween.LabelWidth = 24;
            resources.ApplyResources(this.numDistanceBetween, "numDistanceBetween");
            this.numDistanceBetween.Name = "numDistanceBetween";
            this.numDistanceBetween.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.cboMounting.SelectedIndexChanged += new System.EventHandler(this.OnCboOrientationSelectedIndexChanged);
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
            this.cboStand.SelectedIndexChanged += new System.EventHandler(this.OnCboStandSelectedIndexChanged);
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
            this.cBStandBetweenModul.CheckedChanged += new System.EventHandler(this.OnCBStandBetweenModulCheckedChanged);
            // 
            // numStandDistance
            // 
            this.numStandDistance.BackColor = System.Drawing.Color.Transparent;
            this.numStandDistance.LabelWidth = 24;
            resources.ApplyResources(this.numStandDistance, "numStandDistance");
            this.numStandDistance.Name = "numStandDistance";
            this.numStandDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            this.numStandDistance.ValueChanged += new System.EventHandler(this.OnNumStandDistanceChanged);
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
            this.numFieldX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.numFieldY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.numProjHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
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
            this.chkOt.CheckedChanged += new System.EventHandler(this.OnChkOtCheckedChanged);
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
            this.cboEndClamps.SelectedIndexChanged += new System.EventHandler(this.cboEndClamps_SelectedIndexChanged);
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
            // GenericFlatOpposedPropertiesPage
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
            this.Name = "GenericFlatOpposedPropertiesPage";
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.grpElement.ResumeLayout(false);
            this.grpElement.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRidgeDistance)).EndInit();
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

        private IContainer components;
        private Label lblPeakPower;
        private CatalogFileSelector catalogFileSelector;
        private Label lblFile;
        private PdfChunkButton btnPDF;
        /// <summary>
        /// numPeakPower, edtWidth, edtHeight and edtDepth are not editable; their values come from
        /// the data or from the catalog article of the chosen module.
        /// </summary>
        private NumericEditor numPeakPower;
        private Label lblDepth;
        private NumericEditor edtDepth;
        private NumericEditor edtHeight;
        private NumericEditor edtWidth;
        private Label lblHeight;
        private Label lblWidth;
        private GroupBox grpElement;
        private GroupBox groupBox1;
        private Label lbStand;
        private UniqueStringObjectComboBox cboStand;
        private Label lblProfileH;
        private UniqueStringObjectComboBox cboProfileH;
        private GroupBox boxStand;
        /// <summary>
        /// cBStandBetweenModul mirrors StandOnTheEnds and is cleared and disabled for horizontal
        /// orientation.
        /// </summary>
        private CheckBox cBStandBetweenModul;
        /// <summary>
        /// numStandDistance is editable only when StandOnTheEnds is false, and
        /// OnNumStandDistanceChanged keeps it in range.
        /// </summary>
        private NumericEditor numStandDistance;
        private Label lbStandDistance;
        private GroupBox boxProfil;
        /// <summary>
        /// numFieldX and numFieldY show FieldSize and are not editable.
        /// </summary>
        private NumericEditor numFieldX;
        private Label lbFieldX;
        private NumericEditor numFieldY;
        private Label label3;
        private GroupBox boxFieldSize;
        /// <summary>
        /// cboMounting's selected index is cast to and from eModulOrientation, so its items must
        /// stay in the order SetupOrientationCombo adds them.
        /// </summary>
        private UniqueStringObjectComboBox cboMounting;
        private Label label1;
        private NumericEditor numDistanceBetween;
        private Label lbDistanceBetween;
        private GroupBox groupBox2;
        private CheckBox cbShaddowDistAuto;
        private NumericEditor numProjHeight;
        private Label lbProjHeight;
        private GroupBox groupBox3;
        private CheckBox chkOt;
        private Label label2;
        private UniqueStringObjectComboBox cboEndClamps;
        private Label lblClamps;
        private UniqueStringObjectComboBox cboMidClamps;
        private TextBox edtSolarPlantName;
        private Label label4;
        /// <summary>
        /// cboModuleSlope's index maps to ModuleSlope in steps of 5: index i stands for (i + 1) *
        /// 5.
        /// </summary>
        private ComboBox cboModuleSlope;
        private Label label5;
        private NumericEditor numRidgeDistance;
        private Label lblModuleRidge;

        /// <summary>
        /// Setup the orientation ComboBox
        /// </summary>
        private void SetupOrientationCombo()
        {
            // The previous flag value is saved and restored in finally, so this setup can run
            // inside another update without ending that update's guard early.
            var oldUpdatingDialogData = updatingDialogData;
            updatingDialogData = true;
            try
            {
                var data = Data as GenericFlatOpposedProperties;
                if (data == null)
                    return;
                // The resource items set in InitializeComponent are replaced by the two localized
                // mounting strings, and the orientation selects its item by index.
                cboMounting.Items.Clear();
                cboMounting.Items.Add(Strings.strHorizontalMounting);
                cboMounting.Items.Add(Strings.strVerticalMounting);
                // Setting SelectedIndex raises SelectedIndexChanged, whose handler returns at once
                // because the flag is set.
                cboMounting.SelectedIndex = (int)data.ModuleOrientation;
                // Disable Stand Between Modul for Horizontal
                cBStandBetweenModul.Checked = false;

                // The checkbox is cleared and disabled whatever the orientation;
                // UpdateDialogData(false) enables it again when the orientation is not horizontal.
                cBStandBetweenModul.Enabled = false;

            }
            catch
            {
                // Any exception ends the setup silently, and the finally block still restores the
                // flag.
                return;
            }
            finally
            {
                updatingDialogData = oldUpdatingDialogData;
            }
        }

        /// <summary>
        /// Setup the Stand ComboBox 
        /// </summary>
        private void SetupStandCombo()
        {
            // Same save-and-restore of the flag as in SetupOrientationCombo.
            var oldUpdatingDialogData = updatingDialogData;
            updatingDialogData = true;
            try
            {
                var data = Data as GenericFlatOpposedProperties;
                if (data == null)
                    return;
                // The stand combo always ends with one item selected: the horizontal stand text
                // for horizontal orientation, the vertical stand text for any other.
                cboStand.Items.Clear();
                switch (data.ModuleOrientation)
                {
                    case FlatBase.eModulOrientation.horizontal:
                        cboStand.Items.Add(Strings.strDefaultStandHori);
                        cboStand.SelectedIndex = 0;
                        break;
                    default:
                        cboStand.Items.Add(Strings.strStandVert);
                        cboStand.SelectedIndex = 0;
                        break;
                }
            }
            catch
            {
                return;
            }
            finally
            {
                updatingDialogData = oldUpdatingDialogData;
            }
        }

        /// <summary>
        /// Setup the profile ComboBox 
        /// </summary>
        private void SetupProfileHCombo()
        {
            var oldUpdatingDialogData = updatingDialogData;
            updatingDialogData = true;
            try
            {
                var data = Data as GenericFlatOpposedProperties;
                if (data == null)
                    return;
                // One strDefaultProfile entry comes from the StandOnTheEnds branch and a second
                // from the orientation switch for horizontal or vertical, with index 0 selected.
                cboProfileH.Items.Clear();
                if (data.StandOnTheEnds)
                {

                    cboProfileH.Items.Add(Strings.strDefaultProfile);
                    cboProfileH.SelectedIndex = 0;
                }
                else
                {
                    cboProfileH.Items.Add(Strings.strDefaultProfile);
                    cboProfileH.SelectedIndex = 0;
                }
                switch (data.ModuleOrientation)
                {
                    case FlatBase.eModulOrientation.horizontal:
                        cboProfileH.Items.Add(Strings.strDefaultProfile);
                        cboProfileH.SelectedIndex = 0;
                        break;
                    case FlatBase.eModulOrientation.vertical:
                        cboProfileH.Items.Add(Strings.strDefaultProfile);
                        cboProfileH.SelectedIndex = 0;
                        break;
                }
            }
            catch
            {
                return;
            }
            finally
            {
                updatingDialogData = oldUpdatingDialogData;
            }
        }

        /// <summary>
        /// Fills the mid and end clamp combos with the first clamp of the catalog article whose
        /// name matches the module file, and with setComboDefaultItem set it ticks chkOt. It always
        /// leaves updatingDialogData false, whatever its value on entry.
        /// </summary>
        private void SetupCombos(bool setComboDefaultItem)
        {
            updatingDialogData = true;
            var data = Data as GenericFlatOpposedProperties;
            if (setComboDefaultItem)
            {
                // chkOt's CheckedChanged handler returns at once here because the flag is set.
                chkOt.Checked = true;
            }


            // The article name is the module file name with underscores turned into spaces and
            // without folder or extension, so a file named Mod_A.cyg gives "Mod A".
            string name = Path.GetFileNameWithoutExtension(data.ModuleFile.Replace("_", " "));

            // PartsListHandler.Panels is searched by exact ArticleName; no match leaves both clamp
            // combos as they were.
            var article = PartsListHandler.Panels.Find(p => p.ArticleName == name);
            if (article != null)
            {
                if (article.MidClamps.Count > 0)
                {
                    // DataSource is cleared first because WinForms forbids editing Items while a
                    // data source is bound. The combo then holds only the article's first clamp.
                    cboMidClamps.DataSource = null;
                    cboMidClamps.Items.Clear();
                    cboMidClamps.Items.Add(article.MidClamps[0]);

                    // Clearing Items also clears the selection, so this always selects the single
                    // item.
                    if (cboMidClamps.SelectedItem == null)
                    {
                        cboMidClamps.SelectedIndex = 0;
                    }
                }
                if (article.EndClamps.Count > 0)
                {
                    cboEndClamps.DataSource = null;
                    cboEndClamps.Items.Clear();
                    cboEndClamps.Items.Add(article.EndClamps[0]);

                    if (cboEndClamps.SelectedItem == null)
                    {
                        cboEndClamps.SelectedIndex = 0;
                    }
                }
            }

            updatingDialogData = false;
        }


        /// <summary>
        /// Action when the finishing the dialog page
        /// </summary>
        protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            // FinishDialogPage runs first; then the module name shown by the catalog selector is
            // stored as ModuleName.
            FinishDialogPage();

            GenericFlatOpposedProperties flatOpposedModuleRow = Data as GenericFlatOpposedProperties;
            if (flatOpposedModuleRow != null)
            {
                flatOpposedModuleRow.ModuleName = catalogFileSelector.Text;
            }
        }

        /// <summary>
        /// Action when the initializing the dialog page
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            var flatOpposedModuleRow = Data as GenericFlatOpposedProperties;
            if (flatOpposedModuleRow != null)
            {
                // A new ModulesDisplayFilter keyed for the opposed flat-roof area is stored on the
                // data and handed to the catalog selector.
                flatOpposedModuleRow.ModulesDisplayFilter = new ModulesDisplayFilter(SolarPlants.FlatRoofAreaIndexOppositeKey);
                catalogFileSelector.DisplayFilter = flatOpposedModuleRow.ModulesDisplayFilter;

                // The file-changed handler runs once with null args. It keeps the current
                // ObjectFile, rebuilds the model, refreshes the controls, and reloads sizes and
                // clamps from the catalog article.
                OnCatalogFileSelectorFileChanged(null, (FileChangedEventArgs)null);
            }
            // SetupCombos(true) runs last and leaves updatingDialogData false before
            // base.OnInitDialogPage runs.
            SetupOrientationCombo();
            SetupStandCombo();
            SetupProfileHCombo();
            SetupCombos(true);
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Action when Update dialog Data
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Nested calls return None, including those from the handlers below while the page
            // sets its own controls.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                // Other data returns Ok without touching the controls; the flag has not been set
                // yet.
                return UpdateDialogDataResult.Ok;
            }
            updatingDialogData = true;
            UpdateDialogDataResult result;
            FlatBase.eModulOrientation modulOrientationEnum;
            if (updateDialogData)
            {
                // Software Name
                var dataObj = Data.DialogDataObjects.OfType<SolarAreaProperties>().FirstOrDefault();
                // The plant name goes to the first SolarAreaProperties among the dialog data
                // objects, if there is one.
                if (dataObj != null)
                    dataObj.ObjectName = edtSolarPlantName.Text;

                // Needed !
                data.Width = (double)edtWidth.Value;
                // Width, height and depth come from read-only editors that the file-changed
                // handler fills from the catalog article.
                data.Height = edtHeight.Value;
                data.Depth = edtDepth.Value;
                data.ShadowDistAuto = cbShaddowDistAuto.Checked;
                // ObjectFile is taken from the selector's File, which may differ from a file
                // already stored by the file-changed handler.
                data.ObjectFile = catalogFileSelector.File;
                data.PeakPower = numPeakPower.Value;
                data.ModuleDistance = numDistanceBetween.Value;
                // The slope is computed from the combo index as (index + 1) * 5, so index 2 gives
                // 15, and no selection (index -1) gives 0.
                data.ModuleSlope = ( ( cboModuleSlope.SelectedIndex ) + 1 ) * 5;
                data.RidgeDistance = numRidgeDistance.Value;
                // The article name is derived from ModuleFile as in SetupCombos.
                var moduleName = Path.GetFileNameWithoutExtension(data.ModuleFile.Replace("_", " "));

                // When the module's catalog article has mid clamps, the clamp IDs come from the
                // article's first entries. Otherwise they come from the selected combo items,
                // taken only when these are MountingClampItem.
                var article = PartsListHandler.Panels.Find(p => p.ArticleName == moduleName);
                if (article != null && article.MidClamps.Count > 0)
                {
                    if (article.EndClamps.Count > 0)
                        data.EndClampId = article.EndClamps[0];
                    if (article.MidClamps.Count > 0)
                        data.MidClampId = article.MidClamps[0];
                }
                else
                {
                    // Clamps
                    var mcItem = cboMidClamps.SelectedItem as MountingClampItem;
                    if (mcItem != null)
                        data.MidClampId = mcItem.Identifier;

                    mcItem = cboEndClamps.SelectedItem as MountingClampItem;
                    if (mcItem != null)
                        data.EndClampId = mcItem.Identifier;
                }
                result = UpdateDialogDataResult.Update;
            }
            else
            {
                // Horizontal orientation clears and disables the stand-between-modules box; any
                // other orientation enables it.
                modulOrientationEnum = data.ModuleOrientation;
                switch (modulOrientationEnum)
                {
                    case FlatBase.eModulOrientation.horizontal:
                        //Dont Stand between Modules
                        cBStandBetweenModul.Checked = false;
                        cBStandBetweenModul.Enabled = false;
                        break;
                    default:
                        cBStandBetweenModul.Enabled = true;
                        break;
                }
                var dObj = Data.DialogDataObjects.OfType<SolarAreaProperties>().FirstOrDefault();
                if (dObj != null)
                {
                    // Software Name
                    edtSolarPlantName.Text = dObj.ObjectName;
                }
                // Needed !
                edtWidth.Value = data.Width;
                edtHeight.Value = data.Height;
                edtDepth.Value = data.Depth;
                cbShaddowDistAuto.Checked = data.ShadowDistAuto;
                // This is the inverse of the write mapping: ModuleSlope 15 gives 15 / 5 - 1 = 2.
                cboModuleSlope.SelectedIndex = Convert.ToInt16(data.ModuleSlope / 5 - 1);
                numDistanceBetween.Value = data.ModuleDistance;
                numRidgeDistance.Value = data.RidgeDistance;
                // This overrides the clearing above, so for horizontal orientation the disabled
                // box still shows StandOnTheEnds.
                cBStandBetweenModul.Checked = data.StandOnTheEnds;
                numStandDistance.Value = data.StandDistance;
                
                // FieldSize and ModulProjectionHeight are only shown here; the write branch does
                // not store them.
                numFieldX.Value = data.FieldSize.x;
                numFieldY.Value = data.FieldSize.y;
                catalogFileSelector.File = data.ObjectFile;
                numPeakPower.Value = data.PeakPower;
                numProjHeight.Value = data.ModulProjectionHeight;
                // SetupCombos(false) refreshes the clamp combos and leaves updatingDialogData
                // false for the remaining lines.
                SetupCombos(false);
                // Writing reports Update; reading reports All.
                result = UpdateDialogDataResult.All;
            }
            numDistanceBetween.Editable = true;
            // These lines run in both directions. The stand distance is editable only without
            // stands on the ends, and peak power is enabled only for rigid panels.
            numStandDistance.Editable = ( !( data.StandOnTheEnds ) );
            lblPeakPower.Enabled = data.PanelType == BaseRoofPanelProperties.RoofPanelType.RigidPanel;
            numPeakPower.Enabled = data.PanelType == BaseRoofPanelProperties.RoofPanelType.RigidPanel;
            // The PDF button's chunk is reassigned only when it differs.
            if (data.PdfChunk != btnPDF.PdfChunk)
                btnPDF.PdfChunk = data.PdfChunk;
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Action when the dialog is changed
        /// </summary>
        private void OnCBStandBetweenModulCheckedChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
            {
                return;
            }
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                return;
            }

            // The stand-on-ends choice goes straight to the data. Clearing it resets StandDistance
            // to 1.02, the upper bound that OnNumStandDistanceChanged enforces.
            data.StandOnTheEnds = cBStandBetweenModul.Checked;
            if (cBStandBetweenModul.Checked == false)
            {
                data.StandDistance = 1.02;
            }
            // The profile combo is rebuilt, then the model is rebuilt from the data, the controls
            // are refreshed and the page is reported changed.
            SetupProfileHCombo();
            data.RebuildModelData();
            UpdateDialogData(false);
            OnDialogPageChanged(this, null);
        }

        /// <summary>
        /// Action when the Checkbox renovated is changed
        /// </summary>
        private void OnRenovatedCheckedChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
            {
                return;
            }
            FinishDialogPage();
        }

        /// <summary>
        /// Action when the dialog is changed
        /// </summary>
        private void OnCboStandSelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
            {
                return;
            }
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                return;
            }
            var orientationStandItem = data.ModuleOrientation;
            // The stand file depends on orientation. For vertical, combo index 1 picks a second
            // file and any other index picks the default vertical file.
            switch (orientationStandItem)
            {
                case FlatBase.eModulOrientation.horizontal:
                    data.StandFile = "stand.cyg";
                    break;
                case FlatBase.eModulOrientation.vertical:
                    var index = cboStand.SelectedIndex;
                    if (index != 1)
                    {
                        data.StandFile = "StandVertical0.cyg";
                    }
                    else
                    {
                        data.StandFile = "259_588_30.cyg";
                    }
                    break;
            }
            // The model is rebuilt, the controls refreshed and the page reported changed before
            // the row distance event is fired.
            data.RebuildModelData();
            UpdateDialogData(false);
            OnDialogPageChanged(this, null);
            // With automatic shadow distance, the row distance change is fired with three times
            // the module projection height, so 0.4 gives 1.2.
            if (data.ShadowDistAuto)
            {
                SolarModulRowProperties.FireRowDistanceChanged(data.ModulProjectionHeight * 3, new EventArgs());
            }
        }

        /// <summary>
        /// Action when the dialog is changed
        /// </summary>
        private void OnCboOrientationSelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to eModulOrientation, the inverse of the (int)
            // cast in SetupOrientationCombo.
            var orientationCboSelectIndex = (FlatBase.eModulOrientation)cboMounting.SelectedIndex;
            
            if (updatingDialogData)
            {
                return;
            }
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                return;
            }
            // Nothing in the data changes unless the chosen orientation differs from the stored
            // one, but the page is still reported changed.
            if (orientationCboSelectIndex != data.ModuleOrientation)
            {
                switch (orientationCboSelectIndex)
                {
                    case FlatBase.eModulOrientation.horizontal:
                        data.StandFile = "259_586_20.cyg";
                        cBStandBetweenModul.Checked = false;
                        cBStandBetweenModul.Enabled = false;
                        break;
                    default:
                        data.StandFile = "259_587_20.cyg";
                        cBStandBetweenModul.Enabled = true;
                        break;
                }
                // RebuildModelData runs before ModuleOrientation takes the new value.
                // UpdateDialogData(false) and the stand and profile setups then read the new
                // orientation.
                data.RebuildModelData();
                data.ModuleOrientation = (FlatBase.eModulOrientation)cboMounting.SelectedIndex;
                UpdateDialogData(false);
                SetupStandCombo();
                SetupProfileHCombo();
            }
            OnDialogPageChanged(this, null);
        }

        /// <summary>
        /// Action when the dialog is changed
        /// </summary>
        private void OnCatalogFileSelectorFileChanged(object sender, FileChangedEventArgs args)
        {
            if (updatingDialogData)
            {
                return;
            }
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                return;
            }
            // With args, the chosen file and the sender's text are stored. Null args, as passed by
            // OnInitDialogPage, keep the data's current file.
            if (args != null)
            {
                data.ObjectFile = args.FileName;
                data.ModuleName = sender.ToString();
            }
            data.RebuildModelData();
            UpdateDialogData(false);
            // newObject is the module scene node after the rebuild; when it is null, the panel
            // type and catalog lookups are skipped.
            var newObject = data.SolarModule;
            if (newObject != null)
            {
                // The panel type is taken from the roof-panel chunk of the module's scene node
                // when it has one.
                BaseRoofPanelContour desc = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(newObject);
                if (desc != null)
                    data.PanelType = desc.PanelType;
                // A catalog article named like the scene node fills peak power and the three
                // sizes; for example, its Length goes to the width editor.
                var article = PartsListHandler.Panels.Find(p => p.ArticleName == newObject.Name);
                if (article != null)
                {
                    numPeakPower.Value = article.NominalPower;
                    edtWidth.Value = article.Length;
                    edtHeight.Value = article.Height;
                    edtDepth.Value = article.Depth;
                }
                (Data as BaseSolarPanelProperties).UpdateObjectFileInfoFromSceneNode(newObject);

            }
            OnDialogPageChanged(this, null);

            if (data.ShadowDistAuto)
            {
                var lengthProjHeight = data.ModulProjectionHeight;
            }
            // SetupCombos(false) refreshes the clamp combos for the new module and leaves the flag
            // false.
            SetupCombos(false);

        }

        /// <summary>
        /// Action when the dialog is changed
        /// </summary>
        private void OnChkOtCheckedChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
            {
                return;
            }
            UpdateUiControls();
            OnDialogPageChanged(sender, e);
        }

        /// <summary>
        /// Update User Interface controls
        /// </summary>
        private void UpdateUiControls()
        {

        }

        /// <summary>
        /// Finish the dialog page
        /// </summary>
        private void FinishDialogPage()
        {

        }

        /// <summary>
        /// Action when the edtStandDistance is changed
        /// </summary>
        private void OnNumStandDistanceChanged(object sender, EventArgs e)
        {
            var data = Data as GenericFlatOpposedProperties;
            if (data == null)
            {
                return;
            }
            // When stands are not on the ends, the distance is clamped to the range 0.1 to 1.02:
            // 1.5 is set back to 1.02, 0.05 to 0.1, and 0.6 is stored as is. When stands are on
            // the ends, nothing is stored.
            if (numStandDistance.Value > 1.02 && data.StandOnTheEnds == false)
            {
                numStandDistance.Value = 1.02;
                data.StandDistance = 1.02;
            }
            else if (numStandDistance.Value < .1 && data.StandOnTheEnds == false)
            {
                numStandDistance.Value = .1;
                data.StandDistance = .1;
            }
            if (numStandDistance.Value <= 1.02 && numStandDistance.Value >= .1 && data.StandOnTheEnds == false)
            {
                data.StandDistance = numStandDistance.Value;
            }

            // The whole page is then written back through UpdateDialogData(true), which returns
            // None while the page is itself updating.
            UpdateDialogData(true);
        }

        private void cboEndClamps_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
            {
                return;
            }
            // An end-clamp change only signals that the page changed; the selected clamp is read
            // in UpdateDialogData.
            OnDialogPageChanged(sender, e);
        }

    }
}
