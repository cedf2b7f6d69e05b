// Stand-in for the program's missing core framework.
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>The properties dialog of a model object: its properties in a property grid.</summary>
    public class PropertiesDialog : CyDialog
    {
        public PropertiesDialog(object properties, string title)
        {
            Text = title;
            var grid = new PropertyGrid { Dock = DockStyle.Fill };
            if (properties is System.Collections.IList)
                grid.SelectedObjects = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<object>((System.Collections.IList)properties));
            else
                grid.SelectedObject = properties;
            Controls.Add(grid);
            grid.BringToFront();
        }

        /// <summary>
        /// The dialog of the pages that the plug-ins add for the properties: each page is filled
        /// from them, and on OK writes its values back (and settings their defaults).
        /// </summary>
        public static DialogResult ShowPages(IWin32Window owner, CyDialogData properties, string title)
        {
            return ShowPages(owner, new[] { properties }, title, true);
        }

        /// <summary>
        /// The dialog of the pages of several data objects (an object's properties): on OK each page writes
        /// its values back; settings keep them as their defaults where <paramref name="keepDefaults"/> is set.
        /// </summary>
        public static DialogResult ShowPages(IWin32Window owner, System.Collections.Generic.IEnumerable<CyDialogData> dataObjects, string title, bool keepDefaults)
        {
            using (var pageDialog = new CyPageDialog { Text = title })
            using (var dialog = new CyDialog())
            {
                CyDialogPageContainer container = pageDialog.PageContainer;
                var all = new System.Collections.Generic.List<CyDialogData>(dataObjects);
                foreach (CyDialogData properties in all)
                {
                    // Each page finds the other data of the dialog there.
                    properties.DialogDataObjects = all;
                    if (properties is ICyDialogPageProvider)
                        ((ICyDialogPageProvider)properties).AddDialogPages(new CyDialogPageArgs(pageDialog, container, null));
                    if (properties is BaseProperties)
                        ((BaseProperties)properties).AddDialogPages(new AddDialogPagesEventArgs(pageDialog));
                }
                dialog.Text = pageDialog.Text;
                var pages = new System.Collections.Generic.List<CyDialogPage>();
                var tabs = new TabControl { Dock = DockStyle.Fill };
                AddPages(tabs, container, container.PageNodes, pages);
                if (container.PageNodes.Count == 0)
                    return ShowGrid(owner, all, title);
                // The dialog grows to show its largest page whole.
                System.Drawing.Size largest = tabs.Size;
                dialog.Controls.Add(tabs);
                tabs.BringToFront();
                dialog.ClientSize += new System.Drawing.Size(System.Math.Max(0, largest.Width - tabs.DisplayRectangle.Width), System.Math.Max(0, largest.Height - tabs.DisplayRectangle.Height));
                foreach (CyDialogPage page in pages)
                    page.InitDialogPage();
                dialog.Load += (sender, e) => FitPages(dialog, tabs, pages);
                dialog.FinishingDialog += delegate(object sender, CyFinishDialogEventArgs e)
                {
                    foreach (CyDialogPage page in pages)
                        page.FinishDialogPage(e, false);
                    if (e.Result != DialogResult.OK || e.Cancel)
                        return;
                    foreach (CyDialogPage page in pages)
                        page.ApplyDialogData();
                    foreach (CyDialogData properties in all)
                    {
                        properties.FireAppliedToObject(properties);
                        // Settings that bring their own pages keep what OK confirms as their defaults.
                        if (keepDefaults && properties is ICyDialogPageProvider && properties is ICyDialogDefaultsProvider)
                            ((ICyDialogDefaultsProvider)properties).WriteDefaults(new CyDialogDefaultsEventArgs(properties, false)
                                { ConfigCategory = CyDialogDefaultsEventArgs.DefaultsCategory(properties, true) });
                    }
                };
                // Each page is told when its tab is shown and when the dialog has closed.
                tabs.Selected += (sender, e) => ActivatePageOf(e.TabPage, container);
                dialog.Shown += (sender, e) => ActivatePageOf(tabs.SelectedTab, container);
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                foreach (CyDialogPage page in pages)
                    page.FinishDialogPage(new CyFinishDialogEventArgs(result), true);
                return result;
            }
        }

        /// <summary>
        /// Each tab named by its page's type while the page had no title shows the title the built page has, and the dialog
        /// is as large as its largest page's controls need.
        /// </summary>
        private static void FitPages(CyDialog dialog, TabControl tabs, System.Collections.Generic.List<CyDialogPage> pages)
        {
            var content = new System.Drawing.Size(300, 200);
            foreach (CyDialogPage page in pages)
            {
                if (page.Parent != null && page.Parent.Text == page.GetType().Name && !string.IsNullOrEmpty(page.Text))
                    page.Parent.Text = page.Text;
                foreach (Control control in page.Controls)
                    content = new System.Drawing.Size(System.Math.Max(content.Width, control.Right + 8), System.Math.Max(content.Height, control.Bottom + 8));
            }
            // The shown tab's room as laid out, grown by what the content lacks.
            System.Drawing.Size room = tabs.SelectedTab.ClientSize;
            dialog.ClientSize += new System.Drawing.Size(System.Math.Max(0, content.Width - room.Width), System.Math.Max(0, content.Height - room.Height));
        }

        private static void ActivatePageOf(TabPage tab, CyDialogPageContainer container)
        {
            if (tab != null && tab.Controls.Count > 0 && tab.Controls[0] is CyDialogPage)
                ((CyDialogPage)tab.Controls[0]).ActivatePage(container);
        }

        private static void AddPages(TabControl tabs, CyDialogPageContainer container, CyPageNodeCollection nodes, System.Collections.Generic.List<CyDialogPage> pages)
        {
            foreach (CyPageNode node in nodes)
            {
                node.DialogPageContainer = container;
                // A page without a title of its own is named by its type.
                var tab = new TabPage(string.IsNullOrEmpty(node.Text) ? node.GetType().Name : node.Text);
                System.Drawing.Size size = node is CyDialogPage ? ((CyDialogPage)node).LaidOutSize : node.Size;
                tabs.Size = new System.Drawing.Size(System.Math.Max(tabs.Width, size.Width), System.Math.Max(tabs.Height, size.Height));
                node.Dock = DockStyle.Fill;
                tab.Controls.Add(node);
                tabs.TabPages.Add(tab);
                if (node is CyDialogPage)
                    pages.Add((CyDialogPage)node);
                AddPages(tabs, container, node.PageNodes, pages);
            }
        }

        /// <summary>Data that no page shows: edited in a property grid; on OK the data reports that it was applied.</summary>
        private static DialogResult ShowGrid(IWin32Window owner, System.Collections.Generic.List<CyDialogData> dataObjects, string title)
        {
            using (var dialog = new PropertiesDialog(dataObjects.Count == 1 ? (object)dataObjects[0] : dataObjects, title))
            {
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    foreach (CyDialogData properties in dataObjects)
                        properties.FireAppliedToObject(properties);
                return result;
            }
        }

        public static DialogResult Show(object properties, string title)
        {
            using (var dialog = new PropertiesDialog(properties, title))
                return dialog.ShowDialog();
        }
    }
}
