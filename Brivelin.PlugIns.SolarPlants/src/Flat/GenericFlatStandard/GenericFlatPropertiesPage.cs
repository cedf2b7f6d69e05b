/*
 * Edits a GenericFlatProperties object taken from Data: the module catalog file, its dimensions
 * and peak power, module orientation, stand, profile, clamps and the solar area name.
 * OnInitDialogPage first runs the file-changed handler to load the scene objects, then fills the
 * orientation, stand, profile and clamp combos. UpdateDialogData copies values both ways between
 * the controls and the properties. Each change handler writes into the properties, calls
 * LoadObjects, refreshes the controls with UpdateDialogData(false) and raises OnDialogPageChanged.
 * The shared updatingDialogData flag is set while code fills controls, so that the change events
 * this raises return early instead of writing half-loaded values back.
 */
using System;
using System.IO;
using System.Linq;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Dialogs;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyVisu.Public;
using Brivelin.CyPlugIn;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Brivelin.PlugIns.SolarPlants.Plants;

namespace Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard
{
    public partial class GenericFlatPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericFlatPropertiesPage"/> class.
        /// </summary>
        public GenericFlatPropertiesPage()
        {
            InitializeComponent();
        }
        
        private void LoadStandAndProfile()
        {
            // The previous flag value is saved and restored in finally rather than cleared, so a
            // caller that already set the flag keeps it; finally also runs on the early return
            // when Data is not a GenericFlatProperties.
            bool updatingDialogDataTemp = updatingDialogData;
            updatingDialogData = true;
            try
            {
                var properties = Data as GenericFlatProperties;
                if (properties == null)
                    return;

                cboMounting.Items.Clear();
                cboMounting.Items.Add(Resources.Strings.strHorizontalMounting);
                cboMounting.Items.Add(Resources.Strings.strVerticalMounting);
                // Item order must match the enum values, because ComboBoxChanged_UpdatingDialog
                // casts SelectedIndex straight back to eModulOrientation; an enum value of 2 or
                // more would make this assignment throw, and the empty catch swallows it.
                cboMounting.SelectedIndex = (int)properties.ModuleOrientation;

                // The check box starts cleared and disabled here; UpdateDialogData(false)
                // re-enables it only for vertical orientation.
                cBStandBetweenModul.Checked = false;
                cBStandBetweenModul.Enabled = false;
            }
            catch
            {
                // ignored
            }
            finally
            {
                updatingDialogData = updatingDialogDataTemp;
            }
        }

