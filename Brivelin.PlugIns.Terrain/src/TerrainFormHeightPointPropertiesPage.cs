/*
 * Shows a terrain-form height point in a property page, with its X, Y and height in three numeric
 * editors and its label's text settings in a text data selector. On init, the page searches the
 * document for the point's label text and uses it to seed the text settings. UpdateDialogData then
 * moves the coordinates between the data object and the editors, in either direction. A flag
 * guards that method against nested calls.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Edits the X, Y and height of a height point and the text of its label.
    /// </summary>
    public class TerrainFormHeightPointPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Designer container; Dispose skips it while it is null.
        /// </summary>
        private IContainer components;
        private UltraGroupBox grpDimensions;
        private NumericEditor numHeight;
        private Label lblHeight;
        private NumericEditor numY;
        private Label lblY;
        private NumericEditor numX;
        private Label lblX;
        private TextDataSelector textDataSelector;
        private Label label1;
        
        public TerrainFormHeightPointPropertiesPage()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the handlers are attached to editor
            // fields that it creates.
            AttachEventHandlers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// For an existing point, the label's text settings are copied from the first
        /// BHeightPointText whose parent has this point's guid.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            var data = Data as TerrainFormHeightPointProperties;
            if (data != null)
            {
                var fhp = (data.Parent as TerrainFormHeightPoint);
                if (fhp != null)
                {
                    // Labels are matched through their parent's guid, not through a reference to
                    // fhp; the search is called with false.
                    foreach (var text in fhp.Document.FindBaseObjectsByType<BHeightPointText>(false))
                    {
                        // When several labels share this parent, only the first one found is used,
                        // because of the break.
                        if (text.Parent.ObjectGuid == fhp.ObjectGuid)
                        {
                            data.TextProps.CopyValuesFrom(text.TextProps);
                            break;
                        }
                    }
                }
                // Runs even when no label matched, so a new point shows its default text data.
                textDataSelector.TextData = data.TextProps.TextData;
            }
            // Base initialisation runs last, after the label settings have been seeded.
            base.OnInitDialogPage(sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A nested call returns OK without doing anything. Every exit below clears the flag,
            // so later calls are never blocked.
            if (updatingDialogData)
                return UpdateDialogDataResult.OK;
            // The flag is set before the data type check, so a nested call made even during the
            // type check returns OK.
            updatingDialogData = true;
            var cyDialogData = Data as TerrainFormHeightPointProperties;
            // Wrong data type: the flag is cleared before returning Failed.
            if (cyDialogData == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Failed;
            }
            UpdateDialogDataResult dialogDataResult;
            // False copies data into the editors and returns Changed. True copies the editors into
            // the data and returns Updated.
            if (!updateDialogData)
            {
                // The point's x and y map to numX and numY, and z holds the height shown in
                // numHeight.
                numX.Value = cyDialogData.Point.x;
                numY.Value = cyDialogData.Point.y;
                numHeight.Value = cyDialogData.Point.z;
                dialogDataResult = UpdateDialogDataResult.Changed;
            }
            else
            {
                // For example, editors showing 10, 20 and 5 write Point (10, 20, 5) and return
                // Updated.
                cyDialogData.Point.x = numX.Value;
                cyDialogData.Point.y = numY.Value;
                cyDialogData.Point.z = numHeight.Value;
                dialogDataResult = UpdateDialogDataResult.Updated;
            }
            // Reached from both branches, so the flag is always cleared on the normal path.
            updatingDialogData = false;
            return dialogDataResult;
        }

        /// <summary>
        /// Any coordinate or height edit triggers OnVisualParamChanged.
        /// </summary>
        private void AttachEventHandlers()
        {
            numHeight.ValueChanged += OnVisualParamChanged;
            numY.ValueChanged += OnVisualParamChanged;
            numX.ValueChanged += OnVisualParamChanged;
        }

        /// <summary>
        /// X is not limited. Y and height set only a minimum of -100.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TerrainFormHeightPointPropertiesPage));
            this.grpDimensions = new UltraGroupBox();
            this.numX = new NumericEditor();
            this.lblX = new Label();
            this.numY = new NumericEditor();
            this.lblY = new Label();
            this.numHeight = new NumericEditor();
            this.lblHeight = new Label();
            this.textDataSelector = new TextDataSelector();
            this.label1 = new Label();
            ((ISupportInitialize)(this.grpDimensions)).BeginInit();
            this.grpDimensions.SuspendLayout();
            ((ISupportInitialize)(this.numX)).BeginInit();
            ((ISupportInitialize)(this.numY)).BeginInit();
            ((ISupportInitialize)(this.numHeight)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.label1);
            this.grpDimensions.Controls.Add(this.textDataSelector);
            this.grpDimensions.Controls.Add(this.numX);
            this.grpDimensions.Controls.Add(this.lblX);
            this.grpDimensions.Controls.Add(this.numY);
            this.grpDimensions.Controls.Add(this.lblY);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            // 
            // numX
            // 
            this.numX.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numX, "numX");
            this.numX.MaxValue = double.MaxValue;
            this.numX.MinValue = -double.MaxValue;
            this.numX.Name = "numX";            
            this.numX.ValueType = NumericValueType.Length;
            // 
            // lblX
            // 
            resources.ApplyResources(this.lblX, "lblX");
            this.lblX.Name = "lblX";
            // 
            // numY
            // 
            this.numY.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numY, "numY");
            this.numY.MinValue = -100D;
            this.numY.Name = "numY";
            this.numY.ValueType = NumericValueType.Length;
            // 
            // lblY
            // 
            resources.ApplyResources(this.lblY, "lblY");
            this.lblY.Name = "lblY";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MinValue = -100D;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = NumericValueType.Length;
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // textDataSelector
            // 
            resources.ApplyResources(this.textDataSelector, "textDataSelector");
            this.textDataSelector.Name = "textDataSelector";
            this.textDataSelector.TextPositionControlsEnabled = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TerrainFormHeightPointPropertiesPage
            // 
            this.Controls.Add(this.grpDimensions);
            this.Name = "TerrainFormHeightPointPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            ((ISupportInitialize)(this.numX)).EndInit();
            ((ISupportInitialize)(this.numY)).EndInit();
            ((ISupportInitialize)(this.numHeight)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
