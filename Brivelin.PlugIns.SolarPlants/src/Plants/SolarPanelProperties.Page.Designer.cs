namespace Brivelin.PlugIns.SolarPlants.Plants
{
	partial class SolarPanelPropertiesPage
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarPanelPropertiesPage));
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.lblDepth = new System.Windows.Forms.Label();
			this.edtDepth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpElement = new System.Windows.Forms.GroupBox();
			this.lblPeakPower = new System.Windows.Forms.Label();
			this.numPeakPower = new Brivelin.CyGUI.Controls.NumericEditor();
			this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
			this.lblFile = new System.Windows.Forms.Label();
			this.pdfChunkButton = new Brivelin.CyGUI.Controls.PdfChunkButton();
			this.lnkCompanyLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
			this.lnkProductLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
			this.lblCompanyLink = new System.Windows.Forms.Label();
			this.lblProductLink = new System.Windows.Forms.Label();
			this.lblCompanyValue = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.lblProductValue = new System.Windows.Forms.Label();
			this.lblProduct = new System.Windows.Forms.Label();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			this.grpElement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.lblDepth);
			this.grpDimensions.Controls.Add(this.edtDepth);
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtWidth);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// lblDepth
			// 
			resources.ApplyResources(this.lblDepth, "lblDepth");
			this.lblDepth.Name = "lblDepth";
			// 
			// edtDepth
			// 
			this.edtDepth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtDepth, "edtDepth");
			this.edtDepth.LabelWidth = 36;
			this.edtDepth.Name = "edtDepth";
			this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.LabelWidth = 36;
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// edtWidth
			// 
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.LabelWidth = 36;
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// grpElement
			// 
			this.grpElement.Controls.Add(this.lblPeakPower);
			this.grpElement.Controls.Add(this.numPeakPower);
			this.grpElement.Controls.Add(this.catalogFileSelector);
			this.grpElement.Controls.Add(this.lblFile);
			this.grpElement.Controls.Add(this.pdfChunkButton);
			this.grpElement.Controls.Add(this.lnkCompanyLink);
			this.grpElement.Controls.Add(this.lnkProductLink);
			this.grpElement.Controls.Add(this.lblCompanyLink);
			this.grpElement.Controls.Add(this.lblProductLink);
			this.grpElement.Controls.Add(this.lblCompanyValue);
			this.grpElement.Controls.Add(this.lblCompany);
			this.grpElement.Controls.Add(this.lblProductValue);
			this.grpElement.Controls.Add(this.lblProduct);
			resources.ApplyResources(this.grpElement, "grpElement");
			this.grpElement.Name = "grpElement";
			this.grpElement.TabStop = false;
			// 
			// lblPeakPower
			// 
			resources.ApplyResources(this.lblPeakPower, "lblPeakPower");
			this.lblPeakPower.Name = "lblPeakPower";
			// 
			// numPeakPower
			// 
			this.numPeakPower.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numPeakPower, "numPeakPower");
			this.numPeakPower.LabelWidth = 36;
			this.numPeakPower.MaxValue = 10000D;
			this.numPeakPower.Name = "numPeakPower";
			this.numPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Power;
			// 
			// catalogFileSelector
			// 
			this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.Roof;
			this.catalogFileSelector.DisplayFilter = null;
			resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
			this.catalogFileSelector.Name = "catalogFileSelector";
			this.catalogFileSelector.SplitButton = false;
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Name = "lblFile";
			// 
			// pdfChunkButton
			// 
			resources.ApplyResources(this.pdfChunkButton, "btnPDF");
			this.pdfChunkButton.Name = "btnPDF";
			// 
			// lnkCompanyLink
			// 
			resources.ApplyResources(this.lnkCompanyLink, "lnkCompanyLink");
			this.lnkCompanyLink.Name = "lnkCompanyLink";
			// 
			// lnkProductLink
			// 
			resources.ApplyResources(this.lnkProductLink, "lnkProductLink");
			this.lnkProductLink.Name = "lnkProductLink";
			// 
			// lblCompanyLink
			// 
			resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
			this.lblCompanyLink.BackColor = System.Drawing.Color.Transparent;
			this.lblCompanyLink.Name = "lblCompanyLink";
			// 
			// lblProductLink
			// 
			resources.ApplyResources(this.lblProductLink, "lblProductLink");
			this.lblProductLink.BackColor = System.Drawing.Color.Transparent;
			this.lblProductLink.Name = "lblProductLink";
			// 
			// lblCompanyValue
			// 
			resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
			this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
			this.lblCompanyValue.Name = "lblCompanyValue";
			// 
			// lblCompany
			// 
			resources.ApplyResources(this.lblCompany, "lblCompany");
			this.lblCompany.BackColor = System.Drawing.Color.Transparent;
			this.lblCompany.Name = "lblCompany";
			// 
			// lblProductValue
			// 
			resources.ApplyResources(this.lblProductValue, "lblProductValue");
			this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
			this.lblProductValue.Name = "lblProductValue";
			// 
			// lblProduct
			// 
			resources.ApplyResources(this.lblProduct, "lblProduct");
			this.lblProduct.BackColor = System.Drawing.Color.Transparent;
			this.lblProduct.Name = "lblProduct";
			// 
			// SolarPanelPropertiesPage
			// 
			this.Controls.Add(this.grpElement);
			this.Controls.Add(this.grpDimensions);
			this.Name = "SolarPanelPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			this.grpElement.ResumeLayout(false);
			this.grpElement.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox grpDimensions;
		private System.Windows.Forms.Label lblWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private System.Windows.Forms.Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtDepth;
		private System.Windows.Forms.GroupBox grpElement;
		private System.Windows.Forms.Label lblFile;
		private Brivelin.CyGUI.Controls.CatalogFileSelector catalogFileSelector;
		private System.Windows.Forms.Label lblDepth;
		private System.Windows.Forms.Label lblPeakPower;
		private Brivelin.CyGUI.Controls.NumericEditor numPeakPower;
		private System.Windows.Forms.Label lblProductValue;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblCompanyLink;
		private System.Windows.Forms.Label lblProductLink;
		private System.Windows.Forms.Label lblCompanyValue;
		private System.Windows.Forms.Label lblCompany;
		private Brivelin.CyGUI.Controls.CyLinkLabel lnkProductLink;
		private Brivelin.CyGUI.Controls.CyLinkLabel lnkCompanyLink;
		private Brivelin.CyGUI.Controls.PdfChunkButton pdfChunkButton;
	}
}
