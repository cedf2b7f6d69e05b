namespace Brivelin.CyCatalog
{
    partial class SymbolChunkEditDialog
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolChunkEditDialog));
            this.symbolPanel = new System.Windows.Forms.Panel();
            this.view2dControl = new Brivelin.CyCore.V2D.View2DControl();
            this.grpObject = new Infragistics.Win.Misc.UltraGroupBox();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.chunkEditPanel = new System.Windows.Forms.Panel();
            this.lblChunkType = new System.Windows.Forms.Label();
            this.cboOperation = new System.Windows.Forms.ComboBox();
            this.lblOperation = new System.Windows.Forms.Label();
            this.lblStatusTitle = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpDivider = new System.Windows.Forms.GroupBox();
            this.cboChunkType = new System.Windows.Forms.ComboBox();
            this.symbolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view2dControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpObject)).BeginInit();
            this.grpObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // symbolPanel
            // 
            resources.ApplyResources(this.symbolPanel, "symbolPanel");
            this.symbolPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.symbolPanel.Controls.Add(this.view2dControl);
            this.symbolPanel.Name = "symbolPanel";
            // 
            // view2dControl
            // 
            this.view2dControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.view2dControl, "view2dControl");
            this.view2dControl.Name = "view2dControl";
            // 
            // grpObject
            // 
            resources.ApplyResources(this.grpObject, "grpObject");
            this.grpObject.BackColorInternal = System.Drawing.Color.Transparent;
            this.grpObject.Controls.Add(this.numHeight);
            this.grpObject.Controls.Add(this.numWidth);
            this.grpObject.Controls.Add(this.lblPathValue);
            this.grpObject.Controls.Add(this.lblPath);
            this.grpObject.Controls.Add(this.lblHeight);
            this.grpObject.Controls.Add(this.lblWidth);
            this.grpObject.Name = "grpObject";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            this.numHeight.Editable = false;
            this.numHeight.LabelWidth = 24;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            this.numWidth.Editable = false;
            this.numWidth.LabelWidth = 24;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblPathValue
            // 
            this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblPathValue, "lblPathValue");
            this.lblPathValue.Name = "lblPathValue";
            // 
            // lblPath
            // 
            this.lblPath.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Name = "lblPath";
            // 
            // lblHeight
            // 
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            this.lblWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // chunkEditPanel
            // 
            resources.ApplyResources(this.chunkEditPanel, "chunkEditPanel");
            this.chunkEditPanel.Name = "chunkEditPanel";
            // 
            // lblChunkType
            // 
            resources.ApplyResources(this.lblChunkType, "lblChunkType");
            this.lblChunkType.Name = "lblChunkType";
            // 
            // cboOperation
            // 
            resources.ApplyResources(this.cboOperation, "cboOperation");
            this.cboOperation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOperation.Name = "cboOperation";
            this.cboOperation.SelectedIndexChanged += new System.EventHandler(this.cboOperation_SelectedIndexChanged);
            // 
            // lblOperation
            // 
            resources.ApplyResources(this.lblOperation, "lblOperation");
            this.lblOperation.Name = "lblOperation";
            // 
            // lblStatusTitle
            // 
            resources.ApplyResources(this.lblStatusTitle, "lblStatusTitle");
            this.lblStatusTitle.Name = "lblStatusTitle";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // grpDivider
            // 
            resources.ApplyResources(this.grpDivider, "grpDivider");
            this.grpDivider.Name = "grpDivider";
            this.grpDivider.TabStop = false;
            // 
            // cboChunkType
            // 
            resources.ApplyResources(this.cboChunkType, "cboChunkType");
            this.cboChunkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChunkType.Name = "cboChunkType";
            this.cboChunkType.SelectedIndexChanged += new System.EventHandler(this.ResolveChunkDataPage);
            // 
            // SymbolChunkEditDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpDivider);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblStatusTitle);
            this.Controls.Add(this.lblOperation);
            this.Controls.Add(this.cboOperation);
            this.Controls.Add(this.cboChunkType);
            this.Controls.Add(this.lblChunkType);
            this.Controls.Add(this.chunkEditPanel);
            this.Controls.Add(this.grpObject);
            this.Controls.Add(this.symbolPanel);
            this.Name = "SymbolChunkEditDialog";
            this.Load += new System.EventHandler(this.Symbol_Load);
            this.Controls.SetChildIndex(this.symbolPanel, 0);
            this.Controls.SetChildIndex(this.grpObject, 0);
            this.Controls.SetChildIndex(this.chunkEditPanel, 0);
            this.Controls.SetChildIndex(this.lblChunkType, 0);
            this.Controls.SetChildIndex(this.cboChunkType, 0);
            this.Controls.SetChildIndex(this.cboOperation, 0);
            this.Controls.SetChildIndex(this.lblOperation, 0);
            this.Controls.SetChildIndex(this.lblStatusTitle, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.grpDivider, 0);
            this.symbolPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.view2dControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpObject)).EndInit();
            this.grpObject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Panel symbolPanel;
        private Infragistics.Win.Misc.UltraGroupBox grpObject;
        private Brivelin.CyGUI.Controls.NumericEditor numHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numWidth;
        private Brivelin.CyGUI.Controls.PathLabel lblPathValue;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Panel chunkEditPanel;
        private System.Windows.Forms.Label lblChunkType;
        private System.Windows.Forms.ComboBox cboOperation;
        private System.Windows.Forms.Label lblOperation;
        private System.Windows.Forms.Label lblStatusTitle;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.GroupBox grpDivider;
        private Brivelin.CyCore.V2D.View2DControl view2dControl;
        private System.Windows.Forms.ComboBox cboChunkType;
    }
}
