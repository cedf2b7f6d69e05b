/*
 * Edits the result parameters held in a SolarResultProperties object: a regional solar yield,
 * common losses, inverter efficiency, a derived performance ratio and a region-specific
 * reimbursement section. OnInitDialogPage fills the region list and, when reimbursement data is
 * stored, selects its region and builds its parameter control into paramsPanel. UpdateDialogData
 * copies values between the editors and the properties in either direction. When writing, it also
 * pushes the parameter control's edits, recomputes the results and raises a change event. The
 * shared updatingDialogData flag makes the change handlers return early while the page itself sets
 * controls, and a region change swaps in that region's default data and control.
 */
namespace Brivelin.PlugIns.SolarPlants
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using CyAEC;
    using CyCore;
    using CyGUI.Base;
    using CyGUI.Controls;
    using CyUtil;

    public partial class SolarResultParameterPage : CyUserDialogPage
    {
        /// <summary>
        /// Set by SetReimbursementData and left null when the region's data creates no control, so
        /// every use below checks for null first.
        /// </summary>
        private ISolarParamsControl solarParamsControl;
        private GroupBox grpReimbursement;
        private IContainer components;
        private GroupBox grpYield;
        private Label lblRegionalSolarYield;
        private NumericEditor numRegionalSolarYield;
        private Label lblYieldUnit;
        private GroupBox grpSystemLosses;
        private Label lblPerformanceRatio;
        private NumericEditor numPerformanceRatio;
        private NumericEditor numInverterEfficiency;
        private NumericEditor numCommonLosses;
        private Label lblCommonLosses;
        private SolarYieldDropDownButton solarYieldDropDownButton;
        private Label lblSolarYieldButton;
        private Panel paramsPanel;
        private Label lblLocale;
        private UniqueStringObjectComboBox cboLocale;
        private Label lblInverterEfficiency;
        private Label lblCommonLossesDescription;

        public SolarResultParameterPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize true, only the page size and caption are read from resources and no
        /// controls are built; PostInitialize builds them later. With false, the controls are built
        /// at once.
        /// </summary>
        public SolarResultParameterPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                // These keys are the ones applied to the page itself by ApplyResources(this,
                // "$this") in InitializeComponent, so the early size and caption match the ones
                // the built page gets.
                var resources = new ComponentResourceManager(typeof(SolarResultParameterPage));
                preInitSize = ((Size)(resources.GetObject("$this.Size")));
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                this.InitializeComponent();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            base.OnInitDialogPage(sender, e);

            // If Data is not a SolarResultProperties, the combo box stays unfilled and no
            // parameter control is built.
            var solarResultProperties = this.Data as SolarResultProperties;
            if (solarResultProperties != null)
            {
                SolarData.InitializeComboBox(this.cboLocale);
                // Regions whose name is empty are dropped from the list, so index 0 below is the
                // first region that has a name. If every region is unnamed the list is empty, and
                // setting SelectedIndex to 0 throws.
                var itemsToRemove = (from o in this.cboLocale.Items.OfType<SolarData>() where string.IsNullOrEmpty(o.Name) select o).ToList();
                foreach (var item in itemsToRemove)
                    this.cboLocale.Items.Remove(item);
                this.cboLocale.SelectedIndex = 0;

                if (solarResultProperties.ReimbursementData != null)
                {
                    // Setting SelectedIdentifier raises cboLocale_SelectedIndexChanged. The flag
                    // makes that handler return early, so it does not replace the stored
                    // reimbursement data with region defaults while the page is loading.
                    this.updatingDialogData = true;
                    try
                    {
                        // Runs after the default selection at index 0, so a stored region
                        // overrides it. When no reimbursement data is stored, the first named
                        // region stays selected.
                        this.cboLocale.SelectedIdentifier = solarResultProperties.ReimbursementData.Locale;
                        // Keeps the yield drop-down's region in step with the combo box, as the
                        // region-change handler also does.
                        this.solarYieldDropDownButton.Locale = solarResultProperties.ReimbursementData.Locale;
                        this.SetReimbursementData(solarResultProperties.ReimbursementData);
                    }
                    finally
                    {
                        this.updatingDialogData = false;
                    }
                }
            }
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Control setters below raise change handlers, which can call back into this method.
            // Returning here stops that re-entry and reports no change.
            if (this.updatingDialogData)
                return UpdateDialogDataResult.NothingChanged;

            // Reports Failed without touching the flag or any control.
            var solarResultProperties = this.Data as SolarResultProperties;
            if (solarResultProperties == null)
                return UpdateDialogDataResult.Failed;

            var result = UpdateDialogDataResult.InputFieldsChanged;

            // While this is set, the three change handlers and the check at the top of this method
            // all return early.
            this.updatingDialogData = true;
            try
            {
                // True copies editor values into the properties; false copies the properties into
                // the editors.
                if (updateDialogData)
                {
                    // Percentages are kept as fractions up to 1, so an editor showing 95 % writes
                    // 0.95. The yield is unsigned and capped at 10,000,000 by its editor.
                    solarResultProperties.RegionalSolarYields = this.numRegionalSolarYield.Value;
                    solarResultProperties.CommonLosses = this.numCommonLosses.Value;
                    solarResultProperties.InverterEfficiency = this.numInverterEfficiency.Value;
                    // The performance ratio is read-only on screen and derived from the stored
                    // values. It is read back only after the three inputs above have been written,
                    // so it reflects them.
                    this.numPerformanceRatio.Value = solarResultProperties.PerformanceRatio;
                    if (this.solarParamsControl != null)
                        this.solarParamsControl.UpdateDialogData(true, solarResultProperties.ReimbursementData);

                    // Order matters: the parameter control writes its edits into ReimbursementData
                    // first, then the properties are re-initialized and recomputed. The change
                    // event is raised last, after the new results exist.
                    solarResultProperties.Initialize(false);
                    solarResultProperties.Compute(true);
                    solarResultProperties.InvokeEvent(DialogDataEventType.NonVisualParamChanged, null, EventArgs.Empty);

                    // Set only after Compute and the event have run, so an exception in either
                    // leaves InputFieldsChanged.
                    result = UpdateDialogDataResult.DataChanged;
                }
                else
                {
                    this.numRegionalSolarYield.Value = solarResultProperties.RegionalSolarYields;
                    // The drop-down gets the stored yield too, so its own SolarYield matches the
                    // editor.
                    this.solarYieldDropDownButton.SolarYield = solarResultProperties.RegionalSolarYields;
                    this.numCommonLosses.Value = solarResultProperties.CommonLosses;
                    this.numInverterEfficiency.Value = solarResultProperties.InverterEfficiency;
                    this.numPerformanceRatio.Value = solarResultProperties.PerformanceRatio;
                    if (this.solarParamsControl != null)
                        this.solarParamsControl.UpdateDialogData(false, solarResultProperties.ReimbursementData);

                    result = UpdateDialogDataResult.Updated;
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and swallowed. The result keeps whatever value was set
                // before the failure, so a failed write still reports InputFieldsChanged rather
                // than Failed.
                Logging.Log(this, exc);
            }
            finally
            {
                // Cleared in finally, so a logged exception does not leave the handlers silenced.
                this.updatingDialogData = false;
            }

            return result;
        }

        /// <summary>
        /// Assumes paramsPanel is empty. A caller switching regions must clear the old control
        /// first, or both controls stay in the panel.
        /// </summary>
        private void SetReimbursementData(SolarReimbursementData solarReimbursementData)
        {
            // The region's data may have no parameter control, so the null result is checked. In
            // that case the panel stays empty.
            this.solarParamsControl = solarReimbursementData.CreateParamsControl();
            if (this.solarParamsControl != null)
            {
                // Subscribed here and detached in cboLocale_SelectedIndexChanged before the
                // control is disposed, so each control has exactly one subscription from this
                // page.
                this.solarParamsControl.SolarReimbursementChanged += this.solarParamsControl_SolarReimbursementChanged;
                this.paramsPanel.Controls.Add(this.solarParamsControl.TheControl);
                // Initialization comes after the control is in the panel, and receives the same
                // data object the properties hold, so the control's edits land in
                // ReimbursementData.
                this.solarParamsControl.OnInitDialog(solarReimbursementData);
            }
        }

        private void cboLocale_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During load or an update pass the change is ignored entirely, including the
            // notification at the end.
            if (this.updatingDialogData)
                return;

            var solarResultProperties = this.Data as SolarResultProperties;
            if (solarResultProperties == null)
                return;

            // When the selection is not a SolarData, nothing is rebuilt, but the base notification
            // at the end still runs.
            var solarData = this.cboLocale.SelectedObject as SolarData;
            if (solarData != null)
            {
                // Only a real change of region rebuilds anything. Reselecting the current region
                // keeps the user's reimbursement edits.
                if (solarResultProperties.ReimbursementData == null ||
                        !solarData.Identifier.Equals(solarResultProperties.ReimbursementData.Locale))
                {
                    // Replaces the region's reimbursement data with its defaults, discarding prior
                    // edits. If no defaults exist the method returns before notifying, while
                    // ReimbursementData stays null.
                    solarResultProperties.ReimbursementData = SolarReimbursementData.CreateDefaultData(solarData.Identifier);
                    // Returning here also skips the control swap, so the old parameter control
                    // stays in the panel.
                    if (solarResultProperties.ReimbursementData == null)
                        return;

                    // Stamping the region on the data makes a later reselection of the same region
                    // compare equal and keep the user's edits.
                    solarResultProperties.ReimbursementData.Locale = solarData.Identifier;
                    this.solarYieldDropDownButton.Locale = solarResultProperties.ReimbursementData.Locale;

                    if (this.solarParamsControl != null)
                    {
                        // The handler is detached before the old control is disposed, so a
                        // dispose-time event cannot reach this page.
                        this.solarParamsControl.SolarReimbursementChanged -= this.solarParamsControl_SolarReimbursementChanged;
                        this.solarParamsControl.TheControl.Dispose();
                    }

                    // Clearing the panel removes the disposed control so SetReimbursementData
                    // starts with an empty panel.
                    this.paramsPanel.Controls.Clear();
                    this.SetReimbursementData(solarResultProperties.ReimbursementData);

                    // The new control shows the fresh default data at once, instead of waiting for
                    // the next update pass.
                    if (this.solarParamsControl != null)
                        this.solarParamsControl.UpdateDialogData(false, solarResultProperties.ReimbursementData);
                }
            }

            // Reached both after a rebuild and when the same region is reselected, so either way
            // the base page hears of a non-visual parameter change.
            base.OnNonVisualParamChanged(sender, e);
        }

        private void solarParamsControl_SolarReimbursementChanged(object sender, EventArgs e)
        {
            if (this.updatingDialogData)
                return;

            // Edits made inside the parameter control are forwarded as a non-visual parameter
            // change, unless the page is loading or updating.
            base.OnNonVisualParamChanged(sender, e);
        }

        private void solarYieldDropDownButton_SolarYieldSelected(object sender, EventArgs e)
        {
            // Ignored during an update pass, when UpdateDialogData itself sets the drop-down's
            // yield.
            if (this.updatingDialogData)
                return;

            // Copies the yield picked from the drop-down into the editor. The page is then flagged
            // as changed so the value is written back on the next update.
            this.numRegionalSolarYield.Value = this.solarYieldDropDownButton.SolarYield;
            this.OnDialogPageChanged(sender, e);
        }

        /// <summary>
        ///  Performs post-initialization of dialogpage that is opened from a dialog
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            // Builds the controls the pre-initializing constructor skipped. It also wires the
            // combo box and drop-down handlers, so neither can fire before this runs.
            this.InitializeComponent();
        }

        /// <summary>
        /// NumericEditor maxima: 1 for both percentages, which is 100 %. The regional yield is
        /// capped at 10,000,000 and cannot be negative.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarResultParameterPage));
            this.grpReimbursement = new System.Windows.Forms.GroupBox();
            this.paramsPanel = new System.Windows.Forms.Panel();
            this.grpYield = new System.Windows.Forms.GroupBox();
            this.lblSolarYieldButton = new System.Windows.Forms.Label();
            this.solarYieldDropDownButton = new SolarYieldDropDownButton();
            this.lblYieldUnit = new System.Windows.Forms.Label();
            this.numRegionalSolarYield = new CyGUI.Controls.NumericEditor();
            this.lblRegionalSolarYield = new System.Windows.Forms.Label();
            this.grpSystemLosses = new System.Windows.Forms.GroupBox();
            this.lblCommonLossesDescription = new System.Windows.Forms.Label();
            this.lblPerformanceRatio = new System.Windows.Forms.Label();
            this.numPerformanceRatio = new CyGUI.Controls.NumericEditor();
            this.numInverterEfficiency = new CyGUI.Controls.NumericEditor();
            this.numCommonLosses = new CyGUI.Controls.NumericEditor();
            this.lblCommonLosses = new System.Windows.Forms.Label();
            this.lblInverterEfficiency = new System.Windows.Forms.Label();
            this.lblLocale = new System.Windows.Forms.Label();
            this.cboLocale = new CyGUI.Controls.UniqueStringObjectComboBox();
            this.grpReimbursement.SuspendLayout();
            this.grpYield.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionalSolarYield)).BeginInit();
            this.grpSystemLosses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPerformanceRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInverterEfficiency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCommonLosses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.grpReimbursement.Controls.Add(this.paramsPanel);
            resources.ApplyResources(this.grpReimbursement, "grpReimbursement");
            this.grpReimbursement.Name = "grpReimbursement";
            this.grpReimbursement.TabStop = false;
            resources.ApplyResources(this.paramsPanel, "paramsPanel");
            this.paramsPanel.Name = "paramsPanel";
            this.grpYield.Controls.Add(this.lblSolarYieldButton);
            this.grpYield.Controls.Add(this.solarYieldDropDownButton);
            this.grpYield.Controls.Add(this.lblYieldUnit);
            this.grpYield.Controls.Add(this.numRegionalSolarYield);
            this.grpYield.Controls.Add(this.lblRegionalSolarYield);
            resources.ApplyResources(this.grpYield, "grpYield");
            this.grpYield.Name = "grpYield";
            this.grpYield.TabStop = false;
            resources.ApplyResources(this.lblSolarYieldButton, "lblSolarYieldButton");
            this.lblSolarYieldButton.Name = "lblSolarYieldButton";
            this.solarYieldDropDownButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.solarYieldDropDownButton.FlatAppearance.BorderSize = 0;
            this.solarYieldDropDownButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.solarYieldDropDownButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.solarYieldDropDownButton, "solarYieldDropDownButton");
            this.solarYieldDropDownButton.Name = "solarYieldDropDownButton";
            this.solarYieldDropDownButton.SplitButton = false;
            this.solarYieldDropDownButton.UseVisualStyleBackColor = true;
            this.solarYieldDropDownButton.SolarYieldChanged += new System.EventHandler(this.solarYieldDropDownButton_SolarYieldSelected);
            resources.ApplyResources(this.lblYieldUnit, "lblYieldUnit");
            this.lblYieldUnit.Name = "lblYieldUnit";
            this.numRegionalSolarYield.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numRegionalSolarYield, "numRegionalSolarYield");
            this.numRegionalSolarYield.MaxValue = 10000000D;
            this.numRegionalSolarYield.Name = "numRegionalSolarYield";
            this.numRegionalSolarYield.ValueType = CyGUI.Controls.NumericValueType.UnsignedDouble;
            resources.ApplyResources(this.lblRegionalSolarYield, "lblRegionalSolarYield");
            this.lblRegionalSolarYield.Name = "lblRegionalSolarYield";
            this.grpSystemLosses.Controls.Add(this.lblCommonLossesDescription);
            this.grpSystemLosses.Controls.Add(this.lblPerformanceRatio);
            this.grpSystemLosses.Controls.Add(this.numPerformanceRatio);
            this.grpSystemLosses.Controls.Add(this.numInverterEfficiency);
            this.grpSystemLosses.Controls.Add(this.numCommonLosses);
            this.grpSystemLosses.Controls.Add(this.lblCommonLosses);
            this.grpSystemLosses.Controls.Add(this.lblInverterEfficiency);
            resources.ApplyResources(this.grpSystemLosses, "grpSystemLosses");
            this.grpSystemLosses.Name = "grpSystemLosses";
            this.grpSystemLosses.TabStop = false;
            resources.ApplyResources(this.lblCommonLossesDescription, "lblCommonLossesDescription");
            this.lblCommonLossesDescription.Name = "lblCommonLossesDescription";
            resources.ApplyResources(this.lblPerformanceRatio, "lblPerformanceRatio");
            this.lblPerformanceRatio.Name = "lblPerformanceRatio";
            this.numPerformanceRatio.BackColor = System.Drawing.Color.Transparent;
            this.numPerformanceRatio.Editable = false;
            resources.ApplyResources(this.numPerformanceRatio, "numPerformanceRatio");
            this.numPerformanceRatio.Name = "numPerformanceRatio";
            this.numPerformanceRatio.ValueType = CyGUI.Controls.NumericValueType.Percentage;
            this.numInverterEfficiency.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numInverterEfficiency, "numInverterEfficiency");
            this.numInverterEfficiency.MaxValue = 1D;
            this.numInverterEfficiency.Name = "numInverterEfficiency";
            this.numInverterEfficiency.ValueType = CyGUI.Controls.NumericValueType.Percentage;
            this.numCommonLosses.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numCommonLosses, "numCommonLosses");
            this.numCommonLosses.MaxValue = 1D;
            this.numCommonLosses.Name = "numCommonLosses";
            this.numCommonLosses.ValueType = CyGUI.Controls.NumericValueType.Percentage;
            resources.ApplyResources(this.lblCommonLosses, "lblCommonLosses");
            this.lblCommonLosses.Name = "lblCommonLosses";
            resources.ApplyResources(this.lblInverterEfficiency, "lblInverterEfficiency");
            this.lblInverterEfficiency.Name = "lblInverterEfficiency";
            resources.ApplyResources(this.lblLocale, "lblLocale");
            this.lblLocale.Name = "lblLocale";
            this.cboLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLocale.FormattingEnabled = true;
            resources.ApplyResources(this.cboLocale, "cboLocale");
            this.cboLocale.Name = "cboLocale";
            this.cboLocale.SelectedIndexChanged += new System.EventHandler(this.cboLocale_SelectedIndexChanged);
            this.Controls.Add(this.lblLocale);
            this.Controls.Add(this.cboLocale);
            this.Controls.Add(this.grpSystemLosses);
            this.Controls.Add(this.grpYield);
            this.Controls.Add(this.grpReimbursement);
            this.Name = "SolarResultParameterPage";
            resources.ApplyResources(this, "$this");
            this.grpReimbursement.ResumeLayout(false);
            this.grpYield.ResumeLayout(false);
            this.grpYield.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRegionalSolarYield)).EndInit();
            this.grpSystemLosses.ResumeLayout(false);
            this.grpSystemLosses.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPerformanceRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInverterEfficiency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCommonLosses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
