// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A dialog with one page for each of a list of properties (a property grid each).</summary>
    public class CyListDialog : CyDialog
    {
        private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };

        public CyListDialog(DialogCreateFlags flags)
        {
            btnOK.Visible = (flags & DialogCreateFlags.OkButton) != 0;
            btnCancel.Visible = (flags & DialogCreateFlags.CancelButton) != 0;
            Controls.Add(pages);
            pages.BringToFront();
        }

        public string CustomizedDialogTitle { get; set; }

        public PageEventHandlingType DataEventHandling { get; set; }

        public PageEventHandlingType DefaultsEventHandling { get; set; }

        public DialogResult ShowDialog(IWin32Window owner, BasePropertiesCollList propertiesList)
        {
            Text = CustomizedDialogTitle;
            pages.TabPages.Clear();
            foreach (BaseProperties properties in propertiesList)
            {
                var page = new TabPage(properties.ObjectName ?? properties.GetType().Name);
                page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = properties });
                pages.TabPages.Add(page);
            }
            return owner == null ? ShowDialog() : ShowDialog(owner);
        }
    }
}
