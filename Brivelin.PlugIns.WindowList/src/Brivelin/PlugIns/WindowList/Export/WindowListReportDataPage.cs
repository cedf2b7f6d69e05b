using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyVisu;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.PlugIns.WindowList.Export
{
    public partial class WindowListReportDataPage : CyUserDialogPage {
        #region construction, disposal

        /// <summary>
        /// Standard construction.
        /// </summary>
        public WindowListReportDataPage()
            : this(false)
        {
        }

        /// <summary>
        /// Standard construction.
        /// </summary>
        /// <param name="preInitialize"> Indicates whether to use PreInitialize mode. </param>
        public WindowListReportDataPage(bool preInitialize)
        {
            // Pre-initialization reads only the size and title from resources and builds no
            // controls, so none of the dialog controls exist in that mode.
            if(preInitialize)
            {
                // Indicate pre-initialization
                this.preInitialized = true;
                ResourceManager resManager = new ResourceManager(typeof(WindowListReportDataPage));
                this.preInitSize = (Size)resManager.GetObject("$this.Size");
                this.preInitText = resManager.GetString("$this.Text");
            }
            else
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
            }
        }

        #endregion       

        #region disposal

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> Indicates whether to dispose </param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region protected methods, event handling

        #region data update

        /// <summary>
        /// Performs dialog data update.
        /// </summary>
        /// <param name="updateDialogData"> Update direction. </param>
        /// <returns> Returns a 'UpdateDialogDataResult' value. </returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Stops re-entry when setting controls raises change events that would update the data
            // again.
            if(this.updatingDialogData)
            {
                return(UpdateDialogDataResult.AlreadyUpdating);
            }
            this.updatingDialogData = true;
            // Get dialog data
            WindowListReportData dialogData = this.Data as WindowListReportData;
            if(dialogData == null)
            {
                // The flag is reset on every exit path; otherwise later updates would always
                // report AlreadyUpdating.
                this.updatingDialogData = false;
                return( UpdateDialogDataResult.UnexpectedError );
            }   
            UpdateDialogDataResult retVal;
            // The user data
            if(updateDialogData)
            {
                // The checked index maps straight onto the enum, so the order of the option items
                // must match the ItemListSearchOptions values.
                dialogData.SearchOptions = (ItemListSearchOptions)this.userOptions.CheckedIndex;
                
                retVal = UpdateDialogDataResult.DialogDataUpdated;
            }
            // The dialog data
            else
            {
                // Writes the enum value back as an index, so a value with no matching option item
                // cannot be shown.
                this.userOptions.CheckedIndex = (Int32)dialogData.SearchOptions;

                retVal = UpdateDialogDataResult.ControlsUpdated;
            }
            this.updatingDialogData = false;
			return( retVal );
        }
        #endregion

        /// <summary>
		/// Passes the report data to the report settings control.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			base.OnInitDialogPage(sender, e);
            // The settings control receives null when the page data is not window list data.
            this.reportSettings.ReportSettings = this.Data as WindowListReportData;
        }

        /// <summary>
		/// Handles a change of the dialog page.
		/// </summary>
		protected override void OnDialogPageChanged(object sender, EventArgs e)
		{
			base.OnDialogPageChanged(sender, e);
		}

        #endregion
    }
}
