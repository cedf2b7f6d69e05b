// Stand-in for the program's missing core framework.
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>Shows the folders found for a search path list; the user keeps the ones checked.</summary>
    public class ConfirmPathsDialog : Form
    {
        public enum PathListTypeValue
        {
            ObjectPath,
            TexturePath
        }

        private readonly CheckedListBox lstPaths = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private StringCollection pathList = new StringCollection();

        public ConfirmPathsDialog()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(lstPaths);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormClosed += (sender, e) =>
            {
                if (DialogResult != DialogResult.OK)
                    return;
                var kept = new StringCollection();
                foreach (object item in lstPaths.CheckedItems)
                    kept.Add((string)item);
                pathList = kept;
            };
        }

        public PathListTypeValue PathListType { get; set; }

        /// <summary>The folders shown, all checked at first; after OK the ones the user kept.</summary>
        public StringCollection PathList
        {
            get { return pathList; }
            set
            {
                pathList = value ?? new StringCollection();
                lstPaths.Items.Clear();
                foreach (string path in pathList)
                    lstPaths.Items.Add(path, true);
            }
        }
    }
}
