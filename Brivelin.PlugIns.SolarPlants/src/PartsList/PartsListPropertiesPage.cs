/*
 * Shows a read-only grid of the parts list items held by a SolarPlantPartsListProperties object on
 * a dialog page. The constructor only builds an empty grid. When the dialog framework initializes
 * the page, OnInitDialogPage creates the columns from PlantPartsListItem.PrepareDataGridViewCoumm,
 * binds the grid to the item list, and then adjusts format, width and visibility by column index.
 */
namespace Brivelin.PlugIns.SolarPlants.PartsList {
    using Brivelin.CyCore.Export;
    using Brivelin.CyGUI.Base;
    using Brivelin.PlugIns.SolarPlants.Resources;
    using NineRays.Obfuscator;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public sealed class PartsListPropertiesPage : CyUserDialogPage {
        private IContainer components;
        private DataGridView dgvPartsList;

        public PartsListPropertiesPage() {
            this.InitializeComponent();
        }

        /// <summary>
        /// When Data is not a SolarPlantPartsListProperties, the page stays empty and even the base
        /// initialization is skipped. The fixed indexes 1 to 4 below need InitDataGrid to have
        /// produced at least five columns, otherwise the indexer throws.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
            SolarPlantPartsListProperties data = base.Data as SolarPlantPartsListProperties;
            if (data != null) {
                ColumnInfo.InitDataGrid(PlantPartsListItem.PrepareDataGridViewCoumm(), this.dgvPartsList);
                base.OnInitDialogPage(sender, e);
                this.dgvPartsList.DataSource = data.PartsList.ItemList;
                this.dgvPartsList.ReadOnly = true;
                base.Dock = DockStyle.Fill;
                // "C" is the .NET currency format string, so prices show with the current
                // culture's currency symbol and decimal places.
                this.dgvPartsList.Columns[3].DefaultCellStyle.Format = "C";
                this.dgvPartsList.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                this.dgvPartsList.Columns[1].Width = 0x55;
                this.dgvPartsList.Columns[2].DefaultCellStyle.Format = "C";
                this.dgvPartsList.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
                this.dgvPartsList.Columns[1].ReadOnly = true;
                // Index 4 is hidden rather than left out, so the column still exists for the
                // binding.
                this.dgvPartsList.Columns[4].Visible = false;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [NotObfuscate]
        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(PartsListPropertiesPage));
            this.dgvPartsList = new DataGridView();
            ((ISupportInitialize)this.dgvPartsList).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this.dgvPartsList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPartsList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvPartsList.BackgroundColor = SystemColors.Control;
            this.dgvPartsList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            manager.ApplyResources(this.dgvPartsList, "dgvPartsList");
            this.dgvPartsList.Name = "dgvPartsList";
            this.dgvPartsList.RowHeadersVisible = false;
            base.Controls.Add(this.dgvPartsList);
            base.Name = "PartsListPropertiesPage";
            manager.ApplyResources(this, "$this");
            ((ISupportInitialize)this.dgvPartsList).EndInit();
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
        }
    }
}
