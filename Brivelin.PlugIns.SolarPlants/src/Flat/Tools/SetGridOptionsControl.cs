/*
 * Connects the set-grid tool's options to a small WinForms panel. The constructor fills the
 * controls from the parent tool. After that, every change in a control writes all the options back
 * to the tool at once. An _initializing flag blocks that write-back while the controls are being
 * loaded. The angle label and editor are enabled only while automatic detection is off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.SolarPlants.Flat.Tools
{
    public class SetGridOptionsControl : ToolOptionsControl
    {
        #region Attributes

        /// <summary>
        /// True only inside InitializeControls. Every event handler checks it, so that setting
        /// Checked or Value there does not push half-loaded values back into the tool.
        /// </summary>
        bool _initializing;

        private Label lblAngle;
        private CheckBox chkAutoDetect;
        private RadioButton optDirX;
        private RadioButton optDirY;
        private Label lblDefaultDir;
        private CheckBox chkRemoveExistingSystems;
        private NumericEditor numAngle;

        #endregion

        #region Constructors

        public SetGridOptionsControl() : this(null)
        {
            
        }

        public SetGridOptionsControl(Tool parentTool) : base(parentTool)
        {
            InitializeComponent();

            // Must run after InitializeComponent, because it reads and writes the controls that
            // method creates.
            InitializeControls();
        }

        #endregion

        #region Methods

        void InitializeControls()
        {
            _initializing = true;
            ToolSetGrid parentTool = ParentGridTool;
            if (parentTool != null)
            {
                chkAutoDetect.Checked = parentTool.AutoDetect;
                numAngle.Value = parentTool.Angle;
                // Both radio buttons mirror the single DefaultDirY flag, so exactly one of them
                // starts checked.
                optDirX.Checked = !parentTool.DefaultDirY;
                optDirY.Checked = parentTool.DefaultDirY;
                chkRemoveExistingSystems.Checked = parentTool.RemoveExistingSystems;
            }
            UpdateControls();
            _initializing = false;
        }

        /// <summary>
        /// Copies all four options at once, so any handler can call it whichever control changed.
        /// The direction is read only from optDirY, because optDirX is its complement.
        /// </summary>
        void UpdateToolProperties()
        {
            ToolSetGrid parentTool = ParentGridTool;
            if (parentTool != null)
            {
                parentTool.AutoDetect = chkAutoDetect.Checked;
                parentTool.Angle = numAngle.Value;
                parentTool.DefaultDirY = optDirY.Checked;
                parentTool.RemoveExistingSystems = chkRemoveExistingSystems.Checked;
            }
            UpdateControls();
        }

        void UpdateControls()
        {
            // Auto-detect and a manual angle exclude each other, so the angle input is greyed out
            // while the box is checked.
            lblAngle.Enabled = !chkAutoDetect.Checked;
            numAngle.Enabled = !chkAutoDetect.Checked;
        }

        #endregion

        #region Properties

        private ToolSetGrid ParentGridTool
        {
            // Null when there is no parent tool or when it is not a ToolSetGrid. Callers then skip
            // the tool and only refresh the enabled states.
            get { return ParentTool as ToolSetGrid; }
        }

        #endregion

        #region Event Handlers

        private void OnAutoDetectCheckedChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;
            UpdateToolProperties();
        }

        /// <summary>
        /// Subscribed to numAngle.ValueChanging as well as ValueChanged, so the tool also receives
        /// the angle while it is still being edited.
        /// </summary>
        private void OnValueChanging(object sender, EventArgs e)
        {
            if (_initializing)
                return;
            UpdateToolProperties();
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;
            UpdateToolProperties();
        }

        private void OnDirectionCheckedChanged(object sender, EventArgs e)
        {
            if (_initializing)
                return;
            UpdateToolProperties();
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetGridOptionsControl));
            this.lblAngle = new Label();
            this.numAngle = new NumericEditor();
            this.chkAutoDetect = new CheckBox();
            this.optDirX = new RadioButton();
            this.optDirY = new RadioButton();
            this.lblDefaultDir = new Label();
            this.chkRemoveExistingSystems = new CheckBox();
            ((ISupportInitialize)(this.numAngle)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAngle
            // 
            resources.ApplyResources(this.lblAngle, "lblAngle");
            this.lblAngle.Name = "lblAngle";
            // 
            // numAngle
            // 
            this.numAngle.BackColor = Color.Transparent;
            resources.ApplyResources(this.numAngle, "numAngle");
            this.numAngle.MaxValue = 6.283185307179586;
            this.numAngle.MinValue = -6.283185307179586;
            this.numAngle.Name = "numAngle";
            this.numAngle.ValueType = NumericValueType.Angle;
            this.numAngle.ValueChanging += new EventHandler(this.OnValueChanging);
            this.numAngle.ValueChanged += new EventHandler(this.OnValueChanged);
            // 
            // chkAutoDetect
            // 
            resources.ApplyResources(this.chkAutoDetect, "chkAutoDetect");
            this.chkAutoDetect.Name = "chkAutoDetect";
            this.chkAutoDetect.UseVisualStyleBackColor = true;
            this.chkAutoDetect.CheckedChanged += new EventHandler(this.OnAutoDetectCheckedChanged);
            // 
            // optDirX
            // 
            resources.ApplyResources(this.optDirX, "optDirX");
            this.optDirX.Name = "optDirX";
            this.optDirX.TabStop = true;
            this.optDirX.UseVisualStyleBackColor = true;
            this.optDirX.CheckedChanged += new EventHandler(this.OnDirectionCheckedChanged);
            // 
            // optDirY
            // 
            resources.ApplyResources(this.optDirY, "optDirY");
            this.optDirY.Name = "optDirY";
            this.optDirY.TabStop = true;
            this.optDirY.UseVisualStyleBackColor = true;
            this.optDirY.CheckedChanged += new EventHandler(this.OnDirectionCheckedChanged);
            // 
            // lblDefaultDir
            // 
            resources.ApplyResources(this.lblDefaultDir, "lblDefaultDir");
            this.lblDefaultDir.Name = "lblDefaultDir";
            // 
            // chkRemoveExistingSystems
            // 
            resources.ApplyResources(this.chkRemoveExistingSystems, "chkRemoveExistingSystems");
            this.chkRemoveExistingSystems.Name = "chkRemoveExistingSystems";
            this.chkRemoveExistingSystems.UseVisualStyleBackColor = true;
            this.chkRemoveExistingSystems.CheckedChanged += new EventHandler(this.OnAutoDetectCheckedChanged);
            // 
            // SetGridOptionsControl
            // 
            this.Controls.Add(this.chkRemoveExistingSystems);
            this.Controls.Add(this.lblDefaultDir);
            this.Controls.Add(this.optDirY);
            this.Controls.Add(this.optDirX);
            this.Controls.Add(this.chkAutoDetect);
            this.Controls.Add(this.lblAngle);
            this.Controls.Add(this.numAngle);
            this.Name = "SetGridOptionsControl";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.numAngle)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
