/*
 * Shows the parts list of one solar plant in a grid, with a combo box to choose the plant, a sum
 * label and an export button; PartsListCreator builds the items of such a list. The handler's
 * OrderChanged and PartsListRebuilded events, and a user's change of plant in the combo, lead to
 * RefreshData, which rebinds the combo to the handler's PlantList, has the handler build the list
 * for the chosen plant's Guid, binds the grid and writes the sum. The flag _isInitializing is true
 * when user events should be handled, and is cleared while the code itself rebinds controls, so
 * the resulting events do nothing. PartsListCreator collects items in one static working list,
 * merged by article number, and then copies them into the given properties' PartsList.ItemList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Attributes;
using Brivelin.CyUtil.Collections;


using Math = System.Math;
using Application = Brivelin.CyCore.Application;


namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    /// <summary>
    /// Control für Stücklisten-Darstellung
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public partial class PartsListHandlingControl : UserControl
    {
        /// <summary>
        /// Replaced by each SetDataGrid call; the cell-change handler reads the edited list from
        /// its DataSource.
        /// </summary>
        private BindingSource _bindingSource;
        /// <summary>
        /// True means handlers react to grid edits and combo selection; false while the control
        /// changes bindings itself, so those handlers ignore the events this causes.
        /// </summary>
        private bool _isInitializing;
        /// <summary>
        /// Read-only state of each column as set up in the constructor; RefreshData restores it
        /// whenever the combo's first entry is not the one selected.
        /// </summary>
        private bool[] _columnReadOnly;
        private readonly PartsListHandler _partsListHandler;

        /// <summary>
        /// Raised by the export button with the parts list handler as sender and null as EventArgs.
        /// </summary>
        internal event EventHandler PartsListExportClick;

        internal PartsListHandlingControl()
        {
            // The designer setup runs with the flag false, so events it fires do not reach
            // RefreshData; the flag is set to true only at the end of the constructor.
            InitializeComponent();
            _isInitializing = false;

            string pathPictures = System.IO.Path.Combine(GlobalConfig.AppPlugInPath, @"CreativeAmadeo\Images");

            // Collects the full paths of the PNG files in that folder; if the folder is missing,
            // the list stays empty.
            var imagesList = new System.Collections.Generic.List<string>();
            if (System.IO.Directory.Exists(pathPictures))
            {
                foreach (string file in System.IO.Directory.GetFiles(pathPictures, "*.png"))
                {
                    imagesList.Add(file);
                }
            }

            // Only the columns created by InitDataGrid are shown; binding a list does not add
            // columns for its other properties.
            dataGridPartsList.AutoGenerateColumns = false;

            ColumnInfo.InitDataGrid(PlantPartsListItem.PrepareDataGridViewCoumm(), dataGridPartsList);
            // Column indices follow the order given by PrepareDataGridViewCoumm: columns 2 and 3
            // show currency, right-aligned, and column 4 is hidden.
            dataGridPartsList.Columns[3].DefaultCellStyle.Format = "C";
            dataGridPartsList.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
            dataGridPartsList.Columns[2].DefaultCellStyle.Format = "C";
            dataGridPartsList.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
            dataGridPartsList.Columns[4].Visible = false;
            // Taken after the columns exist, so the array has one entry per column.
            _columnReadOnly = new bool[dataGridPartsList.Columns.Count];
            for (int i = 0; i < _columnReadOnly.Length; i++)
            {
                _columnReadOnly[i] = dataGridPartsList.Columns[i].ReadOnly;
            }
            // Creating, loading, closing or switching documents all go to the same handler, which
            // clears both bindings.
            Application.DocManager.ActiveDocumentChanged += ApplicationDocManagerActiveDocumentChanged;
            Application.DocManager.DocumentClosed += ApplicationDocManagerActiveDocumentChanged;
            Application.DocManager.DocumentCreated += ApplicationDocManagerActiveDocumentChanged;
            Application.DocManager.DocumentLoaded += ApplicationDocManagerActiveDocumentChanged;

            VersionResources.ReadOpen();
            VersionResources.ReadValue("strRequestMailAddress", string.Empty);
            VersionResources.ReadClose();
            // The handler is created after the grid is ready, because its events call RefreshData,
            // which uses the grid and the combo.
            _partsListHandler = new PartsListHandler();
            _partsListHandler.OrderChanged += Order_OnChange;
            _partsListHandler.PartsListRebuilded += PartsListHandlerOnPartsListRebuilded;
            _partsListHandler.SelectionChanged += PartsListHandlerOnSelectionChanged;
            _isInitializing = true;
        }

        private void PartsListHandlerOnPartsListRebuilded(object sender, EventArgs e)
        {
            SetVisibility();
        }

        private void SetVisibility()
        {
            RefreshData();
        }

        /// <summary>
        /// Rebinds the combo to the handler's PlantList and picks a selection, with the flag
        /// cleared so that changing the selection does not start RefreshData again. With exactly
        /// two plants, entry 1 is selected. Otherwise the old index is kept if the old item count
        /// is not larger than the new one, else 0 is used: 3 items with index 2, now 4 items, keeps
        /// index 2; 5 items with index 4, now 3 items, gives index 0.
        /// </summary>
        private void ResetPlantListCbo()
        {
            _isInitializing = false;
            try
            {
                int count = cboPlantList.Items.Count;
                int sel = cboPlantList.SelectedIndex;
                // The plant list is a plain list, changed behind its binding: its binding learns the new length first.
                (cboPlantList.BindingContext?[_partsListHandler.PlantList] as CurrencyManager)?.Refresh();
                // Clearing the selection and DataSource first makes the next assignment build the
                // items anew, even when PlantList is the same instance as before.
                cboPlantList.SelectedIndex = -1;
                cboPlantList.DataSource = null;
                cboPlantList.FormattingEnabled = false;
                cboPlantList.DataSource = _partsListHandler.PlantList;
                cboPlantList.DisplayMember = "Name";

                cboPlantList.ResetBindings();
                if (cboPlantList.Items.Count > 0)
                {
                    if (_partsListHandler.PlantList.Count == 2)
                    {
                        cboPlantList.SelectedIndex = 1;
                        cboPlantList.Enabled = _partsListHandler.PlantList.Count > 1;
                    }
                    else
                    {
                        cboPlantList.SelectedIndex = count <= cboPlantList.Items.Count ? sel : 0;
                    }
                }
            }
            finally
            {
                // In finally, so the flag is set again even if rebinding throws.
                _isInitializing = true;
            }
        }


        /// <summary>
        /// The combo is rebuilt first, so that SelectedItem belongs to the current plant list
        /// before that plant's parts list is built.
        /// </summary>
        private void RefreshData()
        {
            ResetPlantListCbo();

            // Cleared while the grid is rebound, so the CellValueChanged events this fires are
            // ignored.
            _isInitializing = false;
            if (cboPlantList.SelectedIndex > -1)
            {
                var item = cboPlantList.SelectedItem as PlantListItem;
                if (item != null)
                {
                    PlantPartsList plantPList = _partsListHandler.BuildPartsList(item.Guid);
                    // "C" formats the sum as currency in the current culture.
                    lblSumValue.Text = plantPList.Sum.ToString("C");
                    SetDataGrid(plantPList);
                }
            }

            if (!tabShoppingCard.Visible)
            {
                tabShoppingCard.Visible = true;
            }
            // Clearing the current cell leaves no cell selected after rebinding.
            dataGridPartsList.CurrentCell = null;
            if (dataGridPartsList.Columns.Count > 0)
            {
                // With the first entry selected, every column from 1 on becomes read-only;
                // otherwise the states saved in the constructor come back. Column 0 is never
                // changed by either loop.
                if (cboPlantList.SelectedIndex == 0)
                {
                    for (int i = 1; i < dataGridPartsList.Columns.Count; i++)
                    {
                        dataGridPartsList.Columns[i].ReadOnly = true;
                    }
                }
                else
                {
                    for (int i = 1; i < dataGridPartsList.Columns.Count && i < _columnReadOnly.Length; i++)
                    {
                        dataGridPartsList.Columns[i].ReadOnly = _columnReadOnly[i];
                    }
                }
            }

            _isInitializing = true;
        }


        /// <summary>
        /// Binds the grid to the list's items through a new BindingSource. Each row whose item has
        /// a non-black ForeColor and an Amount of exactly 1.0 gets that color on all its cells; the
        /// row loop stops at the end of ItemList.
        /// </summary>
        internal void SetDataGrid(PlantPartsList ppl)
        {
            _bindingSource = new BindingSource();
            // The grid is unbound before the handler check, so an early return leaves it empty.
            dataGridPartsList.DataSource = null;
            if (_partsListHandler == null)
            {
                return;
            }
            _bindingSource.DataSource = ppl.ItemList;
            dataGridPartsList.DataSource = _bindingSource;
            for (int iRow = 0; iRow < dataGridPartsList.Rows.Count; iRow++)
            {
                if (iRow > ppl.ItemList.Count - 1)
                {
                    break;
                }
                foreach (DataGridViewCell io in dataGridPartsList.Rows[iRow].Cells)
                {
                    var p = ppl.ItemList[iRow] as PlantPartsListItem;
                    if (p != null && (p.ForeColor != Color.Black && p.Amount == 1.0))
                    {
                        io.Style.ForeColor = p.ForeColor;
                    }
                }
            }
        }

        internal PartsListHandler PartsListHandler
        {
            get { return _partsListHandler; }
        }


        /// <summary>
        /// On any document change the shopping-cart tab is shown only when there is an active
        /// document, and both grid and combo are unbound; nothing is rebound here, so the next
        /// handler event or combo selection fills them again.
        /// </summary>
        private void ApplicationDocManagerActiveDocumentChanged(DocumentEventArgs e)
        {
            tabShoppingCard.Visible = (Application.ActiveDocument != null);
            dataGridPartsList.DataSource = null;
            // The flag is cleared while the combo loses its DataSource, so the
            // SelectedIndexChanged this fires does not call RefreshData.
            _isInitializing = false;
            cboPlantList.DataSource = null;

            _isInitializing = true;
        }

        private void Order_OnChange(object sender, System.EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Postets the button export click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void PostetButtonExportClick(Object sender, EventArgs e)
        {
            // Without an active document the button does nothing.
            if (Application.ActiveDocument == null)
            {
                return;
            }

            // Subscribers get the handler as sender and must not rely on the EventArgs, which are
            // null.
            if (PartsListExportClick != null)
            {
                PartsListExportClick(_partsListHandler, null);
            }
        }


        // Row cell value was edited
        /// <summary>
        /// Handles the CellValueChanged event of the dataGridPartsList control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void DataGridPartsListCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored while the control is rebinding the grid itself.
            if (!_isInitializing)
            {
                return;
            }
            // Nothing happens if the bound list is not a BaseList<PartsListItem> or has no items.
            var boList = _bindingSource.DataSource as BaseList<PartsListItem>;
            if (boList == null || boList.Count == 0)
                return;
            PartsListItem po = boList[e.RowIndex];
            // An item whose net amount drops below 1 (for example, edited to 0) is removed from
            // the list, and the grid is reset to match.
            if (po.AmountNet < 1)
            {
                boList.Remove(po);
                _bindingSource.ResetBindings(false);
            }
            else
            {
                var pPartsListItem = po as PlantPartsListItem;
                switch (e.ColumnIndex)
                {
                    // Column 0 edits the net amount: Amount becomes AmountNet / UnitAmount rounded
                    // up to whole units, for example 25 at 10 per unit gives 3 units.
                    case 0:
                        pPartsListItem.Amount = Math.Ceiling(pPartsListItem.AmountNet / pPartsListItem.UnitAmount);
                        //if was manually added and corrected to less amount -> reset color
                        if (pPartsListItem.ForeColor == Color.Red)
                        {
                            pPartsListItem.ForeColor = Color.Black;
                            foreach (DataGridViewCell cell in dataGridPartsList.Rows[e.RowIndex].Cells)
                            {
                                cell.Style.ForeColor = DefaultForeColor;
                            }
                        }
                        break;
                        //discount
                    case 3:
                        // A discount edit removes the row's item if its Amount is 0, then sets
                        // Discount back to 0 and writes the cell in column 2; with Discount 0 the
                        // "#.##" format yields an empty string. The flag is cleared around the
                        // write so it does not come back into this handler.
                        if (boList.Count > 0)
                        {
                            pPartsListItem = (PlantPartsListItem)boList[e.RowIndex];
                            if (pPartsListItem.Amount == 0)
                            {
                                boList.Remove(pPartsListItem);
                            }
                            _isInitializing = false;
                            pPartsListItem.Discount = 0;
                            dataGridPartsList.Rows[e.RowIndex].Cells[2].Value = (pPartsListItem.Discount*100).ToString("#.##");
                            _isInitializing = true;
                        }
                        break;
                    case 2:
                        _isInitializing = true;
                        break;
                }
                // Repaints column 3 of the edited row so that it shows the item's current values.
                dataGridPartsList.UpdateCellValue(3, e.RowIndex);
            }
            _isInitializing = true;
            // After any accepted edit, including a removal, the list is rebuilt for the selected
            // plant and the sum is shown as currency with two decimals.
            PlantListItem selItem = cboPlantList.SelectedItem as PlantListItem;
            if (selItem != null)
            {
                PlantPartsList currPl = _partsListHandler.BuildPartsList(selItem.Guid);
                lblSumValue.Text = currPl.Sum.ToString("C2");
            }
        }






        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboPlantList control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CboPlantListSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only selections made by the user lead to a refresh; selections set inside
            // ResetPlantListCbo run with the flag false.
            if (_isInitializing)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// When the sender is a BaseSolarPlant, the combo entry with the same Guid is selected,
        /// which refreshes the grid through CboPlantListSelectedIndexChanged if the flag is true.
        /// Other senders, or Guids not in the combo, change nothing.
        /// </summary>
        private void PartsListHandlerOnSelectionChanged(object sender, EventArgs e)
        {
            var ba = sender as Brivelin.CyAEC.Elements.BaseSolarPlant;
            if (ba != null)
            {
                foreach (object obj in cboPlantList.Items)
                {
                    PlantListItem pli = obj as PlantListItem;
                    if (pli != null && pli.Guid == ba.ObjectGuid)
                    {
                        cboPlantList.SelectedItem = pli;
                        return;
                    }

                }
            }
            
        }
    }

    /// <summary>
    /// Builds parts-list items for a plant from its mounting results and price settings.
    /// </summary>
    public static class PartsListCreator
    {


        /// <summary>
        /// Static working list filled by AddItem and then copied into the target properties; it is
        /// shared by both GenerateList overloads.
        /// </summary>
        private static BaseList<PartsListItem> _upgradeAndCorrectionItemList;



        /// <summary>
        /// Resets the working list, adds profiles, anchors, clamps and modules for a roof-mounted
        /// plant, and copies the values into the plant's parts list.
        /// </summary>
        internal static void GenerateList(BaseSolarPlantProperties basePlantProperties, RoofMountingProfileSystemProperties mountingSystemProperties,
            SolarPlantPartsListProperties plantPartslistProperties)
        {
            if (_upgradeAndCorrectionItemList == null)
            {
                _upgradeAndCorrectionItemList = new BaseList<PartsListItem>();
            }
            else //resets
            {
                _upgradeAndCorrectionItemList.Clear();
            }
            GetProfilesAndSystemAnchors(mountingSystemProperties, basePlantProperties, plantPartslistProperties);


            plantPartslistProperties.PartsList.ItemList.CopyValuesFrom(_upgradeAndCorrectionItemList);
        }

        internal static void GenerateList(BaseSolarArea area, SolarPlantPartsListProperties properties)
        {
            // The stored parts list of the properties is cleared first, and a fresh working list
            // is started for this area.
            _upgradeAndCorrectionItemList = properties.PartsList.ItemList;
            _upgradeAndCorrectionItemList.Clear();


            string filename = string.Empty;
            _upgradeAndCorrectionItemList = new BaseList<PartsListItem>();

            var mountinfo = area.Props.Grid.IMountingInfo;
            PlantBaseArticle horizontalProf = null;

            // With no plant properties and no modules, the method returns and leaves the stored
            // list empty.
            if (area.IPlantProperties == null && mountinfo.ModuleCntCommon == 0)
            {
                return;
            }

            // If reading the horizontal profile axes throws, profileAxis stays null, and profile
            // and clamp items are skipped.
            DoubleList profileAxis = null;
            try
            {
                 profileAxis = mountinfo.GetProfileAxisLengths(eProfileMountingType.horizontal);
            }
                catch
            {
              //ignore
            }

            var props = area.IPlantProperties as Flat.GenericFlatStandard.GenericFlatProperties;
            // The opposed type is tried only when the standard cast fails, so at most one of the
            // two is non-null.
            var propsOp = props == null ? area.IPlantProperties as Flat.GenericFlatOpposed.GenericFlatOpposedProperties : null;


             if ((props != null || propsOp != null))
            {
                filename = System.IO.Path.GetFileName(mountinfo.ModuleFile);

                // GetFileNameWithoutExtension returns null only for null input, so the horizontal
                // profile article is looked up whenever ProfileFileH is set.
                if (System.IO.Path.GetFileNameWithoutExtension(props != null ? props.ProfileFileH : propsOp.ProfileFileH) != null)
                {
                    horizontalProf = GetArticle("4537");
                }


                if (horizontalProf != null && profileAxis != null)
                {
                    int modsPerProf;

                    int anzahlProf = GetAmountAndSegmentsFromProfileList(profileAxis, out modsPerProf,
                        horizontalProf.Length);

                    AddItem(horizontalProf, anzahlProf, properties.FlatRoofProfileRmPrice);
                }

                // A count of 0 passes this test, but AddItem ignores zero counts.
                if (mountinfo.StandsCnt > -1)
                {
                    AddProfileItem(System.IO.Path.GetFileName(props != null ? props.StandFile : propsOp.StandFile), mountinfo.StandsCnt, properties.StandPrice);
                }
                if (profileAxis != null)
                {
                    // Two end clamps per profile axis, and (modules − axes / 2) × 2 mid clamps
                    // with integer division: 10 modules on 4 axes give 8 end clamps and (10 − 2) ×
                    // 2 = 16 mid clamps.
                    AddItem((props != null ? props.EndClampId : propsOp.EndClampId), profileAxis.Count * 2, properties.EndClampPrice);
                    AddItem((props != null ? props.MidClampId : propsOp.MidClampId), (mountinfo.ModuleCntCommon - (profileAxis.Count/2)) * 2, properties.MidClampPrice);
                }
            }
            
            // The module article is looked up by file name; if it is not found and the module file
            // exists, an article is built from the scene node's extents, named after the file,
            // with "_1" added for its number.
            var panel = GetPvArticle(System.IO.Path.GetFileNameWithoutExtension(filename)) as ModuleArticle;
            if (panel == null && System.IO.File.Exists(mountinfo.ModuleFile))
            {
                var dim = Brivelin.CyVisu.Public.SceneManager.LoadSceneNode(mountinfo.ModuleFile).GetWorldExtends();
                panel = new ModuleArticle(dim.x, dim.y, 100, false, mountinfo.ModuleFile);
                panel.Depth = dim.z;
                panel.ArticleName = System.IO.Path.GetFileNameWithoutExtension(mountinfo.ModuleFile);
                panel.ArticleNumber = panel.ArticleName + "_1";
            }
            var moduleCount = mountinfo.ModuleCntCommon;
            if (propsOp != null)
            {
                // The opposed layout counts each module position twice, so 12 positions give 24
                // modules.
                moduleCount = moduleCount*2;
            }
            AddItem(panel, moduleCount, properties.ModulePrice);

            properties.PartsList.ItemList.CopyValuesFrom(_upgradeAndCorrectionItemList);
        }

        /// <summary>
        /// Adds nothing if no module is set. Profile direction decides which id is counted on the
        /// horizontal axes: with Horizontal, ProfileId goes to the H axes and CrossProfileId to the
        /// V axes; otherwise the two are swapped. Anchors and clamps are counted from the position
        /// lists of the mounting result.
        /// </summary>
        private static void GetProfilesAndSystemAnchors(
            RoofMountingProfileSystemProperties mountingSystemProperties,
            BaseSolarPlantProperties plantData, SolarPlantPartsListProperties plantPartslistProperties)
        {
            if (mountingSystemProperties.SystemSettings.Module == null)
            {
                return;
            }

            if (mountingSystemProperties.ProfileDirection == Plants.MountingDirection.Horizontal)
            {
                AddProfileItems(plantData, mountingSystemProperties.ProfileId, mountingSystemProperties.CrossProfileId, plantPartslistProperties);
            }
            else
            {
                AddProfileItems(plantData, mountingSystemProperties.CrossProfileId, mountingSystemProperties.ProfileId, plantPartslistProperties);
            }


            AddItem(mountingSystemProperties.AnchorId, plantData.MountingResult.AnchorPositions.Count, plantPartslistProperties.AnchorPrice);
            AddItem(mountingSystemProperties.ClampId, plantData.MountingResult.EndClampPositions.Count, plantPartslistProperties.EndClampPrice);
            AddItem(mountingSystemProperties.MidClampId, plantData.MountingResult.MidClampPositions.Count, plantPartslistProperties.MidClampPrice);

            //adds module count and price
            mountingSystemProperties.SystemSettings.Module.Price = plantPartslistProperties.ModulePrice;
            // The module item is added directly rather than through AddItem, so it is not merged
            // with other items by article number and no Position is set.
            var item = new PlantPartsListItem(mountingSystemProperties.SystemSettings.Module, Guid.Empty);
            int modulecount = plantData.GetNumberOfModules();
            item.AmountNet = modulecount;
            item.Amount = Math.Ceiling(item.AmountNet / mountingSystemProperties.SystemSettings.Module.UnitAmount);
            _upgradeAndCorrectionItemList.Add(item);
        }


        /// <summary>
        /// Holds a profile count, length and customized flag; only Amount can change after
        /// construction.
        /// </summary>
        public class ProfileInfo
        {
            readonly double _length;
            int _amount;
            readonly bool _isCustomized;

            public ProfileInfo(int amount, double length, bool isCustomized)
            {
                _amount = amount;
                _length = length;
                _isCustomized = isCustomized;
            }

            public double Length
            {
                get { return _length; }
            }

            public int Amount
            {
                get { return _amount; }
                set { _amount = value; }
            }

            public bool IsCustomized
            {
                get { return _isCustomized; }
            }
        }

        /// <summary>
        /// Counts the first profile on the horizontal axes and the second on the vertical axes. If
        /// the first id names no known article, the method returns before the second id is handled.
        /// IsProfileHorizontalBottom decides which profile gets ProfileRmPrice and which gets
        /// UpperProfileRmPrice.
        /// </summary>
        private static void AddProfileItems(BaseSolarPlantProperties basePlant, string profileId, string livelingRailId, SolarPlantPartsListProperties plantPartslistProperties)
        {
            string profileIdC = livelingRailId;
            if (profileId != null)
            {
                PlantBaseArticle m = GetArticle(profileId);

                if (m == null)
                {
                    return;
                }

                int modsPerProfile;
                int profileCount = GetAmountAndSegmentsFromProfileList(basePlant.MountingResult.ProfileAxesH, out modsPerProfile, m.Length);

                AddItem(m, profileCount, basePlant.MountingData.IsProfileHorizontalBottom ? plantPartslistProperties.ProfileRmPrice : plantPartslistProperties.UpperProfileRmPrice);


            }

            if (!string.IsNullOrEmpty(profileIdC))
            {
                PlantBaseArticle mountingArticle = PartsListHandler.AssemblySystemArticles.Find(m => m.ArticleNumber == profileIdC.ToString());

                if (mountingArticle != null)
                {

                    int modsPerProfile;
                    int profileCount = GetAmountAndSegmentsFromProfileList(basePlant.MountingResult.ProfileAxesV, out modsPerProfile, mountingArticle.Length);
                    AddItem(mountingArticle, profileCount, basePlant.MountingData.IsProfileHorizontalBottom ? plantPartslistProperties.UpperProfileRmPrice : plantPartslistProperties.ProfileRmPrice);
                }
            }
        }

        /// <summary>
        /// Turns each length into a line from the origin along the x axis, so the Line3List
        /// overload can handle plain lengths.
        /// </summary>
        private static int GetAmountAndSegmentsFromProfileList(DoubleList profileAxis, out int modPerProfile, double length)
        {
            var axisLen = new Line3List();
            foreach (var axis in profileAxis)
            {
                axisLen.Add(new Line3(0, 0, 0, axis, 0, 0));
            }
            return GetAmountAndSegmentsFromProfileList(axisLen, out modPerProfile, length);
        }

        /// <summary>
        /// Each axis takes floor(axis / length) whole profiles, and a remainder above 0 (rounded to
        /// four decimals) is kept. The remainders, largest first, are then packed: each largest one
        /// is joined with the smallest ones as long as the sum stays within length, and each group
        /// adds one profile. With length 2000 and remainders 1500, 1200, 400 and 300: 1500+300
        /// (adding 400 would exceed 2000) is one group, 1200+400 another, so 2 profiles are added.
        /// </summary>
        private static int GetAmountAndSegmentsFromProfileList(Line3List profileAxis, out int modPerProfile, double length)
        {
            
            var result = 0;
            modPerProfile = 0;


            //berechnung profilanzahl für eine ausrichtung
            var remainList = new List<double>();
            foreach (var axis in profileAxis)
            {
                var fact1 = axis.Length/ length;
                var calcProfile = (int)Math.Floor(fact1);
                result = result + calcProfile;
                var remainder = Util.Round(axis.Length - (calcProfile * length), 4);
                if (remainder > 0)
                {
                    remainList.Add(remainder);
                }

                if (fact1 > 1)
                {
                    fact1 = fact1 + 0.499;
                    modPerProfile = modPerProfile + (Util.RoundToInt(fact1) - 1);
                    //es gibt eine continues-clamp
                }
             }

            //durch resttbestimmen wie bisher addrest,   //wenn kombi ->restlaenge+restlaengeh+1 <=1000 dann profil 1 wenn  >1000 dann 2 profile
            remainList.Sort();

            //ordnet die reste in der liste so an das die reste anwieder zusammen kommen
            remainList.Reverse();
            while (remainList.Count > 0)
            {
                var remainder = remainList[0];
                remainList.RemoveAt(0);

                // A single remainder left over takes a profile of its own and ends the count.
                if (remainList.Count == 0)
                {
                    result++;
                    return result;
                }
                
                while (remainList.Count > 0 && ((remainder + remainList[remainList.Count - 1]) <= length))
                {
                    remainder = remainder + remainList[remainList.Count - 1];
                    remainList.RemoveAt(remainList.Count - 1);

                }

                result++;
            }


            return result;
        }

        /// <summary>
        /// Null or empty names add nothing. Only names longer than six characters lead to an item:
        /// for those, a fixed catalog article number is looked up and a clone is added with the
        /// given count and price.
        /// </summary>
        private static void AddProfileItem(string articleNumber, int anzahl, double price)
        {
            if (string.IsNullOrEmpty(articleNumber))
            {
                return;
            }

            if (articleNumber.Length > 6)
            {
                articleNumber = articleNumber.Replace("_", "");
                articleNumber = "6536";

                var stand = GetArticle(articleNumber);
                if (stand != null)
                {
                    AddItem((PlantBaseArticle)stand.Clone(), anzahl, price);
                }
            }
        }
        /// <summary>
        /// ModuleArticle searches the panel catalog; null or any other type searches the assembly
        /// system articles. Returns null if the article is not found.
        /// </summary>
        private static PlantBaseArticle GetArticle(string articleNumber, Type type = null)
        {
            PlantBaseArticle art;
            if (type == typeof(ModuleArticle))
            {
                art = PartsListHandler.Panels.Find(a => a.ArticleNumber == articleNumber);
            }
            else
            {
                art = PartsListHandler.AssemblySystemArticles.Find(a => a.ArticleNumber == articleNumber);
                    
            }
            //clone article -prices could be customized -> not set permanently
            return art == null ? null : art.Clone() as PlantBaseArticle;
        }

        /// <summary>
        /// Compares, ignoring case, the file-name part of each panel's ArticleName with the given
        /// name; returns null if none matches.
        /// </summary>
        private static PlantBaseArticle GetPvArticle(string filename)
        {
            return PartsListHandler.Panels.Find(a => System.IO.Path.GetFileName(a.ArticleName.ToLower()) == filename.ToLower());

        }

        /// <summary>
        /// Unknown article numbers are skipped silently; a known one is cloned before the price is
        /// set on it.
        /// </summary>
        private static void AddItem(string articleNumber, int anzahl, double price, bool noUnitAmount = false)
        {
            var art = PartsListHandler.AssemblySystemArticles.Find(a => a.ArticleNumber == articleNumber);

            //clone article -prices could be customized -> not set permanently
            if (art != null)
            {
                AddItem(art.Clone() as PlantBaseArticle, anzahl, price, noUnitAmount);
            }
        }
        /// <summary>
        /// Zero counts add nothing. Items are merged by article number: an existing item's
        /// AmountNet grows by the count, and its Amount grows by the count converted to units in
        /// this call, not by a new conversion of the summed AmountNet. With noUnitAmount the count
        /// is taken as it is. New items get a 1-based Position equal to their place in the list.
        /// </summary>
        private static void AddItem(PlantBaseArticle art, int anzahl, double price, bool noUnitAmount = false)
        {
            if (anzahl == 0)
            {
                return;
            }
            art.Price = price;
            bool newItem = false;
            PartsListItem item = _upgradeAndCorrectionItemList.Find(a => a.ArticleNumber == art.ArticleNumber);

            if (item == null)
            {
                item = new PlantPartsListItem(art, Guid.Empty);
                newItem = true;
            }
            item.AmountNet += anzahl;
            anzahl = (int)Math.Ceiling(noUnitAmount ? anzahl : anzahl / art.UnitAmount);

            item.Amount = newItem ? anzahl : item.Amount + anzahl;
            if (newItem)
            {
                _upgradeAndCorrectionItemList.Add(item);
                item.Position = _upgradeAndCorrectionItemList.Count;
            }
        }
    }


}
