/*
 * Edits a QuantitiesVisualizerProperties instance held as the page's Data. OnInitDialogPage hands
 * the text selector the properties' own area-formula text object, then lets the base fill the
 * page. UpdateDialogData moves values one way per call: true writes the control values into the
 * properties, false loads the properties into the controls. Both directions finish by setting
 * which controls are enabled from the current check states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// A dialog page for the managing visualizer settings.
    /// </summary>
    public class QuantitiesVisualizerPropertiesPage : QuantitiesDialogPage
    {
        #region member variables

        private CheckBox chkAutoAdjustElements;
        private GroupBox grpAreaDissection;
        private CheckBox chkShowDissectedAreas;
        private TextDataSelector textDataSelector;
        private CheckBox chkShowAreaFormula;
        private GroupBox grpVolumeDissection;
        private CheckBox chkShowDissectedVolumes;
        /// <summary>
        /// Holds the split threshold as a volume with 6 decimal places; the designer value of 1
        /// stays only until data is loaded into the page.
        /// </summary>
        private NumericEditor numDissectionThreshold;
        private Label lblDissectionThreshold;
        private Label lblOutputThreshold;
        private NumericEditor numOutputThreshold;
        private readonly Container components;

        #endregion member variables

        #region constructor / destructor

        public QuantitiesVisualizerPropertiesPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion constructor / destructor

        #region base class overrides

        /// <summary>
        /// The text selector is bound before the base call, which may fill the controls from the
        /// data.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            QuantitiesVisualizerProperties props = Data as QuantitiesVisualizerProperties;
            // With no properties instance the base call is skipped as well, so the page is neither
            // bound nor filled.
            if (props == null) { return; }

            // The selector gets the properties' own text object, not a copy; UpdateDialogData
            // moves no text settings in either direction.
            textDataSelector.TextData = props.AreaFormulaTextData;

            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// <seealso cref="Brivelin.CyGUI.Base.CyDialogPage.UpdateDialogData" />
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Reentry guard: setting checkbox values below can raise change events that call back
            // in here.
            if (updatingDialogData) { return UpdateDialogDataResult.CancelUpdate; }

            QuantitiesVisualizerProperties props = Data as QuantitiesVisualizerProperties;
            if (props == null) { return UpdateDialogDataResult.NoSource; }

            updatingDialogData = true;

            UpdateDialogDataResult result;
            // True means the user's entries are taken into the data, false means the controls are
            // refreshed from it.
            if (updateDialogData)
            {
                props.AutoAdjustElements = chkAutoAdjustElements.Checked;
                props.ShowDissectedAreas = chkShowDissectedAreas.Checked;
                props.ShowAreaFormula = chkShowAreaFormula.Checked;

                props.ShowDissectedVolumes = chkShowDissectedVolumes.Checked;
                // Both thresholds are stored as the editors return them; neither the page nor the
                // property setters check their range.
                props.VolumeDissectionThreshold = numDissectionThreshold.Value;
                props.VolumeOutputThreshold = numOutputThreshold.Value;

                result = UpdateDialogDataResult.UpdateFromDialog;
            }
            else
            {
                chkAutoAdjustElements.Checked = props.AutoAdjustElements;
                chkShowDissectedAreas.Checked = props.ShowDissectedAreas;
                chkShowAreaFormula.Checked = props.ShowAreaFormula;

                chkShowDissectedVolumes.Checked = props.ShowDissectedVolumes;
                numDissectionThreshold.Value = props.VolumeDissectionThreshold;
                numOutputThreshold.Value = props.VolumeOutputThreshold;

                result = UpdateDialogDataResult.UpdateFromData;
            }

            // Runs in both directions, so the enabled state always follows the current check
            // states.
            UpdateChildControlsEnabled(props);

            // Not reset if a setter throws, which would make later calls return CancelUpdate.
            updatingDialogData = false;

            // UpdateFromDialog or UpdateFromData tells the caller which direction ran; the two
            // early exits return CancelUpdate or NoSource.
            return result;
        }

        #endregion base class overrides

        #region private methods

        /// <summary>
        /// Only the null check uses props; the enabled states come from the checkboxes, so after a
        /// write they match the values just stored.
        /// </summary>
        private void UpdateChildControlsEnabled(QuantitiesVisualizerProperties props)
        {
            if (props == null) { return; }

            // The area formula needs split areas to be on; the text selector follows only the
            // formula checkbox, so it can stay enabled while that checkbox is disabled.
            chkShowAreaFormula.Enabled = chkShowDissectedAreas.Checked;
            textDataSelector.Enabled = chkShowAreaFormula.Checked;

            // Both thresholds only apply when volume splitting is on.
            lblDissectionThreshold.Enabled = chkShowDissectedVolumes.Checked;
            numDissectionThreshold.Enabled = chkShowDissectedVolumes.Checked;
            lblOutputThreshold.Enabled = chkShowDissectedVolumes.Checked;
            numOutputThreshold.Enabled = chkShowDissectedVolumes.Checked;
        }

        #endregion private methods

        #region component designer generated code

        /// <summary>
        /// Sizes, texts and positions come from the page's resources; both threshold editors start
        /// at 1 with 6 decimals, and every group box and child control is created here before the
        /// data binds.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QuantitiesVisualizerPropertiesPage));
            this.chkAutoAdjustElements = new CheckBox();
            this.grpAreaDissection = new GroupBox();
            this.textDataSelector = new TextDataSelector();
            this.chkShowAreaFormula = new CheckBox();
            this.chkShowDissectedAreas = new CheckBox();
            this.grpVolumeDissection = new GroupBox();
            this.lblOutputThreshold = new Label();
            this.numOutputThreshold = new NumericEditor();
            this.lblDissectionThreshold = new Label();
            this.numDissectionThreshold = new NumericEditor();
            this.chkShowDissectedVolumes = new CheckBox();
            this.grpAreaDissection.SuspendLayout();
            this.grpVolumeDissection.SuspendLayout();
            ((ISupportInitialize)(this.numOutputThreshold)).BeginInit();
            ((ISupportInitialize)(this.numDissectionThreshold)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAutoAdjustElements
            // 
            resources.ApplyResources(this.chkAutoAdjustElements, "chkAutoAdjustElements");
            this.chkAutoAdjustElements.Name = "chkAutoAdjustElements";
            this.chkAutoAdjustElements.UseVisualStyleBackColor = true;
            // 
            // grpAreaDissection
            // 
            this.grpAreaDissection.Controls.Add(this.textDataSelector);
            this.grpAreaDissection.Controls.Add(this.chkShowAreaFormula);
            this.grpAreaDissection.Controls.Add(this.chkShowDissectedAreas);
            resources.ApplyResources(this.grpAreaDissection, "grpAreaDissection");
            this.grpAreaDissection.Name = "grpAreaDissection";
            this.grpAreaDissection.TabStop = false;
            // 
            // textDataSelector
            // 
            resources.ApplyResources(this.textDataSelector, "textDataSelector");
            this.textDataSelector.Name = "textDataSelector";
            this.textDataSelector.TextPositionControlsEnabled = true;
            // 
            // chkShowAreaFormula
            // 
            resources.ApplyResources(this.chkShowAreaFormula, "chkShowAreaFormula");
            this.chkShowAreaFormula.Name = "chkShowAreaFormula";
            this.chkShowAreaFormula.UseVisualStyleBackColor = true;
            // 
            // chkShowDissectedAreas
            // 
            resources.ApplyResources(this.chkShowDissectedAreas, "chkShowDissectedAreas");
            this.chkShowDissectedAreas.Name = "chkShowDissectedAreas";
            this.chkShowDissectedAreas.UseVisualStyleBackColor = true;
            // 
            // grpVolumeDissection
            // 
            this.grpVolumeDissection.Controls.Add(this.lblOutputThreshold);
            this.grpVolumeDissection.Controls.Add(this.numOutputThreshold);
            this.grpVolumeDissection.Controls.Add(this.lblDissectionThreshold);
            this.grpVolumeDissection.Controls.Add(this.numDissectionThreshold);
            this.grpVolumeDissection.Controls.Add(this.chkShowDissectedVolumes);
            resources.ApplyResources(this.grpVolumeDissection, "grpVolumeDissection");
            this.grpVolumeDissection.Name = "grpVolumeDissection";
            this.grpVolumeDissection.TabStop = false;
            // 
            // lblOutputThreshold
            // 
            resources.ApplyResources(this.lblOutputThreshold, "lblOutputThreshold");
            this.lblOutputThreshold.Name = "lblOutputThreshold";
            // 
            // numOutputThreshold
            // 
            this.numOutputThreshold.BackColor = Color.Transparent;
            this.numOutputThreshold.DecimalPlaces = 6;
            resources.ApplyResources(this.numOutputThreshold, "numOutputThreshold");
            this.numOutputThreshold.Name = "numOutputThreshold";
            this.numOutputThreshold.Value = 1d;
            this.numOutputThreshold.ValueType = NumericValueType.Volume;
            // 
            // lblDissectionThreshold
            // 
            resources.ApplyResources(this.lblDissectionThreshold, "lblDissectionThreshold");
            this.lblDissectionThreshold.Name = "lblDissectionThreshold";
            // 
            // numDissectionThreshold
            // 
            this.numDissectionThreshold.BackColor = Color.Transparent;
            this.numDissectionThreshold.DecimalPlaces = 6;
            resources.ApplyResources(this.numDissectionThreshold, "numDissectionThreshold");
            this.numDissectionThreshold.Name = "numDissectionThreshold";
            this.numDissectionThreshold.Value = 1d;
            this.numDissectionThreshold.ValueType = NumericValueType.Volume;
            // 
            // chkShowDissectedVolumes
            // 
            resources.ApplyResources(this.chkShowDissectedVolumes, "chkShowDissectedVolumes");
            this.chkShowDissectedVolumes.Name = "chkShowDissectedVolumes";
            this.chkShowDissectedVolumes.UseVisualStyleBackColor = true;
            // 
            // QuantitiesVisualizerPropertiesPage
            // 
            this.Controls.Add(this.grpVolumeDissection);
            this.Controls.Add(this.grpAreaDissection);
            this.Controls.Add(this.chkAutoAdjustElements);
            this.Name = "QuantitiesVisualizerPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpAreaDissection.ResumeLayout(false);
            this.grpAreaDissection.PerformLayout();
            this.grpVolumeDissection.ResumeLayout(false);
            this.grpVolumeDissection.PerformLayout();
            ((ISupportInitialize)(this.numOutputThreshold)).EndInit();
            ((ISupportInitialize)(this.numDissectionThreshold)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion component designer generated code
    }
}
