/*
 * Provides a dialog page for the drawing style of a solar plant, with line and fill previews for
 * the elements, the mounting system, anchor points, the laying area and holes. OnInitDialogPage
 * hands each preview the matching property object of the page's Data, which must be a
 * BaseSolarPlantProperties; UpdateDialogData only guards against re-entry and reports the
 * direction of the update. Controls are built either in the constructor or, on the pre-initialize
 * path, later in PostInitialize, and every preview change is routed to OnNonVisualParamChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo3D.Solid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.PlugIns.SolarPlants.Properties;


namespace Brivelin.PlugIns.SolarPlants.Plants
{
    public class SolarPlantDisplayPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Builds the controls immediately.
        /// </summary>
        public SolarPlantDisplayPropertiesPage() : this(false)
        {
        }

        /// <summary>
        /// With preInitialize true, only the page size and text are read from the type's resources
        /// under the keys $this.Size and $this.Text, and no controls are created; PostInitialize
        /// builds them later.
        /// </summary>
        public SolarPlantDisplayPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                var resources = new System.Resources.ResourceManager(typeof (SolarPlantDisplayPropertiesPage));
                preInitSize = (Size) resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();
            }
        }

        /// <summary>
        /// Without BaseSolarPlantProperties data, returns before base.OnInitDialogPage runs.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            var basePlantProps = Data as BaseSolarPlantProperties;
            if (basePlantProps == null) return;

            // Binds each preview to the matching property of Data; the fill previews hold
            // FillProperties null from componentHandler until they are set here.
            prvElementLineProps.LineProperties = basePlantProps.ElementLineProps;

            prvMountingLineProps.LineProperties = basePlantProps.MountingLineProps;

            prvAnchorLineProps.LineProperties = basePlantProps.AnchorLineProps;

            prvElementFillProps.FillProperties = basePlantProps.ElementFillProps;

            prvAreaLineProps.LineProperties = basePlantProps.AreaLineProps;

            prvAreaFillProps.FillProperties = basePlantProps.AreaFillProps;

            prvHoleLineProps.LineProperties = basePlantProps.HoleLineProps;

            prvHoleFillProps.FillProperties = basePlantProps.HoleFillProps;
            // Clears the re-entry flag before the base call so that a later UpdateDialogData is
            // not short-circuited.
            updatingDialogData = false;
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Returns success at once while a call is already running and noData when Data is not
        /// BaseSolarPlantProperties. Otherwise the result only reflects the direction: true gives
        /// setSuccessfull, false gives retrieveSuccessfull, and unknownError remains if the body
        /// throws.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.success;
            }
            if (!(Data is BaseSolarPlantProperties))
            {
                return UpdateDialogDataResult.noData;
            }

            var retVal = UpdateDialogDataResult.unknownError;

            // Set before the try and cleared in finally, so the flag resets even when an exception
            // is logged.
            updatingDialogData = true;

            try
            {
                if (updateDialogData)
                {
                    retVal = UpdateDialogDataResult.setSuccessfull;
                }
                else
                {
                    retVal = UpdateDialogDataResult.retrieveSuccessfull;
                }

            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
            finally
            {
                updatingDialogData = false;
            }
            return retVal;
        }

        /// <summary>
        /// componentHandler has to run first because the subscriptions need the preview controls it
        /// creates; each of the eight previews then reports its changes to OnNonVisualParamChanged.
        /// </summary>
        private void InitializeComponent()
        {
            componentHandler();
            prvElementLineProps.PropertiesChanged += OnNonVisualParamChanged;
            prvMountingLineProps.PropertiesChanged += OnNonVisualParamChanged;
            prvAnchorLineProps.PropertiesChanged += OnNonVisualParamChanged;
            prvElementFillProps.PropertiesChanged += OnNonVisualParamChanged;
            prvAreaLineProps.PropertiesChanged += OnNonVisualParamChanged;
            prvAreaFillProps.PropertiesChanged += OnNonVisualParamChanged;
            prvHoleLineProps.PropertiesChanged += OnNonVisualParamChanged;
            prvHoleFillProps.PropertiesChanged += OnNonVisualParamChanged;
        }

        /// <summary>
        /// Builds the controls after base post-initialization; the pre-initialize constructor
        /// leaves this step to here.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional call lets disposal go ahead while components is still
                // unassigned.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// From top to bottom the rows are element line and fill, mounting line, anchor line, area
        /// line and fill, and hole line and fill.
        /// </summary>
        private IContainer components;
        private GroupBox grpDrawing;
        private Label lblHoleLineProps;
        private Label lblAreaLineProps;
        private SimpleFillPropertiesPreview prvHoleFillProps;
        private LinePropertiesPreview prvHoleLineProps;
        private SimpleFillPropertiesPreview prvAreaFillProps;
        private LinePropertiesPreview prvAreaLineProps;
        private SimpleFillPropertiesPreview prvElementFillProps;
        private Label lblAnchorLineProps;
        private Label lblMountingLineProps;
        private LinePropertiesPreview prvAnchorLineProps;
        private LinePropertiesPreview prvMountingLineProps;
        private Label lblElementLineProps;
        private LinePropertiesPreview prvElementLineProps;

        /// <summary>
        /// Creates the controls, adds them to the group box and lays them out. Labels sit at x 8
        /// and previews at x 120, each 280 by 23 pixels, in rows 29 pixels apart from y 20 (20, 49,
        /// 78 up to 223); each label is 4 pixels lower than its preview.
        /// </summary>
        void componentHandler()
        {
            this.grpDrawing = new System.Windows.Forms.GroupBox();
            this.lblHoleLineProps = new System.Windows.Forms.Label();
            this.lblAreaLineProps = new System.Windows.Forms.Label();
            this.prvHoleFillProps = new Brivelin.CyGUI.Drawing.SimpleFillPropertiesPreview();
            this.prvHoleLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.prvAreaFillProps = new Brivelin.CyGUI.Drawing.SimpleFillPropertiesPreview();
            this.prvAreaLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.prvElementFillProps = new Brivelin.CyGUI.Drawing.SimpleFillPropertiesPreview();
            this.lblAnchorLineProps = new System.Windows.Forms.Label();
            this.lblMountingLineProps = new System.Windows.Forms.Label();
            this.prvAnchorLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.prvMountingLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.lblElementLineProps = new System.Windows.Forms.Label();
            this.prvElementLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            // Layout is suspended while the properties are set and resumed at the end, so the
            // controls are arranged once.
            this.grpDrawing.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDrawing
            // 
            this.grpDrawing.Controls.Add(this.lblHoleLineProps);
            this.grpDrawing.Controls.Add(this.lblAreaLineProps);
            this.grpDrawing.Controls.Add(this.prvHoleFillProps);
            this.grpDrawing.Controls.Add(this.prvHoleLineProps);
            this.grpDrawing.Controls.Add(this.prvAreaFillProps);
            this.grpDrawing.Controls.Add(this.prvAreaLineProps);
            this.grpDrawing.Controls.Add(this.prvElementFillProps);
            this.grpDrawing.Controls.Add(this.lblAnchorLineProps);
            this.grpDrawing.Controls.Add(this.lblMountingLineProps);
            this.grpDrawing.Controls.Add(this.prvAnchorLineProps);
            this.grpDrawing.Controls.Add(this.prvMountingLineProps);
            this.grpDrawing.Controls.Add(this.lblElementLineProps);
            this.grpDrawing.Controls.Add(this.prvElementLineProps);
            // The group box starts at the page origin; its height of 260 leaves 14 pixels below
            // the last preview, which ends at 223 + 23 = 246.
            this.grpDrawing.Location = new System.Drawing.Point(0, 0);
            this.grpDrawing.Name = "grpDrawing";
            this.grpDrawing.Size = new System.Drawing.Size(412, 260);
            this.grpDrawing.TabIndex = 3;
            this.grpDrawing.TabStop = false;
            // Captions are set as literal strings here, not read from resources.
            this.grpDrawing.Text = "Darstellung";
            // 
            // lblHoleLineProps
            // 
            this.lblHoleLineProps.AutoSize = true;
            this.lblHoleLineProps.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHoleLineProps.Location = new System.Drawing.Point(8, 198);
            this.lblHoleLineProps.Name = "lblHoleLineProps";
            this.lblHoleLineProps.Size = new System.Drawing.Size(61, 13);
            // Tab indexes follow the rows from top to bottom, labels included, from 0 for the
            // element line label to 12 for the hole fill preview.
            this.lblHoleLineProps.TabIndex = 10;
            this.lblHoleLineProps.Text = "Störflächen";
            // 
            // lblAreaLineProps
            // 
            this.lblAreaLineProps.AutoSize = true;
            this.lblAreaLineProps.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAreaLineProps.Location = new System.Drawing.Point(8, 140);
            this.lblAreaLineProps.Name = "lblAreaLineProps";
            this.lblAreaLineProps.Size = new System.Drawing.Size(78, 13);
            this.lblAreaLineProps.TabIndex = 7;
            this.lblAreaLineProps.Text = "Verlegebereich";
            // 
            // prvHoleFillProps
            // 
            this.prvHoleFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
            // Left null here; OnInitDialogPage supplies the fill properties.
            this.prvHoleFillProps.FillProperties = null;
            this.prvHoleFillProps.Location = new System.Drawing.Point(120, 223);
            this.prvHoleFillProps.Name = "prvHoleFillProps";
            this.prvHoleFillProps.Size = new System.Drawing.Size(280, 23);
            this.prvHoleFillProps.TabIndex = 12;
            this.prvHoleFillProps.Text = "fillPropertiesPreview3";
            // 
            // prvHoleLineProps
            // 
            this.prvHoleLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            // Hole line row at y 194, paired with its label at y 198.
            this.prvHoleLineProps.Location = new System.Drawing.Point(120, 194);
            this.prvHoleLineProps.Name = "prvHoleLineProps";
            this.prvHoleLineProps.Size = new System.Drawing.Size(280, 23);
            this.prvHoleLineProps.TabIndex = 11;
            // 
            // prvAreaFillProps
            // 
            this.prvAreaFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvAreaFillProps.FillProperties = null;
            // The area fill sits in the row below the area line preview and, like the other fill
            // previews, has no label of its own.
            this.prvAreaFillProps.Location = new System.Drawing.Point(120, 165);
            this.prvAreaFillProps.Name = "prvAreaFillProps";
            this.prvAreaFillProps.Size = new System.Drawing.Size(280, 23);
            this.prvAreaFillProps.TabIndex = 9;
            this.prvAreaFillProps.Text = "fillPropertiesPreview2";
            // 
            // prvAreaLineProps
            // 
            this.prvAreaLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvAreaLineProps.Location = new System.Drawing.Point(120, 136);
            this.prvAreaLineProps.Name = "prvAreaLineProps";
            this.prvAreaLineProps.Size = new System.Drawing.Size(280, 23);
            this.prvAreaLineProps.TabIndex = 8;
            // 
            // prvElementFillProps
            // 
            this.prvElementFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvElementFillProps.FillProperties = null;
            // Element fill row at y 49, directly below the element line preview.
            this.prvElementFillProps.Location = new System.Drawing.Point(120, 49);
            this.prvElementFillProps.Name = "prvElementFillProps";
            this.prvElementFillProps.Size = new System.Drawing.Size(280, 23);
            this.prvElementFillProps.TabIndex = 2;
            // 
            // lblAnchorLineProps
            // 
            this.lblAnchorLineProps.AutoSize = true;
            this.lblAnchorLineProps.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAnchorLineProps.Location = new System.Drawing.Point(8, 111);
            this.lblAnchorLineProps.Name = "lblAnchorLineProps";
            this.lblAnchorLineProps.Size = new System.Drawing.Size(101, 13);
            this.lblAnchorLineProps.TabIndex = 5;
            this.lblAnchorLineProps.Text = "Befestigungspunkte";
            // 
            // lblMountingLineProps
            // 
            this.lblMountingLineProps.AutoSize = true;
            this.lblMountingLineProps.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMountingLineProps.Location = new System.Drawing.Point(8, 82);
            this.lblMountingLineProps.Name = "lblMountingLineProps";
            this.lblMountingLineProps.Size = new System.Drawing.Size(81, 13);
            this.lblMountingLineProps.TabIndex = 3;
            this.lblMountingLineProps.Text = "Montagesystem";
            // 
            // prvAnchorLineProps
            // 
            this.prvAnchorLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvAnchorLineProps.Location = new System.Drawing.Point(120, 107);
            this.prvAnchorLineProps.Name = "prvAnchorLineProps";
            this.prvAnchorLineProps.Size = new System.Drawing.Size(280, 23);
            this.prvAnchorLineProps.TabIndex = 6;
            // 
            // prvMountingLineProps
            // 
            this.prvMountingLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvMountingLineProps.Location = new System.Drawing.Point(120, 78);
            this.prvMountingLineProps.Name = "prvMountingLineProps";
            this.prvMountingLineProps.Size = new System.Drawing.Size(280, 23);
            this.prvMountingLineProps.TabIndex = 4;
            // 
            // lblElementLineProps
            // 
            this.lblElementLineProps.AutoSize = true;
            this.lblElementLineProps.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblElementLineProps.Location = new System.Drawing.Point(8, 24);
            this.lblElementLineProps.Name = "lblElementLineProps";
            this.lblElementLineProps.Size = new System.Drawing.Size(74, 13);
            this.lblElementLineProps.TabIndex = 0;
            this.lblElementLineProps.Text = "Solarelemente";
            // 
            // prvElementLineProps
            // 
            this.prvElementLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            // First row of the group box, at y 20.
            this.prvElementLineProps.Location = new System.Drawing.Point(120, 20);
            this.prvElementLineProps.Name = "prvElementLineProps";
            this.prvElementLineProps.Size = new System.Drawing.Size(280, 23);
            this.prvElementLineProps.TabIndex = 1;
            // 
            // SolarPlantDisplayPropertiesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDrawing);
            this.Name = "SolarPlantDisplayPropertiesPage";
            // The page is 417 by 267, slightly larger than the group box of 412 by 260.
            this.Size = new System.Drawing.Size(417, 267);
            // Resumes the group box without an immediate layout, forces one with PerformLayout,
            // then resumes the page itself.
            this.grpDrawing.ResumeLayout(false);
            this.grpDrawing.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