        private void LoadStand()
        {
            bool updatingDialogDataTemp = updatingDialogData;
            updatingDialogData = true;
            try
            {
                var properties = Data as GenericFlatProperties;
                if (properties == null)
                    return;
                // The stand list holds one entry for either orientation, so index 0 is always
                // selected after this runs.
                cboStand.Items.Clear();
                if (properties.ModuleOrientation == Flat.FlatBase.eModulOrientation.horizontal)
                {
                    cboStand.Items.Add(Resources.Strings.strDefaultStandHori);
                    cboStand.SelectedIndex = 0;
                }
                else
                {
                    cboStand.Items.Add(Resources.Strings.strStandVert);
                    cboStand.SelectedIndex = 0;
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                updatingDialogData = updatingDialogDataTemp;
            }
        }

        private void LoadProfile()
        {
            bool updatingDialogDataTemp = updatingDialogData;
            updatingDialogData = true;
            try
            { 
                var properties = Data as GenericFlatProperties;

                if (properties == null)
                    return;
                // Both branches of the if and of the switch add the same default profile, so for a
                // known orientation the combo ends with two equal entries and index 0 selected.
                cboProfileH.Items.Clear();

                if (properties.StandOnTheEnds)
                {
                    cboProfileH.Items.Add(Resources.Strings.strDefaultProfile);
                    cboProfileH.SelectedIndex = 0;
                }
                else
                {
                    cboProfileH.Items.Add(Resources.Strings.strDefaultProfile);
                    cboProfileH.SelectedIndex = 0;
                }

                switch (properties.ModuleOrientation)
                {
                    case Flat.FlatBase.eModulOrientation.horizontal:
                        cboProfileH.Items.Add(Resources.Strings.strDefaultProfile);
                        cboProfileH.SelectedIndex = 0;
                        break;

                    case Flat.FlatBase.eModulOrientation.vertical:
                        cboProfileH.Items.Add(Resources.Strings.strDefaultProfile);
                        cboProfileH.SelectedIndex = 0;
                        break;
                }

            }
            catch
            {
                // ignored
            }
            finally
            {
                updatingDialogData = updatingDialogDataTemp;
            }
        }

        void Init_Combo_is(bool init)
        {
            // The flag is set to true unconditionally and forced back to false at the end, not
            // restored, so the combo selection changes and the chkOt check below do not reach
            // their handlers.
            updatingDialogData = true;
            var properties = Data as GenericFlatProperties;
            // On first initialization the chkOt check box is checked; its validEvent handler
            // returns at once because the flag is already set.
            if (init) chkOt.Checked = true;
            // The parts-list article is matched by the module file name without folder or
            // extension, for example a ModuleFile of "Mod.cyg" is looked up as "Mod".
            var panel = PartsListHandler.Panels.Find(a => a.ArticleName == Path.GetFileNameWithoutExtension(properties.ModuleFile));
            if (panel != null)
            {
                if (panel.MidClamps.Count > 0)
                {
                    // DataSource is cleared first because WinForms does not allow Items to be
                    // changed while a data source is bound; only the article's first clamp of each
                    // kind is offered.
                    cboMidClamps.DataSource = null;
                    cboMidClamps.Items.Clear();
                    cboMidClamps.Items.Add(panel.MidClamps[0]);

                    if (cboMidClamps.SelectedItem == null)
                        this.cboMidClamps.SelectedIndex = 0;
                }
                if (panel.EndClamps.Count > 0)
                {
                    cboEndClamps.DataSource = null;
                    cboEndClamps.Items.Clear();
                    cboEndClamps.Items.Add(panel.EndClamps[0]);

                    if (cboEndClamps.SelectedItem == null)
                        this.cboEndClamps.SelectedIndex = 0;
                }
            }

            updatingDialogData = false;
        }


        #region IDialogPage Overrides

        /// <summary>
        /// Wird aufgerufen beim Beenden des Dialogs. Sollte den Editierstatus beenden
        /// und die Dialogdaten aktualisieren.
        /// </summary>
        protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            // The module name is taken from the selector's displayed text at the moment the dialog
            // closes.
            this.OnTextBoxLeave();
            var roofPanelProperties = this.Data as GenericFlatProperties;

            if (roofPanelProperties != null)
                roofPanelProperties.ModuleName = this.catalogFileSelector.Text;
        }

        /// <summary>
        /// Wird aufgerufen zur Initialisierung der Seite.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            var roofPanelProperties = this.Data as GenericFlatProperties;
            if (roofPanelProperties != null)
            {
                this.catalogFileSelector.DisplayFilter = roofPanelProperties.ModulesDisplayFilter;
                // Called with null arguments, so the handler skips writing a file name and only
                // loads objects and refreshes the controls from the current properties.
                this.catalogFileSelector_FileChanged(null, null);
            }

            // Order matters: LoadStand and LoadProfile read ModuleOrientation and StandOnTheEnds,
            // and Init_Combo_is needs ModuleFile, all of which are set by the time these calls
            // run.
            LoadStandAndProfile();
            LoadStand();
            LoadProfile();
            Init_Combo_is(true);
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Übernimmt die Dialog-Daten. Bei updateDialogData = true als Input und
        /// false als Ausgabe von Eigenschaften.
        /// </summary>
        protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A call made while controls are being filled returns default without touching
            // anything; numStandDistance's ValueChanged handler hits this when
            // UpdateDialogData(false) sets its value.
            if(updatingDialogData)
                return default(CyGUI.Base.UpdateDialogDataResult);
            
