/*
 * Lets the user pick what a parts list export contains: a ReportDataControl bound to the
 * PartsListData, and checkable lists of solar plants and views. Construction either lays out the
 * controls at once or, when pre-initialized, only reads the page size and text from resources and
 * leaves InitializeComponent to PostInitialize. OnInitDialogPage fills the lists from the data and
 * ticks the entries already chosen for export. UpdateDialogData copies the ticked plants back into
 * PlantsToExport.
 */
namespace Brivelin.PlugIns.SolarPlants.Export
{
    using System;
    using Brivelin.CyGUI.Base;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a dialog page for report data.
    /// </summary>
    public partial class PartsListDataPage : CyUserDialogPage
    {
        #region

        /// <summary>
        /// Initializes a new instance of the <see cref="PartsListDataPage"/> class.
        /// </summary>
        public PartsListDataPage()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PartsListDataPage"/> class.
        /// </summary>
        /// <param name="preInitialize">
        /// Indicate whether the instance should be pre-initialized or not.
        /// </param>
        public PartsListDataPage(bool preInitialize)
        {
            // A pre-initialized page does not build its controls here; PostInitialize calls
            // InitializeComponent later.
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PartsListDataPage));
                // preInitSize and preInitText come from the same resources that
                // InitializeComponent later applies under the "$this" key.
                preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
                return;
            }

            this.InitializeComponent();
        }

        #endregion

        #region defaults

        /// <summary>
        /// Creates and lays out the controls of the page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartsListDataPage));
            this.grpSolarPlants = new System.Windows.Forms.GroupBox();
            this.listViewPlants = new System.Windows.Forms.ListView();
            this.reportDataControl = new Brivelin.CyCore.Export.ReportDataControl();
            this.grpViews = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.listViewViews = new System.Windows.Forms.ListView();
            this.grpSolarPlants.SuspendLayout();
            this.grpViews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // grpSolarPlants
            // 
            this.grpSolarPlants.Controls.Add(this.listViewPlants);
            this.grpSolarPlants.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.grpSolarPlants, "grpSolarPlants");
            this.grpSolarPlants.Name = "grpSolarPlants";
            this.grpSolarPlants.TabStop = false;
            // 
            // listViewPlants
            // 
            resources.ApplyResources(this.listViewPlants, "listViewPlants");
            this.listViewPlants.CheckBoxes = true;
            this.listViewPlants.Name = "listViewPlants";
            this.listViewPlants.UseCompatibleStateImageBehavior = false;
            this.listViewPlants.View = System.Windows.Forms.View.List;
            // 
            // reportDataControl
            // 
            resources.ApplyResources(this.reportDataControl, "reportDataControl");
            this.reportDataControl.MinimumSize = new System.Drawing.Size(266, 114);
            this.reportDataControl.Name = "reportDataControl";
            // 
            // grpViews
            // 
            this.grpViews.Controls.Add(this.listView1);
            this.grpViews.Controls.Add(this.listViewViews);
            this.grpViews.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.grpViews, "grpViews");
            this.grpViews.Name = "grpViews";
            this.grpViews.TabStop = false;
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.CheckBoxes = true;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // listViewViews
            // 
            resources.ApplyResources(this.listViewViews, "listViewViews");
            this.listViewViews.CheckBoxes = true;
            this.listViewViews.Name = "listViewViews";
            this.listViewViews.UseCompatibleStateImageBehavior = false;
            this.listViewViews.View = System.Windows.Forms.View.List;
            // 
            // PartsListDataPage
            // 
            this.Controls.Add(this.grpViews);
            this.Controls.Add(this.reportDataControl);
            this.Controls.Add(this.grpSolarPlants);
            this.Name = "PartsListDataPage";
            resources.ApplyResources(this, "$this");
            this.grpSolarPlants.ResumeLayout(false);
            this.grpViews.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Updates the dialog data depending on the given flag.
        /// </summary>
        /// <param name="updateDialogData">
        /// True if the dialog data should be updated; otherwise the dialog should adept its data.
        /// </param>
        /// <returns>
        /// The return code.
        /// </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Nested calls made while the flag is set return None.
            if (this.updatingDialogData)
            {
                return Brivelin.CyGUI.Base.UpdateDialogDataResult.None;
            }

            this.updatingDialogData = true;

            PartsListData reportData = Data as PartsListData;

            // Data that is not a PartsListData gives ValidationError. The flag is cleared first so
            // that later calls are not blocked.
            if (reportData == null)
            {
                this.updatingDialogData = false;
                return UpdateDialogDataResult.ValidationError;
            }

            UpdateDialogDataResult ret;
            if (updateDialogData)
            {
                //Copy back to PartsListData
                reportData.PlantsToExport.Clear();

                // PlantsToExport is cleared and then refilled with the Tag of each ticked item,
                // which OnInitDialogPage set to the plant ID. For example, three plants with only
                // the second ticked leave one ID.
                foreach (ListViewItem item in listViewPlants.Items)
                {
                    if (item.Checked)
                    {
                        reportData.PlantsToExport.Add((string)item.Tag);
                    }
                }
                ret = UpdateDialogDataResult.DataUpdated;
            }
            else //Copy to Dialog
            {
                // The read direction only returns Ok, because the lists are filled once in
                // OnInitDialogPage.
                ret = UpdateDialogDataResult.Ok;
            }

            this.updatingDialogData = false;
            return ret;
        }

        /// <summary>
        /// Does post initialization for this page.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            // Builds the controls that a pre-initializing constructor left out, after the base
            // post-initialization.
            this.InitializeComponent();
        }
        #endregion

        #region event overrides

        /// <summary>
        /// Initializes the dialog page.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// A CyInitDialogEventArgs that contains the event data.
        /// </param>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            PartsListData reportData = Data as PartsListData;
            // The flag stays true while items are added, so a nested UpdateDialogData returns
            // None.
            this.updatingDialogData = true;

            if (reportData != null)
            {
                // The report control works on the same PartsListData object.
                this.reportDataControl.ReportSettings = reportData;

                foreach (var item in reportData.PlantsList)
                {
                    // Plant items show the plant name, since Text replaces the ID given to the
                    // constructor, and carry the ID in Tag, which UpdateDialogData reads back.
                    ListViewItem lvItem = new ListViewItem(item.ID);
                    lvItem.Tag = item.ID;
                    lvItem.Checked = reportData.PlantsToExport.Contains(item.ID);
                    lvItem.Text = item.Name;
                    this.listViewPlants.Items.Add(lvItem);
                }

                foreach (var item in reportData.AllViews)
                {
                    ListViewItem lvItem = new ListViewItem(item.Name);
                    // View items are keyed by the view Guid as Name, show the view name, carry its
                    // image in Tag, and start ticked when ViewsToExport holds the Guid.
                    lvItem.Name = item.Guid.ToString();
                    lvItem.Tag = item.Image;
                    lvItem.Checked = reportData.ViewsToExport.Contains(item.Guid);
                    this.listViewViews.Items.Add(lvItem);
                }
            }

            this.updatingDialogData = false;
            // Base handling runs after the lists are filled.
            base.OnInitDialogPage(sender, e);
        }
        #endregion

        private System.Windows.Forms.GroupBox grpSolarPlants;
        private System.Windows.Forms.ListView listViewPlants;
        private System.Windows.Forms.GroupBox grpViews;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ListView listViewViews;
        private Brivelin.CyCore.Export.ReportDataControl reportDataControl;
    }
}
