namespace Brivelin.PlugIns.SolarPlants.PartsList
{
    partial class PartsListHandlingControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartsListHandlingControl));
            this.tabProduct = new System.Windows.Forms.TabControl();
            this.tabShoppingCard = new System.Windows.Forms.TabPage();
            this.pnlDataGrid = new System.Windows.Forms.Panel();
            this.dataGridPartsList = new System.Windows.Forms.DataGridView();
            this.cboPlantList = new System.Windows.Forms.ComboBox();
            this.lblSumValue = new System.Windows.Forms.Label();
            this.lblSum = new System.Windows.Forms.Label();
            this.btnStartReport = new System.Windows.Forms.Button();
            this.lblHintDelete = new System.Windows.Forms.Label();
            this.toolbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabProduct.SuspendLayout();
            this.tabShoppingCard.SuspendLayout();
            this.pnlDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPartsList)).BeginInit();
            this.SuspendLayout();
            // 
            // tabProduct
            // 
            this.tabProduct.Controls.Add(this.tabShoppingCard);
            resources.ApplyResources(this.tabProduct, "tabProduct");
            this.tabProduct.Name = "tabProduct";
            this.tabProduct.SelectedIndex = 0;
            // 
            // tabShoppingCard
            // 
            this.tabShoppingCard.AllowDrop = true;
            resources.ApplyResources(this.tabShoppingCard, "tabShoppingCard");
            this.tabShoppingCard.BackColor = System.Drawing.Color.FromArgb(204, 220, 240);
            this.tabShoppingCard.Controls.Add(this.pnlDataGrid);
            this.tabShoppingCard.Controls.Add(this.cboPlantList);
            this.tabShoppingCard.Controls.Add(this.lblSumValue);
            this.tabShoppingCard.Controls.Add(this.lblSum);
            this.tabShoppingCard.Controls.Add(this.btnStartReport);
            this.tabShoppingCard.Controls.Add(this.lblHintDelete);
            this.tabShoppingCard.Name = "tabShoppingCard";
            // 
            // pnlDataGrid
            // 
            resources.ApplyResources(this.pnlDataGrid, "pnlDataGrid");
            this.pnlDataGrid.Controls.Add(this.dataGridPartsList);
            this.pnlDataGrid.Name = "pnlDataGrid";
            // 
            // dataGridPartsList
            // 
            this.dataGridPartsList.AllowDrop = true;
            this.dataGridPartsList.AllowUserToAddRows = false;
            this.dataGridPartsList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridPartsList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridPartsList.BackgroundColor = System.Drawing.Color.White;
            this.dataGridPartsList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridPartsList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.dataGridPartsList, "dataGridPartsList");
            this.dataGridPartsList.GridColor = System.Drawing.Color.FromArgb(241, 247, 254);
            this.dataGridPartsList.Name = "dataGridPartsList";
            this.dataGridPartsList.RowHeadersVisible = false;
            this.dataGridPartsList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridPartsListCellValueChanged);
            // 
            // cboPlantList
            // 
            resources.ApplyResources(this.cboPlantList, "cboPlantList");
            this.cboPlantList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPlantList.FormattingEnabled = true;
            this.cboPlantList.Name = "cboPlantList";
            this.cboPlantList.SelectedIndexChanged += new System.EventHandler(this.CboPlantListSelectedIndexChanged);
            // 
            // lblSumValue
            // 
            resources.ApplyResources(this.lblSumValue, "lblSumValue");
            this.lblSumValue.Name = "lblSumValue";
            // 
            // lblSum
            // 
            resources.ApplyResources(this.lblSum, "lblSum");
            this.lblSum.Name = "lblSum";
            // 
            // btnStartReport
            // 
            resources.ApplyResources(this.btnStartReport, "btnStartReport");
            this.btnStartReport.Name = "btnStartReport";
            this.btnStartReport.UseVisualStyleBackColor = true;
            this.btnStartReport.Click += new System.EventHandler(this.PostetButtonExportClick);
            // 
            // lblHintDelete
            // 
            resources.ApplyResources(this.lblHintDelete, "lblHintDelete");
            this.lblHintDelete.ForeColor = System.Drawing.Color.Green;
            this.lblHintDelete.Name = "lblHintDelete";
            // 
            // toolbarImageList
            // 
            this.toolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImageList.ImageStream")));
            this.toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.toolbarImageList.Images.SetKeyName(0, "Shopping24.png");
            this.toolbarImageList.Images.SetKeyName(1, "Montage.png");
            this.toolbarImageList.Images.SetKeyName(2, "module.png");
            this.toolbarImageList.Images.SetKeyName(3, "Wechselrichter.png");
            // 
            // PartsListHandlingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(204, 220, 240);
            this.Controls.Add(this.tabProduct);
            this.Name = "PartsListHandlingControl";
            this.tabProduct.ResumeLayout(false);
            this.tabShoppingCard.ResumeLayout(false);
            this.tabShoppingCard.PerformLayout();
            this.pnlDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPartsList)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList toolbarImageList;
        private System.Windows.Forms.TabControl tabProduct;
        private System.Windows.Forms.TabPage tabShoppingCard;
        private System.Windows.Forms.Panel pnlDataGrid;
        private System.Windows.Forms.DataGridView dataGridPartsList;
        private System.Windows.Forms.ComboBox cboPlantList;
        private System.Windows.Forms.Button btnStartReport;
        private System.Windows.Forms.Label lblHintDelete;
        private System.Windows.Forms.Label lblSumValue;
        private System.Windows.Forms.Label lblSum;
    }
}
