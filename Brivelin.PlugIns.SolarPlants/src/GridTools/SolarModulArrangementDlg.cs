/*
 * Modal dialog for entering a grid rotation angle, with one angle editor and an OK button whose
 * DialogResult closes the form with OK. SetGridOriginTool sets Angle to the measured angle before
 * ShowDialog and reads it back after OK. GridHelper has only an empty constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using System.ComponentModel;
using Brivelin.PlugIns.SolarPlants.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinOptionSet;
using Brivelin.CyCore;

namespace GridTools
{
    internal class GridRotationDialog : Form
    {
        private IContainer components;
        private Brivelin.CyGUI.Controls.NumericEditor numAngle;
        private Label lbAngle;
        private Button btOK;

        #region Constructor
        public GridRotationDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridRotationDialog));
            this.numAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lbAngle = new System.Windows.Forms.Label();
            this.btOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // numAngle
            // 
            this.numAngle.BackColor = System.Drawing.Color.Transparent;
            this.numAngle.DecimalPlaces = 3;
            this.numAngle.LabelWidth = 24;
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.MaxValue = 10000D;
            this.numAngle.MinValue = -10000D;
            this.numAngle.Name = "numAngle";
            this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.ANGLE;
            // 
            // lbAngle
            // 
            resources.ApplyResources(this.lbAngle, "lbAngle");
            this.lbAngle.Name = "lbAngle";
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btOK, "btOK");
            this.btOK.Name = "btOK";
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // GridRotationDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbAngle);
            this.Controls.Add(this.numAngle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridRotationDlg";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.numAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Dispose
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
        #endregion

        #region Properties
        /// <summary>
        /// Passes the editor's Value through unchanged; the editor shows three decimal places.
        /// </summary>
        internal double Angle
        {
            get { return numAngle.Value; }
            set { numAngle.Value = value; }
        }
        #endregion
    }

    /// <summary>
    /// Holds no state or behaviour beyond a parameterless constructor.
    /// </summary>
    internal class GridHelper
    {
        public GridHelper()
        {
        }
    }
}