            var properties = this.Data as GenericFlatProperties;
            if(properties == null)
                return CyGUI.Base.UpdateDialogDataResult.Ok;
            updatingDialogData = true;

            CyGUI.Base.UpdateDialogDataResult res;

            // True copies the controls into the properties and returns SetProperties; false copies
            // the properties into the controls and returns GetProperties.
            if (updateDialogData)
            {
                var os= this.Data.DialogDataObjects.OfType<SolarAreaProperties>().FirstOrDefault();
                if (os!=null)  os.ObjectName =edtSolarPlantName.Text;
                properties.Width = edtWidth.Value;
                properties.Height = edtHeight.Value;
                properties.Depth = edtDepth.Value;
                properties.ShadowDistAuto = cbShaddowDistAuto.Checked;
                properties.ObjectFile = catalogFileSelector.File;

                properties.PeakPower = numPeakPower.Value;

                properties.ModuleDistance = numDistanceBetween.Value;
                var modname = Path.GetFileNameWithoutExtension(properties.ModuleFile);
                // If the parts-list article has mid clamps, its first end and mid clamp
                // identifiers win over the combos; otherwise the combos' selected
                // MountingClampItem identifiers are used, and a selection of another type leaves
                // the ids unchanged.
                ModuleArticle mod = PartsListHandler.Panels.Find(a => a.ArticleName == modname);
                if (mod != null && mod.MidClamps.Count > 0)
                {
                    if (mod.EndClamps.Count > 0)
                        properties.EndClampId = mod.EndClamps[0];
                    if (mod.MidClamps.Count > 0)
                        properties.MidClampId = mod.MidClamps[0];
                }
                else
                {
                    var clampItem = cboMidClamps.SelectedItem as MountingClampItem;
                    if (clampItem != null)
                        properties.MidClampId = clampItem.Identifier;
                    clampItem = cboEndClamps.SelectedItem as MountingClampItem;
                    if (clampItem != null)
                        properties.EndClampId = clampItem.Identifier;
                } 

                res = UpdateDialogDataResult.SetProperties;
            }
            else
            {
                // The stand-between-modules option applies to vertical modules only, so for
                // horizontal it is forced off and disabled.
                if (properties.ModuleOrientation == Flat.FlatBase.eModulOrientation.horizontal)
                {
                    cBStandBetweenModul.Checked = false;
                    cBStandBetweenModul.Enabled = false;
                }
                else
                    cBStandBetweenModul.Enabled = true;

                var os = this.Data.DialogDataObjects.OfType<SolarAreaProperties>().FirstOrDefault();
                if (os != null) 
                    edtSolarPlantName.Text= os.ObjectName;
                edtWidth.Value = properties.Width;
                edtHeight.Value = properties.Height;
                edtDepth.Value = properties.Depth;
                cbShaddowDistAuto.Checked = properties.ShadowDistAuto;
                numDistanceBetween.Value = properties.ModuleDistance;
                cBStandBetweenModul.Checked = properties.StandOnTheEnds;
                numStandDistance.Value = properties.StandDistance;
                numFieldX.Value = properties.FieldSize.x;
                numFieldY.Value = properties.FieldSize.y;
                catalogFileSelector.File = properties.ObjectFile;
                numPeakPower.Value = properties.PeakPower;
                numProjHeight.Value = properties.ModulProjectionHeight;
                // Init_Combo_is ends by clearing updatingDialogData, and the line just below sets
                // it false again, so the flag is already off for the code that follows.
                Init_Combo_is(false);
                res = UpdateDialogDataResult.GetProperties;
            }
            numDistanceBetween.Editable = true;
            // The stand distance can only be typed when stands are not on the ends.
            numStandDistance.Editable = !properties.StandOnTheEnds;

