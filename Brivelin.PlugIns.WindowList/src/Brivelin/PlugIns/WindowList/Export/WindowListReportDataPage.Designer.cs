using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.WindowList.Export
{
    partial class WindowListReportDataPage
    {
        private UltraGroupBox ultraGroupBoxItems;
        private UltraOptionSet userOptions;
        private ReportDataControl reportSettings;
        private IContainer components;


        #region Initialize Component

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowListReportDataPage));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraGroupBoxItems = new Infragistics.Win.Misc.UltraGroupBox();
            this.userOptions = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.reportSettings = new Brivelin.CyCore.Export.ReportDataControl();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxItems)).BeginInit();
            this.ultraGroupBoxItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.userOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBoxItems
            // 
            this.ultraGroupBoxItems.Controls.Add(this.userOptions);
            resources.ApplyResources(this.ultraGroupBoxItems, "ultraGroupBoxItems");
            this.ultraGroupBoxItems.Name = "ultraGroupBoxItems";
            appearance1.FontData.BoldAsString = resources.GetString("resource.BoldAsString");
            this.ultraGroupBoxItems.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
            // 
            // userOptions
            // 
            this.userOptions.ItemAppearance = appearance2;
            this.userOptions.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.userOptions.CheckedIndex = 1;
            valueListItem1.DataValue = resources.GetString("resource.DataValue1");
            valueListItem1.DisplayText = resources.GetString("resource.DisplayText");
            valueListItem2.DataValue = resources.GetString("resource.DataValue3");
            valueListItem2.DisplayText = resources.GetString("resource.DisplayText2");
            valueListItem3.DataValue = resources.GetString("resource.DataValue5");
            valueListItem3.DisplayText = resources.GetString("resource.DisplayText4");
            valueListItem4.DataValue = resources.GetString("resource.DataValue7");
            valueListItem4.DisplayText = resources.GetString("resource.DisplayText6");
            valueListItem5.DataValue = resources.GetString("resource.DataValue9");
            valueListItem5.DisplayText = resources.GetString("resource.DisplayText8");
            valueListItem6.DataValue = resources.GetString("resource.DataValue11");
            valueListItem6.DisplayText = resources.GetString("resource.DisplayText10");
            this.userOptions.Items.Add(valueListItem1);
            this.userOptions.Items.Add(valueListItem2);
            this.userOptions.Items.Add(valueListItem3);
            this.userOptions.Items.Add(valueListItem4);
            this.userOptions.Items.Add(valueListItem5);
            this.userOptions.Items.Add(valueListItem6);
            resources.ApplyResources(this.userOptions, "userOptions");
            this.userOptions.Name = "userOptions";
            appearance3.FontData.BoldAsString = resources.GetString("resource.BoldAsString1");
            this.userOptions.ViewStyle = Infragistics.Win.UltraWinEditors.ViewStyle.RadioButtonRadio;
            // 
            // ReportSettings
            // 
            this.reportSettings.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.reportSettings, "reportSettings");
            this.reportSettings.Name = "ReportSettings";
            this.reportSettings.ReportSettings = null;
            // 
            // ItemListReportDataPage
            // 
            this.Controls.Add(this.ultraGroupBoxItems);
            this.Controls.Add(this.reportSettings);
            resources.ApplyResources(this, "$this");
            this.Name = "ItemListReportDataPage";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxItems)).EndInit();
            this.ultraGroupBoxItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.userOptions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
