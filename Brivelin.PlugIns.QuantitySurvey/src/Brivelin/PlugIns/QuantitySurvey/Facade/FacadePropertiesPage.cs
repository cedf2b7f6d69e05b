/*
 * Shows one facade of a building as a dialog page: a front view drawing, the facade and opening
 * areas formatted in the configured area unit, and a button that prints the facade report.
 * OnInitDialogPage reads the FacadeProperties set as the page's Data and fills the view and
 * labels. The print handler draws the view into a bitmap, stores it on the same FacadeProperties,
 * and passes them to QuantitySurveyReportDataSingleFacade and its writer. UpdateDialogData only
 * checks the data type and reports a result, without moving values between controls and data.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.V2D;
using Brivelin.PlugIns.QuantitySurvey.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Collections;
using Brivelin.PlugIns.QuantitySurvey.Resources;
using Brivelin.PlugIns.QuantitySurvey.Roof;
using Brivelin.CyMath;
using Brivelin.CyAEC;

using NineRays.Obfuscator;


namespace Brivelin.PlugIns.QuantitySurvey.Facade
{
    /// <summary>
    /// A class with the current property page used for the quantity survey of the facades.
    /// </summary>
    public sealed class FacadePropertiesPage : CyUserDialogPage
    {
        private System.ComponentModel.IContainer components;

        private FrontViewForm fvFacade;

        private Label lblCalculatedFacadeArea;

        private GroupBox groupBox1;

        private GroupBox groupBox2;

        private GroupBox groupBox3;
        private Label lblCalculatedOpeningsArea;

        private Button btnPrint;
        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FacadePropertiesPage"/> class.
        /// </summary>
        public FacadePropertiesPage()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A method for updating the dialog data.
        /// </summary>
        /// <param name="updateDialogData">
        /// true if the dialog must be updated and false if not.
        /// </param>
        /// <returns>
        /// The result of the update.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against reentry while an update is running by reporting Failed.
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.Failed;
            }

            if (!(this.Data is FacadeProperties))
            {
                return UpdateDialogDataResult.DataNotCompatible;
            }

            this.updatingDialogData = true;

            // No values are transferred; the flag only chooses between Successful and
            // UpdateNotNecessary.
            UpdateDialogDataResult result = updateDialogData ? UpdateDialogDataResult.Successful : UpdateDialogDataResult.UpdateNotNecessary;

            this.updatingDialogData = false;

            return result;
        }

        /// <summary>
        /// The OnInitDialogPage method.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The CyInitDialogEventArgs. 
        /// </param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            FacadeProperties currentProprieties = this.Data as FacadeProperties;
            if (currentProprieties != null)
            {
                // The facade's display list is wrapped in a front-view object of the active
                // document and inserted into the view as a one-item list.
                DefaultFrontViewObject facade = new DefaultFrontViewObject(Brivelin.CyCore.Application.ActiveDocument);
                facade.DisplayList = currentProprieties.GetDisplayList();
                BaseList<IFrontViewRepresentable> test = new BaseList<IFrontViewRepresentable> { facade };
                this.fvFacade.Insert(test, true);

                // Both labels read as the area text, a colon and the value formatted with its
                // unit.
                this.lblCalculatedFacadeArea.Text =     Strings.strArea + ": " +  CalculateFormatedUnit(currentProprieties.FacadeArea, UnitType.Area, true);
                this.lblCalculatedOpeningsArea.Text = Strings.strArea + ": " + CalculateFormatedUnit(currentProprieties.OpeningsArea, UnitType.Area, true);
                // The facade name is appended directly to the view caption text, with no separator
                // added here.
                this.groupBox1.Text = Strings.strFacadeView + currentProprieties.FacadeWallInfos.FacadeName;
            }
        }

        private string CalculateFormatedUnit(double value, UnitType unitType, bool showUnit)
        {
            try
            {
                // The UnitType value is used as an index into GlobalConfig.Units, and the entry is
                // cloned before formatting.
                Unit formater = GlobalConfig.Units[(int)unitType].Clone() as Unit;
                return formater.FormatValue(value, showUnit);
            }
            catch (Exception)
            {
                // Any failure in the lookup or formatting falls back to two decimals in the
                // current culture; for example, 12.5 becomes 12.50.
                return value.ToString("0.00");
            }
        }

        /// <summary>
        /// Method called when the print button is pressed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/>.
        /// </param>
        private void OnBtnPrintClick(object sender, EventArgs e)
        {
            FacadeProperties currentProprieties = this.Data as FacadeProperties;
            if (currentProprieties != null)
            {
                // The picture has a fixed size of 333 by 307 pixels; DrawToBitmap draws the view's
                // client area into it, and any part beyond that size is cut off.
                currentProprieties.FacadePicture = new Bitmap(333, 307);
                this.fvFacade.DrawToBitmap(currentProprieties.FacadePicture, this.fvFacade.ClientRectangle);
                // PrintDoc set to true makes the writer ask for an export file when writing in
                // Overwrite mode.
                QuantitySurveyReportDataSingleFacade reportData = new QuantitySurveyReportDataSingleFacade(currentProprieties) { PrintDoc = true };
                // The writer reads the picture and wall rows in its constructor, so they are fixed
                // at this point; Write runs only if the dialog returns OK.
                QuantitySurveyReportWriterSingleFacade reportWriter = new QuantitySurveyReportWriterSingleFacade(reportData, true);
                if (reportData.ShowDialog() == DialogResult.OK)
                {
                    reportWriter.Write(ExportMode.Overwrite);
                }
            }
        }

        /// <summary>
        /// Disposes of the resources (other than memory) used by the <see cref="T:System.Windows.Forms.UserControl"/>.
        /// </summary>
        ///
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        [NotObfuscate]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FacadePropertiesPage));
            this.fvFacade = new FrontViewForm();
            this.lblCalculatedFacadeArea = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblCalculatedOpeningsArea = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // fvFacade
            this.fvFacade.ActiveFoil = null;
            this.fvFacade.BackColor = System.Drawing.Color.White;
            this.fvFacade.Document = null;
            resources.ApplyResources(this.fvFacade, "fvFacade");
            this.fvFacade.Name = "fvFacade";
            this.fvFacade.ViewMap = null;
            this.fvFacade.ViewName = "FrontViewForm";
            // 
            // lblCalculatedFacadeArea
            // 
            resources.ApplyResources(this.lblCalculatedFacadeArea, "lblCalculatedFacadeArea");
            this.lblCalculatedFacadeArea.Name = "lblCalculatedFacadeArea";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.fvFacade);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblCalculatedFacadeArea);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblCalculatedOpeningsArea);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // lblCalculatedOpeningsArea
            // 
            resources.ApplyResources(this.lblCalculatedOpeningsArea, "lblCalculatedOpeningsArea");
            this.lblCalculatedOpeningsArea.Name = "lblCalculatedOpeningsArea";
            // 
            // btnPrint
            // 
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.OnBtnPrintClick);
            // 
            // FacadePropertiesPage
            // 
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FacadePropertiesPage";
            resources.ApplyResources(this, "$this");
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