            // Auswahl für Peakpower an/aus
            lblPeakPower.Enabled = properties.PanelType == BaseRoofPanelProperties.RoofPanelType.Photovoltaic;
            numPeakPower.Enabled = properties.PanelType == BaseRoofPanelProperties.RoofPanelType.Photovoltaic;

            //PDF
            if (properties.PdfChunk != btnPDF.PdfChunk)
                btnPDF.PdfChunk = properties.PdfChunk;

            // With automatic shadow distance the row distance is three times the module projection
            // height, for example a height of 0.4 gives 1.2.
            if (properties.ShadowDistAuto)
            {
                Flat.Flex.SolarModulRowProperties.FireRowDistanceChanged(properties.ModulProjectionHeight * 3, new EventArgs());
            }

            updatingDialogData = false;
            return res;
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Eigene Methode für Verhalten der Seite bei Checkbox checked Changed
        /// </summary>
        private void CbCheckBoxLRS_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;

            var properties = this.Data as GenericFlatProperties;
            if (properties == null) 
                return;

            // Clearing the option resets StandDistance to 1.02, the same upper bound that
            // numStandDistance's handler enforces.
            properties.StandOnTheEnds = cBStandBetweenModul.Checked;

            if(!cBStandBetweenModul.Checked)
                properties.StandDistance = 1.02;
            
