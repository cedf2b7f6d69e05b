namespace Brivelin.PlugIns.AcpLoader
{
    partial class ReplaceTexturesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplaceTexturesDialog));
            this.grpItems = new System.Windows.Forms.GroupBox();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.btnSearchPaths = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.lbTextures = new Brivelin.PlugIns.AcpLoader.ReplaceableItemsListBox();
            this.grpItems.SuspendLayout();
            this.grpCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpItems
            // 
            this.grpItems.Controls.Add(this.lbTextures);
            resources.ApplyResources(this.grpItems, "grpItems");
            this.grpItems.Name = "grpItems";
            this.grpItems.TabStop = false;
            // 
            // grpCommon
            // 
            this.grpCommon.Controls.Add(this.btnSearchPaths);
            this.grpCommon.Controls.Add(this.btnSettings);
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.TabStop = false;
            // 
            // btnSearchPaths
            // 
            resources.ApplyResources(this.btnSearchPaths, "btnSearchPaths");
            this.btnSearchPaths.Name = "btnSearchPaths";
            this.btnSearchPaths.UseVisualStyleBackColor = true;
            this.btnSearchPaths.Click += new System.EventHandler(this.btnSearchPaths_Click);
            // 
            // btnSettings
            // 
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // lbTextures
            // 
            resources.ApplyResources(this.lbTextures, "lbTextures");
            this.lbTextures.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbTextures.FormattingEnabled = true;
            this.lbTextures.Name = "lbTextures";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpCommon);
            this.Controls.Add(this.grpItems);
            this.Name = "ReplaceTexturesDialog";
            this.Controls.SetChildIndex(this.grpItems, 0);
            this.Controls.SetChildIndex(this.grpCommon, 0);
            this.grpItems.ResumeLayout(false);
            this.grpCommon.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpCommon;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnSearchPaths;
        private System.Windows.Forms.GroupBox grpItems;
        private ReplaceableItemsListBox lbTextures;
    }
}
