/*
 * Shows one symbol file in a dialog: a 2D preview on one tab, and read-only width, height and path
 * on a second tab. Next and Previous step to neighbouring symbols, either through a list of
 * catalog items (itemCollection with itemIndex) or through sibling tree nodes (treeNode). When
 * itemCollection is set it takes precedence, and the tree branch is used whenever it is null. Each
 * click updates fileName, then refreshes the button states with UpdateNavigation, then reloads the
 * view by calling InfoSymbol_Load directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyCore.Types;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using CatalogTreeView = Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
namespace Brivelin.CyCatalog
{
	#region InfoSymbol Class

	/// <summary>
	/// Shows the properties page of symbols
	/// </summary>
	public class InfoSymbol : CyDialog
	{
        #region Private Members

        /// <summary>
        /// Path of the symbol currently shown. InfoSymbol_Load does nothing while this is null or
        /// empty.
        /// </summary>
        string fileName = string.Empty;
		/// <summary>
		/// Position of the current symbol in itemCollection. It is only read when itemCollection is
		/// not null.
		/// </summary>
		int itemIndex;

		private Panel panel1;

		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabPageView;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl tabPageDetails;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructor & Destructor

		private Label lblWidth;
		private CyGUI.Controls.PathLabel pathValueLbl;
		private Label pathLbl;
		private CyCore.V2D.View2DControl initView;
		private CyGUI.Controls.NumericEditor numHeight;
		private CyGUI.Controls.NumericEditor numWidth;
		private Label lblHeight;
		private Infragistics.Win.Misc.UltraGroupBox grpData;
		private Button nextBtn;
		private Button previousBtn;
		/// <summary>
		/// List mode: when this list is set, navigation uses itemIndex into it and ignores
		/// treeNode.
		/// </summary>
		List<CatalogListViewItem> itemCollection;
		/// <summary>
		/// Tree mode: navigation moves between sibling nodes, and it reads the symbol path from
		/// each node's Tag.
		/// </summary>
		TreeNode treeNode;

		/// <summary>
		/// Initializes a new instance of the InfoSymbol class.
		/// </summary>
		public InfoSymbol() :
			base(DialogCreateFlags.StdButtons | DialogCreateFlags.Apply | DialogCreateFlags.OK)
		{
			InitializeComponent();
			Icon = VersionResources.AppIcon;
		}

		/// <summary>
		/// Initializes a new instance of the InfoSymbol class with
		/// the name of the symbol, the internal name and the selected catalog node.
		/// </summary>
		/// <param name="fileName">The name of the symbol</param>
		/// <param name="internalName">The internal name of the symbol</param>
		/// <param name="treeNode">The selected node from the catalog</param>
		public InfoSymbol(string fileName, string internalName, TreeNode treeNode) :
			base(DialogCreateFlags.StdButtons | DialogCreateFlags.Apply | DialogCreateFlags.OK)
		{
			InitializeComponent();
			Icon = VersionResources.AppIcon;
			if (treeNode != null)
			{
                this.treeNode = treeNode;
				UpdateNavigation();
            }

			this.fileName = fileName;
		}

		/// <summary>
		/// Initializes a new instance of the InfoSymbol class with
		/// the name of the symbol, the internal name and the catalog items.
		/// </summary>
		/// <param name="fileName">The name of the 2d symbol.</param>
		/// <param name="internalName">The internal name of the 2d symbol.</param>
		/// <param name="itemCollection">The items collection.</param>
		public InfoSymbol(string fileName, string internalName, List<CatalogListViewItem> itemCollection) :
			base(DialogCreateFlags.StdButtons | DialogCreateFlags.Apply | DialogCreateFlags.OK)
		{
			InitializeComponent();
			Icon = VersionResources.AppIcon;
            
			if (itemCollection != null)
			{
				this.itemCollection = itemCollection;

				// FindIndex returns -1 when no non-directory item has this file name. In that case
				// Previous is disabled (-1 - 1 < 0). If item 0 is not a directory, Next is enabled
				// and moves to index 0 (-1 + 1 = 0 <= Count - 1).
				this.itemIndex = this.itemCollection.FindIndex(e => !e.IsDir && e.FileName == fileName);

                UpdateNavigation();
            }

			this.fileName = fileName;
		}

		/// <summary>
		/// Releases all resources used by the InfoSymbol.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed;
		///  otherwise, false.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Button Event Handler
		/// <summary>
		/// This method will be called when the user Clicked the OK or Cancel button.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The FinishedDialogEventArgs instance containing the event data.</param>
		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			// The switch has only a default branch, so no dialog result causes any extra work
			// here.
			switch (e.Result)
			{

				default:
					break;
			}
		}
		#endregion

		#endregion

		#region Event Handler

		private void panel2_Layout(object sender, LayoutEventArgs e)
		{
			// Runs on each layout of the details page, so the group box keeps fitting the page
			// width when the dialog is resized.
			this.SetGroupbox();
		}

		#region InitData Event Handler
		/// <summary>
		/// Setzt die Eigenschaften des Dialogfensters
		/// </summary>
		/// <param name="sender">Objekt, das die Ereignisbehandlung aufgerufen hat</param>
		/// <param name="e">EventArgs-Objekt, das die Ereignisdaten enthält</param>
		private void InfoSymbol_Load(object sender, EventArgs e)
		{
			if (this.initView != null)
			{
				if (this.fileName != null && this.fileName.Length > 0)
				{
					try
					{
						PersistentSymbol symbolData = null;

						// The loader is chosen by file extension from the registry of symbol file
						// loaders. If no SymbolLoader matches, symbolData stays null and the view
						// is cleared with both sizes set to zero.
						SymbolLoader symbolLoader = IOManager.IORegistry[CyFileType.SymbolsFile].FindLoaderByExtension(this.fileName) as SymbolLoader;

						if (symbolLoader != null)
						{
							symbolData = symbolLoader.LoadSymbol(this.fileName);
						}

						// The view is always cleared; the size is taken from the symbol when it has
						// drawing objects, and otherwise reset to zero.
						this.initView.ClearView();

						if (symbolData != null && symbolData.V2DObjects != null && symbolData.V2DObjects.Count > 0)
						{
							// The bounding box of all drawing objects supplies the displayed size.
							// The editors are set up in InitializeComponent as non-editable
							// millimetre fields.
							V2DBoundingBox bbox = symbolData.V2DObjects.GetBoundingBox();

							this.numWidth.Value = bbox.Width;
							this.numHeight.Value = bbox.Height;

							this.initView.Add(symbolData.V2DObjects, true);
						}
						else
						{
							this.numWidth.Value = 0;
							this.numHeight.Value = 0;
						}

						// The path and tooltip are set only after loading succeeds. If loading
						// throws, the catch logs a warning and the label keeps the previous
						// symbol's path.
						this.pathValueLbl.Text = this.fileName;
						this.ToolTips.SetToolTip(this.pathValueLbl, this.pathValueLbl.Text);
					}
					catch (Exception ex)
					{
						Logging.Log(this, "InfoSymbol_Load", ex, LoggingType.Warning);
					}
				}
			}
		}
		#endregion

		#region Navigation Event Handler
		private void OnwardBtn_Click(object sender, EventArgs e)
		{
            if (this.itemCollection != null)
            {
                // Moves only when a next item exists and is not a directory, so navigation stops
                // at a directory instead of skipping it. Example: with items [a, dir, b] at index
                // 0, Next does nothing.
                if (this.itemIndex + 1 <= this.itemCollection.Count - 1 && !this.itemCollection[this.itemIndex + 1].IsDir)
                {
                    this.itemIndex++;
                    this.fileName = this.itemCollection[itemIndex].FileName;
                }
            }
			else
			{
				if (this.treeNode.NextNode != null)
				{
					this.treeNode = this.treeNode.NextNode;
					// The cast requires every sibling node's Tag to be a CatalogTreeNodeProduct.
					// Its AssemblyDrawingPath becomes the symbol to show.
					this.fileName = ((CatalogTreeView.CatalogTreeNodeProduct)this.treeNode.Tag).AssemblyDrawingPath;
				}
			}

			// Buttons are refreshed first, then the view is reloaded. InfoSymbol_Load ignores its
			// sender and args, so null is passed.
			UpdateNavigation();
			InfoSymbol_Load(null, null);
		}

		private void BackwardBtn_Click(object sender, EventArgs e)
		{
            if (this.itemCollection != null)
            {
                // Mirror of the forward check: the index must stay at or above 0, and the previous
                // item must not be a directory.
                if (this.itemIndex - 1 >= 0 && !this.itemCollection[this.itemIndex - 1].IsDir)
                {
                    this.itemIndex--;
                    this.fileName = this.itemCollection[itemIndex].FileName;
                }
            }
			else
			{
				if (this.treeNode.PrevNode != null)
				{
					this.treeNode = this.treeNode.PrevNode;
					this.fileName = ((CatalogTreeView.CatalogTreeNodeProduct)this.treeNode.Tag).AssemblyDrawingPath;
				}
			}

			UpdateNavigation();
			InfoSymbol_Load(null, null);
		}
		#endregion

		#region CyModelessForm Overrides

		/// <summary>
		/// Update the associated item with the dialog data
		/// </summary>
		/// <param name="updateDialogData">Whether to save the data from the dialog to the model</param>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entrancy guard using the base class's updatingDialogData flag. A nested call
			// returns None.
			if (this.updatingDialogData)
				return UpdateDialogDataResult.None;

			updatingDialogData = true;
			UpdateDialogDataResult result;
			// Nothing is written back because every field is read-only. Saving reports
			// ValidationSuccess, and otherwise Continue is returned.
			if (updateDialogData)
				result = UpdateDialogDataResult.ValidationSuccess;
			else
				result = UpdateDialogDataResult.Continue;

			updatingDialogData = false;
			return result;
		}

		#endregion

		#endregion

		#region Private Methods
		private void UpdateNavigation()
		{
			if (this.itemCollection != null)
			{
				// These use the same conditions as the click handlers, so a button is enabled
				// exactly when clicking it would move.
				this.previousBtn.Enabled = ((this.itemIndex - 1 >= 0 && !this.itemCollection[this.itemIndex - 1].IsDir) ? true : false);
				this.nextBtn.Enabled = ((this.itemIndex + 1 <= this.itemCollection.Count - 1 && !this.itemCollection[this.itemIndex + 1].IsDir) ? true : false);
			}
			else
			{
				// In tree mode the buttons reflect whether a sibling node exists on each side.
				this.previousBtn.Enabled = (this.treeNode.PrevNode != null);
				this.nextBtn.Enabled = (this.treeNode.NextNode != null);
			}
		}

		private void SetGroupbox()
		{
			this.tabPageDetails.SuspendLayout();
			Rectangle bounds = this.tabPageDetails.ClientRectangle;
			// Shrinks the page rectangle by 8 pixels on every side. For example, a 400x300 page
			// gives x=8, y=8 and width 384, while the group box keeps its own height.
			bounds.Inflate(-8, -8);
			this.grpData.SetBounds(bounds.Location.X, bounds.Location.Y, bounds.Size.Width, this.grpData.Size.Height);
			this.tabPageDetails.ResumeLayout();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Setting this changes the index only: it neither refreshes the buttons nor reloads the
		/// view.
		/// </summary>
		public int ItemIndex
		{
			get { return this.itemIndex; }
			set { this.itemIndex = value; }
		}
		#endregion

		#region Windows forms designer support code

        /// <summary>
        /// Builds the two-tab layout, with positions and texts applied from resources. It wires the
        /// Load, page Layout and button Click handlers that drive loading and navigation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoSymbol));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.tabPageView = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.initView = new Brivelin.CyCore.V2D.View2DControl();
            this.tabPageDetails = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpData = new Infragistics.Win.Misc.UltraGroupBox();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.pathValueLbl = new Brivelin.CyGUI.Controls.PathLabel();
            this.pathLbl = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nextBtn = new System.Windows.Forms.Button();
            this.previousBtn = new System.Windows.Forms.Button();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.tabPageView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.initView)).BeginInit();
            this.tabPageDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpData)).BeginInit();
            this.grpData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.initView);
            resources.ApplyResources(this.tabPageView, "pageView");
            this.tabPageView.Name = "pageView";
            // 
            // initView
            // 
            resources.ApplyResources(this.initView, "view2DControl");
            this.initView.BackColor = System.Drawing.Color.White;
            this.initView.Name = "view2DControl";
            // 
            // tabPageDetails
            // 
            this.tabPageDetails.Controls.Add(this.grpData);
            resources.ApplyResources(this.tabPageDetails, "pageDetails");
            this.tabPageDetails.Name = "pageDetails";
            this.tabPageDetails.Layout += new System.Windows.Forms.LayoutEventHandler(this.panel2_Layout);
            // 
            // grpData
            // 
            resources.ApplyResources(this.grpData, "grpData");
            this.grpData.BackColorInternal = System.Drawing.Color.Transparent;
            this.grpData.Controls.Add(this.numHeight);
            this.grpData.Controls.Add(this.numWidth);
            this.grpData.Controls.Add(this.pathValueLbl);
            this.grpData.Controls.Add(this.pathLbl);
            this.grpData.Controls.Add(this.lblHeight);
            this.grpData.Controls.Add(this.lblWidth);
            this.grpData.Name = "grpData";
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            this.numHeight.Editable = false;
            this.numHeight.LabelWidth = 24;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Millimeter;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            this.numWidth.Editable = false;
            this.numWidth.LabelWidth = 24;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Millimeter;
            // 
            // pathValueLbl
            // 
            resources.ApplyResources(this.pathValueLbl, "lblPathValue");
            this.pathValueLbl.BackColor = System.Drawing.Color.Transparent;
            this.pathValueLbl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pathValueLbl.Name = "lblPathValue";
            // 
            // pathLbl
            // 
            this.pathLbl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pathLbl, "lblPath");
            this.pathLbl.Name = "lblPath";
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
            // panel1
            // 
            this.panel1.Controls.Add(this.nextBtn);
            this.panel1.Controls.Add(this.previousBtn);
            this.panel1.Controls.Add(this.tabControl);
            resources.ApplyResources(this.panel1, "tabPanel");
            this.panel1.Name = "tabPanel";
            // 
            // nextBtn
            // 
            resources.ApplyResources(this.nextBtn, "btnNext");
            this.nextBtn.Name = "btnNext";
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.OnwardBtn_Click);
            // 
            // previousBtn
            // 
            resources.ApplyResources(this.previousBtn, "btnPrevious");
            this.previousBtn.Name = "btnPrevious";
            this.previousBtn.UseVisualStyleBackColor = true;
            this.previousBtn.Click += new System.EventHandler(this.BackwardBtn_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage);
            this.tabControl.Controls.Add(this.tabPageView);
            this.tabControl.Controls.Add(this.tabPageDetails);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage;
            // 
            // ultraTab1
            // 
            ultraTab1.TabPage = this.tabPageView;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            // 
            // ultraTab2
            // 
            ultraTab2.TabPage = this.tabPageDetails;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage, "ultraTabSharedControlsPage");
            this.ultraTabSharedControlsPage.Name = "ultraTabSharedControlsPage";
            // 
            // InfoSymbol
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "InfoSymbol";
            this.Load += new System.EventHandler(this.InfoSymbol_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.tabPageView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.initView)).EndInit();
            this.tabPageDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpData)).EndInit();
            this.grpData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

		#endregion
	}
	#endregion // InfoSymbol Class
}