            // The profile list, scene objects and controls are rebuilt in this order so the
            // refreshed controls show the values of the reloaded objects.
            this.LoadProfile();
            properties.LoadObjects();
            this.UpdateDialogData(false);
            this.OnDialogPageChanged(this, null);
        }

        private void OnControl_ValueChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;
            this.OnTextBoxLeave();
        }

        /// <summary>
        /// Auswahl der Ständer nach Modulausrichtung
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxRightSide_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;
            var properties = this.Data as GenericFlatProperties;

            if (properties == null)
                return;

            // Horizontal always uses the same stand file; for vertical, stand index 1 picks the
            // other stand file and any other index the vertical pedestal.
            var orientation = properties.ModuleOrientation;
            switch (orientation)
            {
                case Flat.FlatBase.eModulOrientation.horizontal:
                    properties.StandFile = "Pedestal.cyg";
                    break;
                    
                case Flat.FlatBase.eModulOrientation.vertical:
                    var idx = cboStand.SelectedIndex;
                    if (idx == 1)
                        properties.StandFile = "259_588_30.cyg";
                    else
                        properties.StandFile = "VerticalPedestal.cyg";
                    break;
            }
            properties.LoadObjects();
            this.UpdateDialogData(false);
            this.OnDialogPageChanged(this, null);
            if (properties.ShadowDistAuto)
            {
                Flat.Flex.SolarModulRowProperties.FireRowDistanceChanged(properties.ModulProjectionHeight * 3, new EventArgs());
            }
        }

        private void ComboBoxChanged_UpdatingDialog(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;
            var properties = this.Data as GenericFlatProperties;

            if (properties == null)
                return;

            // This cast relies on the combo items being in enum order, as LoadStandAndProfile adds
            // them.
            var orientation = (Flat.FlatBase.eModulOrientation)cboMounting.SelectedIndex;

            // Nothing is reloaded when the selected orientation equals the stored one, but the
            // page is still reported as changed.
            if (orientation != properties.ModuleOrientation)
            {
                if (orientation == Flat.FlatBase.eModulOrientation.horizontal)
                {
                    properties.StandFile = "Pedestal.cyg";

                    // If the box was checked, this raises CbCheckBoxLRS_CheckedChanged while the
                    // flag is off, so StandOnTheEnds becomes false and StandDistance is reset to
                    // 1.02 before LoadObjects runs.
                    cBStandBetweenModul.Checked = false;
                    cBStandBetweenModul.Enabled = false;
                }
                else
                {
                    properties.StandFile = "VerticalPedestal.cyg";

                    cBStandBetweenModul.Enabled = true;
                }
                properties.LoadObjects();
                this.UpdateDialogData(false);

                // The stand and profile combos are rebuilt after the refresh, since their entries
                // depend on the orientation.
                LoadStand();
                LoadProfile();
            }
            this.OnDialogPageChanged(this, null);
        }

        /// <summary>
        /// Katalogdatei wird event unterworfen um Werte zu ändern
        /// </summary>
        private void catalogFileSelector_FileChanged(object sender, FileChangedEventArgs e)
        {
            if (updatingDialogData)
                return;
            var properties = this.Data as GenericFlatProperties;

            if (properties == null)
                return;

            // Only a real file change writes the new file and uses sender's text as the module
            // name, so sender must not be null whenever e is not null.
            if (e != null)
            {
                properties.ObjectFile = e.FileName;
                properties.ModuleName = sender.ToString();

            }
            properties.LoadObjects();
            this.UpdateDialogData(false);

            var newObject = properties.SolarModule;
            if (newObject != null)
            {
                // The panel type is taken from the roof panel chunk stored on the module's scene
                // node, if it has one.
                var roofPanel = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(newObject);
                if (roofPanel != null)
                    properties.PanelType = roofPanel.PanelType;

                // A parts-list article named like the scene node overrides peak power and
                // dimensions with its catalog values.
                var artlis = PartsListHandler.Panels.Find(article => article.ArticleName == newObject.Name);
                if (artlis != null)
                {
                    numPeakPower.Value = artlis.NominalPower;
                    edtWidth.Value = artlis.Length;
                    edtHeight.Value = artlis.Height;
                    edtDepth.Value = artlis.Depth;
                }

                ((BaseSolarPanelProperties)this.Data).UpdateObjectFileInfoFromSceneNode(newObject);
            }
            this.OnDialogPageChanged(this, null);
            if (properties.ShadowDistAuto)
            {
                Flat.Flex.SolarModulRowProperties.FireRowDistanceChanged(properties.ModulProjectionHeight * 3, new EventArgs());
            }
            // The clamp combos are refilled last because the new ModuleFile can match a different
            // parts-list article.
            Init_Combo_is(false);
        }

        private void validEvent(object sender, EventArgs e)
        {
            if (updatingDialogData)
                return;
            // The page is reported as changed whenever chkOt is toggled by the user.
            this.ValidClampCombo();
            OnDialogPageChanged(sender, e);
        }

        private void ValidClampCombo()
        {
        }

        private void ComboMidClampsIndexChange(object sender, EventArgs e)
        {
            // Wired to the end clamp combo; a user selection only marks the page as changed, and
            // the clamp id is read from the combo in UpdateDialogData(true).
            if (updatingDialogData)
                return;
            this.OnDialogPageChanged(sender, e);
        }

        private void OnTextBoxLeave()
        {
        }

        #endregion

        private void numStandDistanceRightSide_ValueChanged(object sender, EventArgs e)
        {
            // This handler has no updatingDialogData guard, so it also runs while
            // UpdateDialogData(false) sets the value; its closing UpdateDialogData(true) call then
            // returns without effect because the flag is still set.
            var properties = this.Data as GenericFlatProperties;
            if (properties == null)
                return;

            // When stands are not on the ends, the distance is kept within 0.1 to 1.02: typing 1.5
            // stores 1.02, typing 0.05 stores 0.1 and typing 0.5 stores 0.5; when they are on the
            // ends, StandDistance is not written here.
            if (!properties.StandOnTheEnds && numStandDistance.Value > 1.02)
            {
                numStandDistance.Value = 1.02;
                properties.StandDistance = 1.02;
            }
            else if (!properties.StandOnTheEnds && numStandDistance.Value < 0.1)
            {
                numStandDistance.Value = 0.1;
                properties.StandDistance = 0.1;
            }
            if (!properties.StandOnTheEnds && numStandDistance.Value <= 1.02 && numStandDistance.Value >= 0.1)
                properties.StandDistance = numStandDistance.Value;
            // Pushes all other control values into the properties as well, not just the stand
            // distance.
            this.UpdateDialogData(true);
        }
    }
}
