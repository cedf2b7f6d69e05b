/*
 * Fills a grid with the area and volume of each excavation in an ExcavationProperties object and
 * lets the user copy the whole grid to the clipboard. OnInitDialogPage sets up the columns from
 * GetColumnInfo. It then builds a list of VolumeGridItem rows in two sections, building
 * excavations and terrain excavations, each closed by a sum row, and binds that list to the grid.
 * VolumeGridItem turns its numbers into strings up front, so every grid cell holds text.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.PlugIns.Terrain.Resources;

namespace Brivelin.PlugIns.Terrain.Excavation
{
    using System.Windows.Forms;
    using CyGUI.Base;

    public partial class ExcavationVolumesPage : CyUserDialogPage
    {
        #region Construction

        public ExcavationVolumesPage() : this(false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the size and title come from the resources; PostInitialize
        /// later builds the controls.
        /// </summary>
        public ExcavationVolumesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                var resQuery = new System.Resources.ResourceManager(typeof(ExcavationVolumesPage));
                preInitSize = (System.Drawing.Size)resQuery.GetObject("$this.Size");
                preInitText = resQuery.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();
            }
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            ColumnInfo.InitDataGrid(GetColumnInfo(), volumeGrid);

            if (Data is ExcavationProperties properties)
            {
                if (properties.ExcavationData == null)
                {
                    properties.LoadExcavationData();
                }

                var totalVolume = 0D;
                var totalArea = 0D;

                // The tokens of these two global unit entries are shown next to each value, and
                // both sections use the same two.
                var unitLength = GlobalConfig.Units[11];
                var unitArea = GlobalConfig.Units[10];
                var data = new List<VolumeGridItem>();
                // Header, spacer and other rows that pass 0 get empty number cells, because
                // VolumeGridItem blanks any value below 0.00001.
                data.Add(new VolumeGridItem(Strings.strGridBuildingExcavation, 0, 0, string.Empty, string.Empty));

                // Every building excavation gets a row, even one with no volume, whose number cell
                // is then blank.
                foreach (var ex in properties.ExcavationData)
                {
                    totalVolume += ex.Volume;
                    totalArea += ex.Area;
                    data.Add(new VolumeGridItem(ex.NameAndVolume, ex.Area, ex.Volume, unitLength.DefaultDescription.Token,
                        unitArea.DefaultDescription.Token));
                }

                data.Add(new VolumeGridItem("", 0, 0, string.Empty, string.Empty));
                data.Add(new VolumeGridItem(Strings.strSum, totalArea, totalVolume, unitLength.DefaultDescription.Token,
                    unitArea.DefaultDescription.Token));
                data.Add(new VolumeGridItem("", 0, 0, string.Empty, string.Empty));
                // The totals restart so the second sum row covers terrain excavations only.
                totalVolume = 0D;
                totalArea = 0D;

                data.Add(new VolumeGridItem(Strings.strGridTerrainExcavation, 0, 0, string.Empty, string.Empty));
                foreach (var ex in properties.TerrainExcavationData)
                {
                    // Terrain entries with a volume of 0.00001 or less get no row and do not count
                    // toward the sum.
                    if (ex.Volume > 0.00001)
                    {
                        totalVolume += ex.Volume;
                        totalArea += ex.Area;
                        data.Add(new VolumeGridItem(ex.NameAndVolume, ex.Area, ex.Volume, unitLength.DefaultDescription.Token,
                            unitArea.DefaultDescription.Token));
                    }
                }

                data.Add(new VolumeGridItem("", 0, 0, string.Empty, string.Empty));
                data.Add(new VolumeGridItem(Strings.strSum, totalArea, totalVolume, unitLength.DefaultDescription.Token,
                    unitArea.DefaultDescription.Token));

                var bindingSource = new BindingSource();
                bindingSource.DataSource = data;

                volumeGrid.DataSource = bindingSource;

                // The column indexes follow the order of GetColumnInfo. Numbers are right-aligned
                // and wide, and their unit tokens are narrow and left-aligned.
                volumeGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                volumeGrid.Columns[1].Width = 100;
                volumeGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                volumeGrid.Columns[2].Width = 40;
                volumeGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                volumeGrid.Columns[3].Width = 100;
                volumeGrid.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                volumeGrid.Columns[4].Width = 40;
            }

            base.OnInitDialogPage(sender, e);
        }

        private List<ColumnInfo> GetColumnInfo()
        {
            // Each first argument is the name of a VolumeGridItem property.
            return new List<ColumnInfo>
            {
                new ColumnInfo("Name", Strings.strElements, true),
                new ColumnInfo("Area", Strings.strArea, true),
                new ColumnInfo("AreaToken", string.Empty, true),
                new ColumnInfo("Volume", Strings.strVolume, false),
                new ColumnInfo("VolumeToken", string.Empty, true)
            };
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.Running;
            }

            updatingDialogData = true;

            if (!(Data is ExcavationProperties))
            {
                updatingDialogData = false;
                return
                    UpdateDialogDataResult
                        .Incompatible; // Return parameters 'Incompatible' because the dialog page doesn't support the specific object type.
            }
            else
            {
                var return_Renamed = updateDialogData
                    ? UpdateDialogDataResult.ChangeableData
                    : UpdateDialogDataResult.True;
                updatingDialogData = false;
                return return_Renamed;
            }
        }

        #endregion

        private void OnCopy(object sender, EventArgs e)
        {
            // Everything is selected only for the copy; with the grid's EnableWithoutHeaderText
            // mode the copied text holds the rows without column headers. Passing true keeps the
            // data on the clipboard after the application exits, and the selection is cleared
            // afterwards.
            volumeGrid.SelectAll();
            Clipboard.SetDataObject(volumeGrid.GetClipboardContent(), true);
            volumeGrid.ClearSelection();
        }
    }

    [Serializable]
    public class VolumeGridItem
    {
        /// <summary>
        /// Numbers become text with two decimals and no group separators in the current culture;
        /// for example, 1234.5 becomes "1234.50" where the decimal separator is a point. Values
        /// below 0.00001, negatives included, become empty strings. token is stored as VolumeToken
        /// and areaToken as AreaToken.
        /// </summary>
        public VolumeGridItem(string name, double area, double volume, string token, string areaToken)
        {
            Name = name;
            VolumeToken = token;
            Volume = volume < 0.00001 ? string.Empty : volume.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture);
            AreaToken = areaToken;
            Area = area < 0.00001 ? string.Empty : area.ToString("#0.00", System.Globalization.CultureInfo.CurrentCulture);
        }

        public string Name { get; }

        public string Volume { get; }

        public string VolumeToken { get; }

        public string Area { get; }

        public string AreaToken { get; }
    }
}
