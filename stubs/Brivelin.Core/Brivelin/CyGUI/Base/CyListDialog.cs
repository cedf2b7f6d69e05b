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

        public PageEventHandlingType PreviewEventHandling { get; set; }

        /// <summary>The pages that the properties add (through the page arguments or this dialog).</summary>
        public CyDialogPageContainer PageContainer { get; } = new CyDialogPageContainer();

        public DialogResult ShowDialog(IWin32Window owner, BasePropertiesCollList propertiesList)
        {
            Text = CustomizedDialogTitle;
            pages.TabPages.Clear();
            PageContainer.PageNodes.Clear();
            var container = PageContainer;
            var dataObjects = new System.Collections.Generic.List<CyDialogData>();
            foreach (BaseProperties properties in propertiesList)
            {
                dataObjects.Add(properties);
                properties.DialogDataObjects = dataObjects;
            }
            foreach (BaseProperties properties in propertiesList)
            {
                var provider = properties as ICyDialogPageProvider;
                if (provider != null && provider.AddDialogPages(new CyDialogPageArgs(this, container, null)))
                {
                    continue;
                }
                var page = new TabPage(properties.ObjectName ?? properties.GetType().Name);
                page.Controls.Add(new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = properties });
                pages.TabPages.Add(page);
            }
            // Pages that the properties bring along show their data and write it back on OK; each is told when
            // its tab is shown and when the dialog closes.
            var userPages = new System.Collections.Generic.List<CyDialogPage>(AllPages(container));
            foreach (CyDialogPage userPage in userPages)
            {
                var page = new TabPage(userPage.Text);
                userPage.Dock = DockStyle.Fill;
                userPage.InitDialogPage();
                page.Controls.Add(userPage);
                pages.TabPages.Add(page);
            }
            TabControlEventHandler selected = (sender, e) => ActivatePageOf(e.TabPage, container);
            System.EventHandler shown = (sender, e) => ActivatePageOf(pages.SelectedTab, container);
            CyFinishDialogEventHandler finishing = (sender, e) =>
            {
                foreach (CyDialogPage userPage in userPages)
                    userPage.FinishDialogPage(e, false);
            };
            pages.Selected += selected;
            Shown += shown;
            FinishingDialog += finishing;
            DialogResult result;
            try
            {
                result = owner == null ? ShowDialog() : ShowDialog(owner);
            }
            finally
            {
                pages.Selected -= selected;
                Shown -= shown;
                FinishingDialog -= finishing;
            }
            if (result == DialogResult.OK)
            {
                foreach (CyDialogPage userPage in userPages)
                {
                    userPage.ApplyDialogData();
                }
            }
            foreach (CyDialogPage userPage in userPages)
                userPage.FinishDialogPage(new CyFinishDialogEventArgs(result), true);
            return result;
        }

        /// <summary>Tells the user page on the tab (if any) that it is shown.</summary>
        private static void ActivatePageOf(TabPage tab, CyDialogPageContainer container)
        {
            if (tab != null && tab.Controls.Count > 0 && tab.Controls[0] is CyDialogPage)
                ((CyDialogPage)tab.Controls[0]).ActivatePage(container);
        }

        /// <summary>The user pages under the top node, level by level.</summary>
        private static System.Collections.Generic.IEnumerable<CyDialogPage> AllPages(ICyDialogPageNode top)
        {
            var pending = new System.Collections.Generic.List<CyPageNode>(top.PageNodes);
            for (int i = 0; i < pending.Count; i++)
            {
                var page = pending[i] as CyDialogPage;
                if (page != null)
                {
                    yield return page;
                }
                pending.AddRange(pending[i].PageNodes);
            }
        }
    }
}
