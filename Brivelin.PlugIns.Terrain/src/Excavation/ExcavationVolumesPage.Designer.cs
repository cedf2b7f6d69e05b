namespace Brivelin.PlugIns.Terrain.Excavation
{
    partial class ExcavationVolumesPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExcavationVolumesPage));
            this.grpProjectVolume = new System.Windows.Forms.GroupBox();
            this.volumeGrid = new System.Windows.Forms.DataGridView();
            this.btnCopyClipBoard = new System.Windows.Forms.Button();
            this.grpProjectVolume.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.volumeGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpProjectVolume
            // 
            resources.ApplyResources(this.grpProjectVolume, "grpProjectVolume");
            this.grpProjectVolume.Controls.Add(this.volumeGrid);
            this.grpProjectVolume.Name = "grpProjectVolume";
            this.grpProjectVolume.TabStop = false;
            // 
            // volumeGrid
            // 
            this.volumeGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.volumeGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.volumeGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.volumeGrid, "volumeGrid");
            this.volumeGrid.Name = "volumeGrid";
            this.volumeGrid.RowHeadersVisible = false;
            // 
            // btnCopyClipBoard
            // 
            resources.ApplyResources(this.btnCopyClipBoard, "btnCopyClipBoard");
            this.btnCopyClipBoard.Name = "btnCopyClipBoard";
            this.btnCopyClipBoard.UseVisualStyleBackColor = true;
            this.btnCopyClipBoard.Click += new System.EventHandler(this.OnCopy);
            // 
            // ExcavationVolumesPage
            // 
            this.Controls.Add(this.btnCopyClipBoard);
            this.Controls.Add(this.grpProjectVolume);
            this.Name = "ExcavationVolumesPage";
            resources.ApplyResources(this, "$this");
            this.grpProjectVolume.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.volumeGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpProjectVolume;
        private System.Windows.Forms.DataGridView volumeGrid;
        private System.Windows.Forms.Button btnCopyClipBoard;
    }
}
