// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// A page that edits a dialog data object: UpdateDialogData(false) fills the page from the
    /// data, UpdateDialogData(true) writes the page back into it.
    /// </summary>
    public class CyUserDialogPage : CyPageNode
    {
        protected bool preInitialized;
        protected Size preInitSize;
        protected string preInitText;
        protected bool updatingDialogData;
        private CyDialogData data;

        public CyDialogData Data
        {
            get { return data; }
        }

        public void SetDataReference(CyDialogData data)
        {
            this.data = data;
        }

        /// <summary>Fills the page from the data or writes it back; the page's own code does the work.</summary>
        public UpdateDialogDataResult UpdateData(bool updateDialogData)
        {
            return UpdateDialogData(updateDialogData);
        }

        protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            return UpdateDialogDataResult.Success;
        }
    }
}
