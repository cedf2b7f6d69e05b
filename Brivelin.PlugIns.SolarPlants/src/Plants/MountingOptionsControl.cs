/*
 * Edits a solar plant's mounting setup in a WinForms control: module grid counts and spacing, area
 * border, module orientation, profile layers with their anchor distances and overhangs, and the
 * module taken from a catalogue file. Data flows both ways through four shared property objects.
 * RefreshControls copies them into the editors. Editor change events pass through OnValueChanged
 * to UpdateMountingProps, which writes back, raises MountingSystemChanged and calls
 * UpdateProperties on the mounting object. The updating flag keeps the two directions from feeding
 * each other. Initialize or Reinitialize supplies the property objects, and picking a module file
 * loads its scene node and selects or builds the module article.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.ExceptionHandling;
using Brivelin.CyUtil.IO;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolarPlants.CatalogImpl;
using Brivelin.PlugIns.SolarPlants.PartsList;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyAEC.Elements.RoofPanels;

namespace Brivelin.PlugIns.SolarPlants.Plants
{
    public class MountingOptionsControl : UserControl
    {
        /// <summary>
        /// A public delegate field, not an event, so outside code can also assign or invoke it.
        /// UpdateMountingProps raises it with a boxed false as sender and null arguments.
        /// </summary>
        public EventHandler MountingSystemChanged;
        private BaseSolarPlantProperties plantProps;
        private BaseSolarPanelProperties panelProps;
        private RoofMountingProfileSystemProperties mountingProps;
        /// <summary>
        /// The guard shared by both sync directions: RefreshControls, UpdateMountingProps,
        /// OnValueChanged and OnModuleFileChanged each return at once while it is set.
        /// </summary>
        private bool updating = false;
        private SolarPlantPartsListProperties partsListProps;
        /// <summary>
        /// Set only by Reinitialize. When true, the module group is hidden, refresh and update skip
        /// module size and power, and the calculation dialog is told so.
        /// </summary>
        private bool hideModuleSettings;
        private IContainer components;
        private GroupBox grpProfiles;
        private GroupBox grpModuleProperties;
        private CheckBox chkModuleHorizontalAlignment;
        private Label lblAreaBorder;
        private NumericEditor numAreaBorder;
        private Label lblDistance;
        private NumericEditor numDistanceY;
        private NumericEditor numDistanceX;
        private GroupBox grpModules;
        private Panel pnlModulesGrid;
        private Label lblCountXy;
        private NumericEditor numCountX;
        private NumericEditor numCountY;
        private CheckBox chkMaximumModules;
        private Label label1;
        private UltraOptionSet optLayerType;
        private NumericEditor numMaxAnchorDistanceBottom;
        private CheckBox chkVerticalTopLayer;
        private NumericEditor numMaxAnchorDistanceTop;
        private Label label3;
        private Label lblMaxAnchorDistance;
        private NumericEditor numModuleLength;
        private NumericEditor numModuleHeight;
        private NumericEditor numPeakPower;
        private Label label6;
        private Label lblModuleWidth;
        private Label lblModuleHeight;
        private Label label5;
        private Label lblNumberVertical;
        private Panel pnlUserModule;
        private CatalogFileSelector catalogFileSelector;
        private NumericEditor numMaxOverhangTop;
        private Label label2;
        private Label label4;
        private NumericEditor numMaxOverHangBottom;
        private Label lblModule;
        private Button btnCalculation;

        public MountingOptionsControl()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, so building the designer controls
            // raises no module load.
            catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.Module];
            catalogFileSelector.FileChanged += OnModuleFileChanged;
        }


        internal void RefreshControls(bool force = false)
        {
            // Setting control values below fires their change events; the flag keeps those events
            // from writing the half-refreshed values back into the properties.
            if (updating)
                return;

            // The previous flag value is restored rather than cleared, so a nested call leaves an
            // outer update still guarded.
            var wasUpdating = updating;
            updating = true;
            chkMaximumModules.Checked = plantProps.MaxModules;
            numCountX.Value = plantProps.CountX;
            numCountY.Value = plantProps.CountY;
            numDistanceX.Value = plantProps.DistanceX;
            numDistanceY.Value = plantProps.DistanceY;
            numAreaBorder.Value = plantProps.AreaBorder;
            // The grid count editors accept input only while the maximum-modules option is off.
            pnlModulesGrid.Enabled = !chkMaximumModules.Checked;

            // Any orientation other than Vertical shows as horizontal.
            chkModuleHorizontalAlignment.Checked = !(panelProps.Orientation == PanelOrientation.Vertical);
            // Refresh also writes: the mounting system settings take the panel orientation, so
            // both objects agree before any later update.
            mountingProps.SystemSettings.Orientation = panelProps.Orientation;
            pnlModulesGrid.Enabled = !chkMaximumModules.Checked;

            if (mountingProps.SystemSettings.Module != null && !hideModuleSettings)
            {
                numModuleHeight.Value = mountingProps.SystemSettings.Module.Height;
                numModuleLength.Value = mountingProps.SystemSettings.Module.Length;
                numPeakPower.Value = mountingProps.SystemSettings.Module.NominalPower;
            }

            // Index 0 means a single horizontal profile layer; every other combination shows as
            // the two-layer option.
            optLayerType.CheckedIndex = mountingProps.ProfileDirection == MountingDirection.Horizontal && mountingProps.CrossProfileDirection == MountingDirection.None ? 0 : 1;
            // The bottom fields always show the main profile direction and the top fields the
            // cross direction, so horizontal and vertical values swap places with the profile
            // direction.
            if (mountingProps.ProfileDirection == MountingDirection.Horizontal)
            {
                chkVerticalTopLayer.Checked = mountingProps.CrossProfileDirection == MountingDirection.Vertical;
                // The check box recomputes the index here. A horizontal profile with a horizontal
                // cross direction, which the expression above maps to 1, therefore ends at index 0
                // and shows as a single layer.
                optLayerType.CheckedIndex = chkVerticalTopLayer.Checked ? 1 : 0;
                numMaxAnchorDistanceBottom.Value = plantProps.MountingData.MaxAnchorDistanceHori;
                numMaxAnchorDistanceTop.Value = plantProps.MountingData.MaxAnchorDistanceVert;
                numMaxOverHangBottom.Value = plantProps.MountingData.MaxExtensionHori;
                numMaxOverhangTop.Value = plantProps.MountingData.MaxExtensionVert;
            }
            else
            {
                // A vertical main profile always shows as the two-layer option with the check box
                // cleared, matching the last branch of UpdateMountingProps.
                chkVerticalTopLayer.Checked = false;
                optLayerType.CheckedIndex = 1;
                numMaxAnchorDistanceBottom.Value = plantProps.MountingData.MaxAnchorDistanceVert;
                // Without a cross profile the top anchor field shows 0 rather than a stored
                // distance.
                numMaxAnchorDistanceTop.Value = mountingProps.CrossProfileDirection == MountingDirection.None ? 0 : plantProps.MountingData.MaxAnchorDistanceHori;
                numMaxOverHangBottom.Value = plantProps.MountingData.MaxExtensionVert;
                numMaxOverhangTop.Value = plantProps.MountingData.MaxExtensionHori;
            }

            // Restored before the parts list is rebuilt. Parent is cast with as, so a parent that
            // is not a BaseSolarPlant is passed as null.
            updating = wasUpdating;
            SolarPlants.partsListHandlingControl.PartsListHandler.RebuildPartsList(plantProps.Parent as BaseSolarPlant, false);
            numDistanceX.Enabled = true;
        }

        /// <summary>
        /// Reads every editor back in a fixed order: counts, spacing and flags, orientation,
        /// profile directions, anchor and overhang limits, the change event, then module size and
        /// power, and finally UpdateProperties on the mounting object. It does nothing while the
        /// flag is set or before any mounting properties are assigned.
        /// </summary>
        public void UpdateMountingProps()
        {
            if (updating || mountingProps == null)
                return;

            var wasUpdating = updating;
            updating = true;
            // The counts are truncated to whole numbers; the editors keep them at 1 or more.
            plantProps.CountX = (int)numCountX.Value;
            plantProps.CountY = (int)numCountY.Value;
            mountingProps.DistanceX = numDistanceX.Value;
            mountingProps.DistanceY = numDistanceY.Value;
            plantProps.AreaBorder = numAreaBorder.Value;
            plantProps.MaxModules = chkMaximumModules.Checked;
            chkModuleHorizontalAlignment.Enabled = true;
            // The inverse of the refresh mapping. An orientation that is neither Vertical nor
            // Horizontal shows as checked and is stored back as Horizontal on the first edit.
            panelProps.Orientation = chkModuleHorizontalAlignment.Checked ? PanelOrientation.Horizontal : PanelOrientation.Vertical;
            // Reset first so that only the branch below decides the cross direction. Index 0 gives
            // horizontal only, index 1 with the check box gives horizontal with a vertical cross
            // layer, and index 1 without it gives vertical with a horizontal cross layer.
            mountingProps.CrossProfileDirection = MountingDirection.None;

            // Any index other than 0 takes one of the two-layer branches, and the check box then
            // picks which direction lies at the bottom.
            var layerTypeIndex = optLayerType.CheckedIndex;
            if (layerTypeIndex == 0)
            {
                mountingProps.ProfileDirection = MountingDirection.Horizontal;
            }
            else if (chkVerticalTopLayer.Checked)
            {
                mountingProps.ProfileDirection = MountingDirection.Horizontal;
                mountingProps.CrossProfileDirection = MountingDirection.Vertical;
            }
            else
            {
                mountingProps.ProfileDirection = MountingDirection.Vertical;
                mountingProps.CrossProfileDirection = MountingDirection.Horizontal;
            }

            // Only the directions in use are written; stored values for an unused direction stay
            // as they were.
            if (mountingProps.ProfileDirection == MountingDirection.Horizontal)
            {
                plantProps.MountingData.MaxAnchorDistanceHori = numMaxAnchorDistanceBottom.Value;
                plantProps.MountingData.MaxExtensionHori = numMaxOverHangBottom.Value;
                if (mountingProps.CrossProfileDirection == MountingDirection.Vertical)
                {
                    plantProps.MountingData.MaxAnchorDistanceVert = numMaxAnchorDistanceTop.Value;
                    plantProps.MountingData.MaxExtensionVert = numMaxOverhangTop.Value;
                }
            }
            else
            {
                // Mirrors the swap in RefreshControls. With a vertical profile, bottom values of
                // 1.2 anchor distance and 0.3 overhang become the vertical limits. The top values
                // become the horizontal limits only if a horizontal cross layer exists.
                plantProps.MountingData.MaxAnchorDistanceVert = numMaxAnchorDistanceBottom.Value;
                plantProps.MountingData.MaxExtensionVert = numMaxOverHangBottom.Value;
                if (mountingProps.CrossProfileDirection == MountingDirection.Horizontal)
                {
                    plantProps.MountingData.MaxExtensionHori = numMaxOverhangTop.Value;
                    plantProps.MountingData.MaxAnchorDistanceHori = numMaxAnchorDistanceTop.Value;
                }
            }

            pnlModulesGrid.Enabled = !chkMaximumModules.Checked;
            // Raised while the flag is still set, so handlers that call back into RefreshControls
            // return early instead of overwriting the values just stored.
            if (MountingSystemChanged != null)
                MountingSystemChanged(false, null);

            updating = wasUpdating;
            // The top fields and the check box are editable only while a cross profile layer
            // exists.
            numMaxAnchorDistanceTop.Enabled = mountingProps.CrossProfileDirection != MountingDirection.None;
            numMaxOverhangTop.Enabled = numMaxAnchorDistanceTop.Enabled;
            chkVerticalTopLayer.Enabled = numMaxAnchorDistanceTop.Enabled;
            // Module size and power are written back only when the module group is shown and a
            // module exists.
            if (!hideModuleSettings && mountingProps.SystemSettings.Module != null)
            {
                // These writes come after MountingSystemChanged was raised, so its handlers still
                // find the previous module size and power on the module. UpdateProperties below
                // runs after them.
                mountingProps.SystemSettings.Module.NominalPower = numPeakPower.Value;
                mountingProps.SystemSettings.Module.Length = numModuleLength.Value;
                mountingProps.SystemSettings.Module.Height = numModuleHeight.Value;
            }

            mountingProps.UpdateProperties(panelProps, plantProps, true);
            numDistanceX.Enabled = true;
        }

        /// <summary>
        /// The properties must be assigned before UpdateEditability and RefreshControls, which read
        /// them. The system settings must hold a module, because its file is read last.
        /// </summary>
        internal void Initialize(BaseSolarPlantProperties baseSolarPlantProperties, RoofMountingProfileSystemProperties roofMountingInfo, BaseSolarPanelProperties solarPanelProps, SolarPlantPartsListProperties partsList)
        {
            // Unlike Reinitialize, this leaves hideModuleSettings as it was, so a module group
            // hidden by an earlier Reinitialize stays hidden.
            partsListProps = partsList;
            plantProps = baseSolarPlantProperties;
            mountingProps = roofMountingInfo;
            panelProps = solarPanelProps;
            UpdateEditability();
            RefreshControls();
            catalogFileSelector.File = mountingProps.SystemSettings.Module.ObjectFile;
        }

        /// <summary>
        /// Swaps the property objects, for example when another plant is selected; hideModule hides
        /// the module group and stops module values from being read or written.
        /// </summary>
        internal void Reinitialize(BaseSolarPlantProperties plant, RoofMountingProfileSystemProperties mounting, BaseSolarPanelProperties panel, SolarPlantPartsListProperties partsList, bool hideModule = false)
        {
            var wasUpdating = updating;
            // Held while the four references are replaced, so any change event raised meanwhile
            // returns instead of writing through a half-swapped set of objects.
            updating = true;
            partsListProps = partsList;
            hideModuleSettings = hideModule;
            plantProps = plant;
            mountingProps = mounting;
            panelProps = panel;
            UpdateEditability();

            // The flag must be restored before the refresh, because RefreshControls returns at
            // once while it is set.
            updating = wasUpdating;
            RefreshControls();
        }

        /// <summary>
        /// Shared change handler for all editors; ignored while the control itself is writing
        /// values.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            UpdateMountingProps();
        }

        /// <summary>
        /// The same mounting object the control edits, typed as its base class; it is null until
        /// Initialize or Reinitialize has run.
        /// </summary>
        public BaseRoofSolarPlantProperties SystemProps => mountingProps;

        /// <summary>
        /// Frozen distances become read-only, and the module group is hidden when module settings
        /// are off.
        /// </summary>
        private void UpdateEditability()
        {
            numDistanceX.Editable = !mountingProps.FreezeDistancX;
            numDistanceY.Editable = !mountingProps.FreezeDistancY;
            grpModuleProperties.Visible = !hideModuleSettings;
        }

        /// <summary>
        /// Handles a new module file from the catalogue selector, and changes nothing when the file
        /// yields no scene node. Otherwise the panel type and peak power come from the node's roof
        /// panel data if present, and the editors take the module size. The settings then either
        /// reuse the first catalogue article with the node's name or receive a new article built
        /// from the file.
        /// </summary>
        private void OnModuleFileChanged(object sender, FileChangedEventArgs e)
        {
            if (updating)
                return;
            // Fallback size used when the object size is not taken over or the file yields no
            // scene node: 1 x 1 with a depth of 0.05.
            var moduleSize = new Vector3(1.0, 1.0, 0.05);
            var newObject = SceneManager.LoadSceneNode(e.FileName);
            if (e.UseObjectSize && newObject != null)
            {
                // World extents replace the fallback only when the selector asks for the object
                // size. x gives the length and y the height, each rounded to four decimals.
                moduleSize = newObject.GetWorldExtends();
                if (moduleSize != null)
                {
                    numModuleLength.Value = Util.Round(moduleSize.x, 4);
                    numModuleHeight.Value = Util.Round(moduleSize.y, 4);
                }
            }

            if (newObject != null)
            {
                var roofPanelContour = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(newObject);
                if (roofPanelContour != null)
                {
                    panelProps.PanelType = roofPanelContour.PanelType;
                    panelProps.ObjectName = newObject.Name;
                    numPeakPower.Value = roofPanelContour.PeakPower;
                }
                else
                {
                    panelProps.PanelType = BaseRoofPanelProperties.RoofPanelType.FlatPanel;
                }

                // Runs whether or not the object size was taken over, so without it both editors
                // are reset to the 1 x 1 fallback. The flag is clear here, so any change event
                // these assignments raise runs UpdateMountingProps against the module still held
                // in the settings.
                if (moduleSize != null)
                {
                    numModuleLength.Value = Util.Round(moduleSize.x, 4);
                    numModuleHeight.Value = Util.Round(moduleSize.y, 4);
                }

                // When the node has no roof panel data, the editor keeps its earlier power, and
                // that value is stored.
                panelProps.PeakPower = numPeakPower.Value;
                // A catalogue article whose name equals the scene node name is reused as is; only
                // when none matches is a new article built from the file.
                var moduleArticle = PartsListHandler.Panels.Find(article => article.ArticleName == newObject.Name);
                if (moduleArticle != null)
                {
                    mountingProps.SystemSettings.Module = moduleArticle;
                }
                else
                {
                    // The flag stays set while the new article is built so that setting the
                    // selector file below does not re-enter this handler. For "Panel.obj" the
                    // article name becomes "Panel" and the article number "Panel_1".
                    updating = true;
                    // The new article takes its length and height from the module size and its
                    // depth from z. Only this path sets the panel width, height and depth
                    // directly.
                    mountingProps.SystemSettings.Module = new ModuleArticle(moduleSize.x, moduleSize.y, 100.0, false, e.FileName);
                    mountingProps.SystemSettings.Module.Depth = moduleSize.z;
                    mountingProps.SystemSettings.Module.ArticleName = System.IO.Path.GetFileNameWithoutExtension(e.FileName);
                    mountingProps.SystemSettings.Module.ArticleNumber = mountingProps.SystemSettings.Module.ArticleName + "_1";
                    mountingProps.SystemSettings.Module.Price = 99.0;
                    // The price is copied into the parts list, so both hold the same module price.
                    partsListProps.ModulePrice = mountingProps.SystemSettings.Module.Price;
                    catalogFileSelector.File = mountingProps.SystemSettings.Module.ObjectFile;
                    // Cleared rather than restored, because the handler only reaches this point
                    // when the flag was clear on entry.
                    updating = false;
                    panelProps.Width = moduleSize.x;
                    panelProps.Height = moduleSize.y;
                    panelProps.Depth = moduleSize.z;
                    // An article built here keeps the file name it was created with, so the
                    // relative-path step further down is skipped.
                    return;
                }

                var fileTypeCategory = IOManager.IOCategories[AECCategoryType.Module];
                // For a reused article, the object file becomes the chosen path made relative to
                // the module category's default paths. The panel properties are then updated from
                // the scene node.
                mountingProps.SystemSettings.Module.ObjectFile = fileTypeCategory.DefaultPaths.GetRelativePath(e.FileName);
                panelProps.UpdateObjectFileInfoFromSceneNode(newObject);
            }
        }

        private void OnLabelClick(object sender, EventArgs e)
        {
        }

        private void OnProfilesGroupEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the parts-list settings as defaults in the component category for that parts
        /// list.
        /// </summary>
        private void OnWriteDefaults(object sender, EventArgs e)
        {
            var cyDialogDefaultsEventArgs = new CyDialogDefaultsEventArgs
            {
                ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Component, partsListProps), true]
            };
            partsListProps.WriteDefaults(cyDialogDefaultsEventArgs);
        }

        /// <summary>
        /// Heights below the editor minimum of 0.1 are ignored while typing. Both size editors
        /// check the height here, not their own value.
        /// </summary>
        private void OnModuleSizeChanging(object sender, EventArgs e)
        {
            // For example, a length of 0.05 typed while the height is 1.7 is passed on, while any
            // entry made while the height is 0.05 is dropped.
            if (numModuleHeight.Value < 0.1)
                return;

            OnValueChanged(sender, e);
        }


        /// <summary>
        /// Prices are taken before the dialog opens and put back unless it closes with OK, so edits
        /// made in the dialog last only when confirmed.
        /// </summary>
        private void OnCalculationClick(object sender, EventArgs e)
        {
            // Only these seven prices are put back on cancel; any other value changed through the
            // objects passed to the dialog stays.
            var modulePrice = partsListProps.ModulePrice;
            var anchorPrice = partsListProps.AnchorPrice;
            var profileRmPrice = partsListProps.ProfileRmPrice;
            var upperProfileRmPrice = partsListProps.UpperProfileRmPrice;
            var midClampPrice = partsListProps.MidClampPrice;
            var endClampPrice = partsListProps.EndClampPrice;
            var crossClampPrice = partsListProps.CrossClampPrice;
            var plantCalculationDialog = new PlantCalculationDialog();
            plantCalculationDialog.SetValues(plantProps, mountingProps, partsListProps, hideModuleSettings);
            if (plantCalculationDialog.ShowDialog(this) != DialogResult.OK)
            {
                partsListProps.ModulePrice = modulePrice;
                partsListProps.AnchorPrice = anchorPrice;
                partsListProps.ProfileRmPrice = profileRmPrice;
                partsListProps.UpperProfileRmPrice = upperProfileRmPrice;
                partsListProps.MidClampPrice = midClampPrice;
                partsListProps.EndClampPrice = endClampPrice;
                partsListProps.CrossClampPrice = crossClampPrice;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is the designer container for non-control components; child controls are
            // disposed by the base class.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Every numeric editor except module length and height sends both
        /// ValueChanging and ValueChanged to OnValueChanged, so edits write through while typing,
        /// and those two send ValueChanging to OnModuleSizeChanging instead. The check boxes and
        /// the layer option set, whose two items match indices 0 and 1, also feed OnValueChanged.
        /// Limits: counts at least 1, anchor distances and overhangs at least 0.001, module length
        /// and height 0.1 to 1000. The catalogue selector is wired in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MountingOptionsControl));
            var valueListItem = new ValueListItem();
            var appearance = new Infragistics.Win.Appearance();
            var valueListItem2 = new ValueListItem();
            var appearance2 = new Infragistics.Win.Appearance();
            this.grpProfiles = new System.Windows.Forms.GroupBox();
            this.numMaxOverhangTop = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numMaxOverHangBottom = new Brivelin.CyGUI.Controls.NumericEditor();
            this.chkVerticalTopLayer = new System.Windows.Forms.CheckBox();
            this.numMaxAnchorDistanceTop = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMaxAnchorDistance = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.optLayerType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numMaxAnchorDistanceBottom = new Brivelin.CyGUI.Controls.NumericEditor();
            this.grpModuleProperties = new System.Windows.Forms.GroupBox();
            this.lblModule = new System.Windows.Forms.Label();
            this.pnlUserModule = new System.Windows.Forms.Panel();
            this.numPeakPower = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numModuleHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label6 = new System.Windows.Forms.Label();
            this.numModuleLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblModuleWidth = new System.Windows.Forms.Label();
            this.lblModuleHeight = new System.Windows.Forms.Label();
            this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
            this.chkModuleHorizontalAlignment = new System.Windows.Forms.CheckBox();
            this.lblAreaBorder = new System.Windows.Forms.Label();
            this.numAreaBorder = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblDistance = new System.Windows.Forms.Label();
            this.numDistanceY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDistanceX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.grpModules = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlModulesGrid = new System.Windows.Forms.Panel();
            this.lblNumberVertical = new System.Windows.Forms.Label();
            this.lblCountXy = new System.Windows.Forms.Label();
            this.numCountX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numCountY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.chkMaximumModules = new System.Windows.Forms.CheckBox();
            this.btnCalculation = new System.Windows.Forms.Button();
            this.grpProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxOverhangTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxOverHangBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAnchorDistanceTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLayerType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAnchorDistanceBottom)).BeginInit();
            this.grpModuleProperties.SuspendLayout();
            this.pnlUserModule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numModuleHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numModuleLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaBorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceX)).BeginInit();
            this.grpModules.SuspendLayout();
            this.pnlModulesGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCountX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCountY)).BeginInit();
            this.SuspendLayout();
            this.grpProfiles.BackColor = System.Drawing.Color.Transparent;
            this.grpProfiles.Controls.Add(this.numMaxOverhangTop);
            this.grpProfiles.Controls.Add(this.label2);
            this.grpProfiles.Controls.Add(this.label4);
            this.grpProfiles.Controls.Add(this.numMaxOverHangBottom);
            this.grpProfiles.Controls.Add(this.chkVerticalTopLayer);
            this.grpProfiles.Controls.Add(this.numMaxAnchorDistanceTop);
            this.grpProfiles.Controls.Add(this.label3);
            this.grpProfiles.Controls.Add(this.lblMaxAnchorDistance);
            this.grpProfiles.Controls.Add(this.label1);
            this.grpProfiles.Controls.Add(this.optLayerType);
            this.grpProfiles.Controls.Add(this.numMaxAnchorDistanceBottom);
            componentResourceManager.ApplyResources(this.grpProfiles, "grpProfiles");
            this.grpProfiles.Name = "grpProfiles";
            this.grpProfiles.TabStop = false;
            this.grpProfiles.Enter += this.OnProfilesGroupEnter;
            this.numMaxOverhangTop.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numMaxOverhangTop, "numMaxOverhangTop");
            this.numMaxOverhangTop.MinValue = 0.001;
            this.numMaxOverhangTop.Name = "numMaxOverhangTop";
            this.numMaxOverhangTop.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numMaxOverhangTop.ValueChanging += this.OnValueChanged;
            this.numMaxOverhangTop.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            componentResourceManager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.numMaxOverHangBottom.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numMaxOverHangBottom, "numMaxOverHangBottom");
            this.numMaxOverHangBottom.MinValue = 0.001;
            this.numMaxOverHangBottom.Name = "numMaxOverHangBottom";
            this.numMaxOverHangBottom.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numMaxOverHangBottom.ValueChanging += this.OnValueChanged;
            this.numMaxOverHangBottom.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.chkVerticalTopLayer, "chkVerticalTopLayer");
            this.chkVerticalTopLayer.Name = "chkVerticalTopLayer";
            this.chkVerticalTopLayer.UseVisualStyleBackColor = true;
            this.chkVerticalTopLayer.CheckedChanged += this.OnValueChanged;
            this.numMaxAnchorDistanceTop.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numMaxAnchorDistanceTop, "numMaxAnchorDistanceTop");
            this.numMaxAnchorDistanceTop.MinValue = 0.001;
            this.numMaxAnchorDistanceTop.Name = "numMaxAnchorDistanceTop";
            this.numMaxAnchorDistanceTop.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numMaxAnchorDistanceTop.ValueChanging += this.OnValueChanged;
            this.numMaxAnchorDistanceTop.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.Click += this.OnLabelClick;
            componentResourceManager.ApplyResources(this.lblMaxAnchorDistance, "lblMaxAnchorDistance");
            this.lblMaxAnchorDistance.Name = "lblMaxAnchorDistance";
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.optLayerType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            appearance.Image = componentResourceManager.GetObject("appearance1.Image");
            valueListItem.Appearance = appearance;
            valueListItem.DataValue = "ValueListItem0";
            componentResourceManager.ApplyResources(valueListItem, "valueListItem3");
            valueListItem.ForceApplyResources = "";
            appearance2.Image = componentResourceManager.GetObject("appearance2.Image");
            valueListItem2.Appearance = appearance2;
            valueListItem2.DataValue = "ValueListItem2";
            componentResourceManager.ApplyResources(valueListItem2, "valueListItem5");
            valueListItem2.ForceApplyResources = "";
            this.optLayerType.Items.AddRange(new Infragistics.Win.ValueListItem[] {valueListItem, valueListItem2});
            this.optLayerType.ItemSpacingHorizontal = 5;
            componentResourceManager.ApplyResources(this.optLayerType, "optLayerType");
            this.optLayerType.Name = "optLayerType";
            this.optLayerType.ValueChanged += this.OnValueChanged;
            this.numMaxAnchorDistanceBottom.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numMaxAnchorDistanceBottom, "numMaxAnchorDistanceBottom");
            this.numMaxAnchorDistanceBottom.MinValue = 0.001;
            this.numMaxAnchorDistanceBottom.Name = "numMaxAnchorDistanceBottom";
            this.numMaxAnchorDistanceBottom.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numMaxAnchorDistanceBottom.ValueChanging += this.OnValueChanged;
            this.numMaxAnchorDistanceBottom.ValueChanged += this.OnValueChanged;
            this.grpModuleProperties.BackColor = System.Drawing.Color.Transparent;
            this.grpModuleProperties.Controls.Add(this.lblModule);
            this.grpModuleProperties.Controls.Add(this.pnlUserModule);
            this.grpModuleProperties.Controls.Add(this.catalogFileSelector);
            componentResourceManager.ApplyResources(this.grpModuleProperties, "grpModuleProperties");
            this.grpModuleProperties.Name = "grpModuleProperties";
            this.grpModuleProperties.TabStop = false;
            componentResourceManager.ApplyResources(this.lblModule, "lblModule");
            this.lblModule.Name = "lblModule";
            this.pnlUserModule.Controls.Add(this.numPeakPower);
            this.pnlUserModule.Controls.Add(this.numModuleHeight);
            this.pnlUserModule.Controls.Add(this.label6);
            this.pnlUserModule.Controls.Add(this.numModuleLength);
            this.pnlUserModule.Controls.Add(this.lblModuleWidth);
            this.pnlUserModule.Controls.Add(this.lblModuleHeight);
            componentResourceManager.ApplyResources(this.pnlUserModule, "pnlUserModule");
            this.pnlUserModule.Name = "pnlUserModule";
            this.numPeakPower.BackColor = System.Drawing.Color.Transparent;
            this.numPeakPower.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numPeakPower, "numPeakPower");
            this.numPeakPower.MaxValue = 100000.0;
            this.numPeakPower.Name = "numPeakPower";
            this.numPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.WholeNumber;
            this.numPeakPower.ValueChanging += this.OnValueChanged;
            this.numPeakPower.ValueChanged += this.OnValueChanged;
            this.numModuleHeight.BackColor = System.Drawing.Color.Transparent;
            this.numModuleHeight.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numModuleHeight, "numModuleHeight");
            this.numModuleHeight.MaxValue = 1000.0;
            this.numModuleHeight.MinValue = 0.1;
            this.numModuleHeight.Name = "numModuleHeight";
            this.numModuleHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numModuleHeight.ValueChanging += this.OnModuleSizeChanging;
            this.numModuleHeight.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.numModuleLength.BackColor = System.Drawing.Color.Transparent;
            this.numModuleLength.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.numModuleLength.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numModuleLength, "numModuleLength");
            this.numModuleLength.MaxValue = 1000.0;
            this.numModuleLength.MinValue = 0.1;
            this.numModuleLength.Name = "numModuleLength";
            this.numModuleLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numModuleLength.ValueChanging += this.OnModuleSizeChanging;
            this.numModuleLength.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.lblModuleWidth, "lblModuleWidth");
            this.lblModuleWidth.Name = "lblModuleWidth";
            componentResourceManager.ApplyResources(this.lblModuleHeight, "lblModuleHeight");
            this.lblModuleHeight.Name = "lblModuleHeight";
            this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.Modules;
            this.catalogFileSelector.DisplayFilter = null;
            componentResourceManager.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
            this.catalogFileSelector.Name = "catalogFileSelector";
            this.catalogFileSelector.SplitButton = false;
            componentResourceManager.ApplyResources(this.chkModuleHorizontalAlignment, "chkModuleHorizontalAlignment");
            this.chkModuleHorizontalAlignment.Name = "chkModuleHorizontalAlignment";
            this.chkModuleHorizontalAlignment.UseVisualStyleBackColor = true;
            this.chkModuleHorizontalAlignment.CheckedChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.lblAreaBorder, "lblAreaBorder");
            this.lblAreaBorder.Name = "lblAreaBorder";
            this.numAreaBorder.BackColor = System.Drawing.Color.Transparent;
            this.numAreaBorder.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numAreaBorder, "numAreaBorder");
            this.numAreaBorder.Name = "numAreaBorder";
            this.numAreaBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numAreaBorder.ValueChanging += this.OnValueChanged;
            this.numAreaBorder.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.lblDistance, "lblDistance");
            this.lblDistance.Name = "lblDistance";
            this.numDistanceY.BackColor = System.Drawing.Color.Transparent;
            this.numDistanceY.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numDistanceY, "numDistanceY");
            this.numDistanceY.MaxValue = 1000.0;
            this.numDistanceY.Name = "numDistanceY";
            this.numDistanceY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numDistanceY.ValueChanging += this.OnValueChanged;
            this.numDistanceY.ValueChanged += this.OnValueChanged;
            this.numDistanceX.BackColor = System.Drawing.Color.Transparent;
            this.numDistanceX.LabelWidth = 24;
            componentResourceManager.ApplyResources(this.numDistanceX, "numDistanceX");
            this.numDistanceX.MaxValue = 1000.0;
            this.numDistanceX.Name = "numDistanceX";
            this.numDistanceX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numDistanceX.ValueChanging += this.OnValueChanged;
            this.numDistanceX.ValueChanged += this.OnValueChanged;
            this.grpModules.BackColor = System.Drawing.Color.Transparent;
            this.grpModules.Controls.Add(this.label5);
            this.grpModules.Controls.Add(this.lblDistance);
            this.grpModules.Controls.Add(this.numDistanceY);
            this.grpModules.Controls.Add(this.lblAreaBorder);
            this.grpModules.Controls.Add(this.numDistanceX);
            this.grpModules.Controls.Add(this.numAreaBorder);
            this.grpModules.Controls.Add(this.chkModuleHorizontalAlignment);
            this.grpModules.Controls.Add(this.pnlModulesGrid);
            this.grpModules.Controls.Add(this.chkMaximumModules);
            componentResourceManager.ApplyResources(this.grpModules, "grpModules");
            this.grpModules.Name = "grpModules";
            this.grpModules.TabStop = false;
            componentResourceManager.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.pnlModulesGrid.Controls.Add(this.lblNumberVertical);
            this.pnlModulesGrid.Controls.Add(this.lblCountXy);
            this.pnlModulesGrid.Controls.Add(this.numCountX);
            this.pnlModulesGrid.Controls.Add(this.numCountY);
            componentResourceManager.ApplyResources(this.pnlModulesGrid, "pnlModulesGrid");
            this.pnlModulesGrid.Name = "pnlModulesGrid";
            componentResourceManager.ApplyResources(this.lblNumberVertical, "lblNumberVertical");
            this.lblNumberVertical.Name = "lblNumberVertical";
            componentResourceManager.ApplyResources(this.lblCountXy, "lblCountXy");
            this.lblCountXy.Name = "lblCountXy";
            this.numCountX.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numCountX, "numCountX");
            this.numCountX.MinValue = 1.0;
            this.numCountX.Name = "numCountX";
            this.numCountX.ValueChanging += this.OnValueChanged;
            this.numCountX.ValueChanged += this.OnValueChanged;
            this.numCountY.BackColor = System.Drawing.Color.Transparent;
            componentResourceManager.ApplyResources(this.numCountY, "numCountY");
            this.numCountY.MinValue = 1.0;
            this.numCountY.Name = "numCountY";
            this.numCountY.ValueChanging += this.OnValueChanged;
            this.numCountY.ValueChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.chkMaximumModules, "chkMaximumModules");
            this.chkMaximumModules.Name = "chkMaximumModules";
            this.chkMaximumModules.UseVisualStyleBackColor = true;
            this.chkMaximumModules.CheckedChanged += this.OnValueChanged;
            componentResourceManager.ApplyResources(this.btnCalculation, "btnCalculation");
            this.btnCalculation.Name = "btnCalculation";
            this.btnCalculation.UseVisualStyleBackColor = true;
            this.btnCalculation.Click += this.OnCalculationClick;
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCalculation);
            this.Controls.Add(this.grpModules);
            this.Controls.Add(this.grpProfiles);
            this.Controls.Add(this.grpModuleProperties);
            this.Name = "MountingOptionsControl";
            this.grpProfiles.ResumeLayout(false);
            this.grpProfiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxOverhangTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxOverHangBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAnchorDistanceTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optLayerType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxAnchorDistanceBottom)).EndInit();
            this.grpModuleProperties.ResumeLayout(false);
            this.grpModuleProperties.PerformLayout();
            this.pnlUserModule.ResumeLayout(false);
            this.pnlUserModule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numModuleHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numModuleLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAreaBorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceX)).EndInit();
            this.grpModules.ResumeLayout(false);
            this.grpModules.PerformLayout();
            this.pnlModulesGrid.ResumeLayout(false);
            this.pnlModulesGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCountX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCountY)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
