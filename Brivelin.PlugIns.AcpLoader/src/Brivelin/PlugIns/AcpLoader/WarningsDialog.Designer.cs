namespace Brivelin.PlugIns.AcpLoader
{
    partial class WarningsDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarningsDialog));
            this.txtReport = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtReport
            // 
            resources.ApplyResources(this.txtReport, "txtReport");
            this.txtReport.BackColor = System.Drawing.SystemColors.Window;
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.txtReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "WarningsDialog";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.txtReport, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtReport;
    }
}
