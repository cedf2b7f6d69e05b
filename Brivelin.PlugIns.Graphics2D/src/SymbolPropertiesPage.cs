/*
 * A dialog page that edits a symbol's width, height and aspect-ratio lock, and optionally line and
 * fill properties, with a live preview. OnInitDialogPage takes the SymbolProperties data, finds
 * the parent BSymbol and seeds the preview controls. UpdateDialogData then copies values into the
 * controls or back into the data, and in both directions it reapplies the aspect ratio and sets
 * which controls are enabled. AdjustSymbol clones the parent symbol once into symbolTemp and draws
 * copies of its objects, with the chosen properties, into view2DControl. The inherited
 * updatingDialogData flag stops control events from re-entering that update.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyPlugIn.Base;

namespace Brivelin.PlugIns.Graphics2D
{
    public class SymbolPropertiesPage : CyUserDialogPage
    {
        public SymbolPropertiesPage()
        {
            InitializeComponent();
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolPropertiesPage));
            this.optKeepHeight = new System.Windows.Forms.RadioButton();
            this.optKeepWidth = new System.Windows.Forms.RadioButton();
            this.chkKeepAspectRatio = new System.Windows.Forms.CheckBox();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.grpFillProps = new System.Windows.Forms.GroupBox();
            this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.chkChangeLineProps = new System.Windows.Forms.CheckBox();
            this.lblHint = new System.Windows.Forms.Label();
            this.lblHintText = new System.Windows.Forms.Label();
            this.chkChangeFillProps = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.view2DControl = new Brivelin.CyCore.V2D.View2DControl();
            this.prvFillProperties = new Brivelin.CyCore.Graphics2D.FillPropertiesPreview();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.grpDimensions.SuspendLayout();
            this.grpFillProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view2DControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // optKeepHeight
            // 
            resources.ApplyResources(this.optKeepHeight, "optKeepHeight");
            this.optKeepHeight.Name = "optKeepHeight";
            this.optKeepHeight.TabStop = true;
            this.optKeepHeight.UseVisualStyleBackColor = true;
            this.optKeepHeight.CheckedChanged += new System.EventHandler(this.optKeepHeight_CheckedChanged);
            // 
            // optKeepWidth
            // 
            resources.ApplyResources(this.optKeepWidth, "optKeepWidth");
            this.optKeepWidth.Name = "optKeepWidth";
            this.optKeepWidth.TabStop = true;
            this.optKeepWidth.UseVisualStyleBackColor = true;
            this.optKeepWidth.CheckedChanged += new System.EventHandler(this.optKeepWidth_CheckedChanged);
            // 
            // chkKeepAspectRatio
            // 
            resources.ApplyResources(this.chkKeepAspectRatio, "chkKeepAspectRatio");
            this.chkKeepAspectRatio.Name = "chkKeepAspectRatio";
            this.chkKeepAspectRatio.UseVisualStyleBackColor = true;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = 100000;
            this.numWidth.MinValue = 0.001;
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MaxValue = 100000;
            this.numHeight.MinValue = 0.001;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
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
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.optKeepHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            this.grpDimensions.Controls.Add(this.optKeepWidth);
            this.grpDimensions.Controls.Add(this.numWidth);
            this.grpDimensions.Controls.Add(this.chkKeepAspectRatio);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // grpFillProps
            // 
            this.grpFillProps.Controls.Add(this.label1);
            this.grpFillProps.Controls.Add(this.chkChangeFillProps);
            this.grpFillProps.Controls.Add(this.lblHintText);
            this.grpFillProps.Controls.Add(this.lblHint);
            this.grpFillProps.Controls.Add(this.chkChangeLineProps);
            this.grpFillProps.Controls.Add(this.view2DControl);
            this.grpFillProps.Controls.Add(this.prvFillProperties);
            this.grpFillProps.Controls.Add(this.prvLineProperties);
            resources.ApplyResources(this.grpFillProps, "grpFillProps");
            this.grpFillProps.Name = "grpFillProps";
            this.grpFillProps.TabStop = false;
            // 
            // prvLineProperties
            // 
            this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
            this.prvLineProperties.Name = "prvLineProperties";
            this.prvLineProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.NonVisualParamChanged);
            // 
            // chkChangeLineProps
            // 
            resources.ApplyResources(this.chkChangeLineProps, "chkChangeLineProps");
            this.chkChangeLineProps.Name = "chkChangeLineProps";
            this.chkChangeLineProps.UseVisualStyleBackColor = true;
            // 
            // lblHint
            // 
            resources.ApplyResources(this.lblHint, "lblHint");
            this.lblHint.ForeColor = System.Drawing.Color.Green;
            this.lblHint.Name = "lblHint";
            // 
            // lblHintText
            // 
            this.lblHintText.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.lblHintText, "lblHintText");
            this.lblHintText.Name = "lblHintText";
            // 
            // chkChangeFillProps
            // 
            resources.ApplyResources(this.chkChangeFillProps, "chkChangeFillProps");
            this.chkChangeFillProps.Name = "chkChangeFillProps";
            this.chkChangeFillProps.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // view2DControl
            // 
            this.view2DControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.view2DControl, "view2DControl");
            this.view2DControl.Name = "view2DControl";
            this.view2DControl.Loaded += new System.EventHandler(this.view2DControl_Loaded);
            // 
            // prvFillProperties
            // 
            this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvFillProperties.FillProperties = null;
            resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
            this.prvFillProperties.Name = "prvFillProperties";
            this.prvFillProperties.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.NonVisualParamChanged);
            // 
            // SymbolPropertiesPage
            // 
            this.Controls.Add(this.grpFillProps);
            this.Controls.Add(this.grpDimensions);
            this.Name = "SymbolPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            this.grpFillProps.ResumeLayout(false);
            this.grpFillProps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view2DControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private System.Windows.Forms.RadioButton optKeepHeight;
        private System.Windows.Forms.RadioButton optKeepWidth;
        private System.Windows.Forms.CheckBox chkKeepAspectRatio;
        private System.Windows.Forms.Label lblHeight;
        private NumericEditor numHeight;
        private NumericEditor numWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.GroupBox grpFillProps;
        private FillPropertiesPreview prvFillProperties;
        private LinePropertiesPreview prvLineProperties;
        private View2DControl view2DControl;
        /// <summary>
        /// Reassigned from Data in both OnInitDialogPage and UpdateDialogData.
        /// </summary>
        private SymbolProperties symbolProperties;

        private readonly System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckBox chkChangeFillProps;
        private System.Windows.Forms.Label lblHintText;
        private System.Windows.Forms.Label lblHint;
        private System.Windows.Forms.CheckBox chkChangeLineProps;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Cloned from grandparentFoil on the first AdjustSymbol call that has a parent, and kept
        /// after that; it stays null while there is no parent BSymbol.
        /// </summary>
        private BSymbol symbolTemp;
        /// <summary>
        /// Null when the properties' parent is not a BSymbol. In that case AdjustSymbol only clears
        /// the preview.
        /// </summary>
        private BSymbol grandparentFoil;

        #region DialogPage Implementation

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            symbolProperties = Data as SymbolProperties;
            if (symbolProperties != null)
            {
                grandparentFoil = symbolProperties.Parent as BSymbol;

                // if there are any symbol objects that have no fill properties, enable the change fill props checkbox
                chkChangeFillProps.Enabled = symbolProperties.EmptyFillPropsIndizies.Count > 0;

                // init preview control settings so it can show the current values
                prvLineProperties.LineProperties = symbolProperties.LineProps ?? new LineProperties();
                // The fallbacks give each preview an object to display even when the data holds no
                // properties, which means "leave unchanged".
                prvFillProperties.FillProperties = symbolProperties.FillProps ?? new CyCore.Hatchures.HatchFillProperties();
            }

            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Returns NoChange on re-entry, which happens when assigning control values below
            // fires change events that lead back here.
            if (updatingDialogData)
                return UpdateDialogDataResult.NoChange;

            symbolProperties = Data as SymbolProperties;
            if (symbolProperties == null)
                return UpdateDialogDataResult.Failure;

            updatingDialogData = true;
            UpdateDialogDataResult result;
            if (!updateDialogData)
            {
                // dialog must be filled with data
                numWidth.Value = symbolProperties.Width;
                numHeight.Value = symbolProperties.Height;
                chkKeepAspectRatio.Checked = symbolProperties.KeepAspectRatio;
                optKeepWidth.Checked = symbolProperties.KeepWidth;
                // The two radio buttons are always set opposite to each other from the single
                // KeepWidth value.
                optKeepHeight.Checked = !symbolProperties.KeepWidth;
                // A checkbox is ticked exactly when the data already carries the corresponding
                // properties.
                chkChangeFillProps.Checked = symbolProperties.FillProps != null;
                chkChangeLineProps.Checked = symbolProperties.LineProps != null;
                result = UpdateDialogDataResult.DialogUpdated;
            }
            else
            {
                // apply dialog data to object

                // change fill and line properties only if indicated
                symbolProperties.FillProps = chkChangeFillProps.Checked ? prvFillProperties.FillProperties : null;
                symbolProperties.LineProps = chkChangeLineProps.Checked ? prvLineProperties.LineProperties : null;

                // if the user indicated not to change fill props, we have to make sure that every item without its own fill props have no fill props at all, too
                if (symbolProperties.FillProps == null && symbolTemp != null)
                {
                    // The indices refer to positions in symbolTemp.V2DObjects. This step only runs
                    // once symbolTemp exists, which means after AdjustSymbol has cloned a parent
                    // symbol.
                    foreach (int index in symbolProperties.EmptyFillPropsIndizies)
                        if (symbolTemp.V2DObjects[index].FillProps != null)
                            symbolTemp.V2DObjects[index].FillProps.FillStyle = FillStyle.None;
                }

                symbolProperties.Width = numWidth.Value;
                symbolProperties.Height = numHeight.Value;
                symbolProperties.KeepAspectRatio = chkKeepAspectRatio.Checked;
                symbolProperties.KeepWidth = optKeepWidth.Checked;
                // It must run after FillProps and LineProps are written, because AdjustSymbol
                // reads them from symbolProperties.
                AdjustSymbol(); // temp symbol always has to correspond exactly with dialog data
                result = UpdateDialogDataResult.Success;
            }

            // This runs in both directions and returns true whenever the ratio is locked, so in
            // that case the editors are always rewritten. For example, with KeepWidth, Width 10
            // and ratio 2, Height becomes 5; with Height kept, Height 5 and ratio 2, Width becomes
            // 10.
            if (AdjustDimensionsToAspectRatio(symbolProperties))
            {
                // one of the dimensions has had to be modified
                numWidth.Value = symbolProperties.Width;
                numHeight.Value = symbolProperties.Height;
            }

            // Called last so that enabling follows the final data values.
            SetControlState();

            updatingDialogData = false;
            return result;
        }

        #endregion

        #region Event Handling

        private void NonVisualParamChanged(object sender, PropertiesPreviewEventArgs e)
        {
            // The change is reported to the base page first, and then the preview is redrawn with
            // the new properties.
            OnNonVisualParamChanged(sender, e);
            AdjustSymbol();
        }

        private void optKeepWidth_CheckedChanged(object sender, EventArgs e)
        {
            if(updatingDialogData)
                return;

            // Assigning the other button's Checked fires its handler, and the flag makes that
            // handler return at once instead of changing this button back.
            updatingDialogData = true;   // so changing this control in code will not trigger its changed event
            optKeepHeight.Checked = !optKeepWidth.Checked;
            updatingDialogData = false;

            OnDialogPageChanged(optKeepWidth, null);
        }

        private void optKeepHeight_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;

            updatingDialogData = true;   // so changing this control in code will not trigger its changed event
            optKeepWidth.Checked = !optKeepHeight.Checked;  // adjacent buttons are not mutual exclusive "per se", so we need this additional code
            updatingDialogData = false;

            OnDialogPageChanged(optKeepHeight, null);
        }

        #endregion

        /// <summary>
        /// With the ratio locked, only the kept dimension can be edited and the keep-width and
        /// keep-height buttons are enabled. With it unlocked, both dimensions are editable and
        /// those buttons are disabled. Preview enabling follows the data, not the checkboxes, so it
        /// only changes after the next UpdateDialogData.
        /// </summary>
        private void SetControlState()
        {
            if (symbolProperties == null)
                return;

            if (symbolProperties.KeepAspectRatio)
            {
                numWidth.Enabled = symbolProperties.KeepWidth;
                numHeight.Enabled = !symbolProperties.KeepWidth;
                optKeepWidth.Enabled = true;
                optKeepHeight.Enabled = true;
            }
            else
            {
                numWidth.Enabled = true;
                numHeight.Enabled = true;
                optKeepWidth.Enabled = false;
                optKeepHeight.Enabled = false;
            }

            prvFillProperties.Enabled = symbolProperties.FillProps != null;
            prvLineProperties.Enabled = symbolProperties.LineProps != null;
        }

        private static bool AdjustDimensionsToAspectRatio(SymbolProperties symbolProps)
        {
            if (symbolProps == null || !symbolProps.KeepAspectRatio)
                return false;

            // Both branches treat the ratio as width divided by height, so the kept dimension
            // fixes the other one.
            if (symbolProps.KeepWidth)
                symbolProps.Height = symbolProps.Width/symbolProps.GetSymbolAspectRatio();
            else
                symbolProps.Width = symbolProps.Height*symbolProps.GetSymbolAspectRatio();

            return true;
        }

        /// <summary>
        /// Adjusts temp symbol to reflect dialog data.
        /// </summary>
        private void AdjustSymbol()
        {
            // The view is cleared first, so the preview is left empty if no symbol can be built.
            view2DControl.ClearView();

            if (symbolTemp == null)
            {
                if (grandparentFoil != null)
                    symbolTemp = (BSymbol) grandparentFoil.Clone();
                else
                    return;
            }

            V2DObjectCollList objects = symbolTemp.V2DObjects.Copy();
            // Values are copied only into objects that already have their own fill or line
            // properties. Objects without them keep drawing as before.
            foreach (V2DObject v2DObject in objects)
            {
                if (v2DObject.FillProps != null && symbolProperties.FillProps != null)
                {
                    // we don't want to change the whole object but only its (line and) fill props and only as much as necessary
                    v2DObject.FillProps.CopyValuesFrom(symbolProperties.FillProps);
                }
                if (v2DObject.LineProps != null && symbolProperties.LineProps != null)
                {
                    v2DObject.LineProps.CopyValuesFrom(symbolProperties.LineProps);
                }
            }
            // Updates are switched off while the objects are added and zoomed, then switched back
            // on.
            view2DControl.DisableUpdate();
            view2DControl.Add(objects, true);
            view2DControl.ZoomAll();
            view2DControl.EnableUpdate(true);
        }

        private void view2DControl_Loaded(object sender, EventArgs e)
        {
            // The first preview is drawn once the view control reports that it has loaded.
            AdjustSymbol();
        }
    }
}
