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
            using (var pageDialog = new CyPageDialog { Text = title })
            using (var dialog = new CyDialog())
            {
                CyDialogPageContainer container = pageDialog.PageContainer;
                if (properties is ICyDialogPageProvider)
                    ((ICyDialogPageProvider)properties).AddDialogPages(new CyDialogPageArgs(pageDialog, container, null));
                if (properties is BaseProperties)
                    ((BaseProperties)properties).AddDialogPages(new AddDialogPagesEventArgs(pageDialog));
                dialog.Text = pageDialog.Text;
                var pages = new System.Collections.Generic.List<CyDialogPage>();
                var tabs = new TabControl { Dock = DockStyle.Fill };
                AddPages(tabs, container.PageNodes, pages);
                dialog.Controls.Add(tabs);
                tabs.BringToFront();
                foreach (CyDialogPage page in pages)
                    page.InitDialogPage();
                dialog.FinishingDialog += delegate(object sender, CyFinishDialogEventArgs e)
                {
                    if (e.Result != DialogResult.OK)
                        return;
                    foreach (CyDialogPage page in pages)
                        page.ApplyDialogData();
                    properties.FireAppliedToObject(properties);
                    // Settings that bring their own pages keep what OK confirms as their defaults.
                    if (properties is ICyDialogPageProvider && properties is ICyDialogDefaultsProvider)
                        ((ICyDialogDefaultsProvider)properties).WriteDefaults(new CyDialogDefaultsEventArgs(properties, false)
                            { ConfigCategory = CyDialogDefaultsEventArgs.DefaultsCategory(properties, true) });
                };
                return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
            }
        }

        private static void AddPages(TabControl tabs, CyPageNodeCollection nodes, System.Collections.Generic.List<CyDialogPage> pages)
        {
            foreach (CyPageNode node in nodes)
            {
                var tab = new TabPage(node.Text);
                node.Dock = DockStyle.Fill;
                tab.Controls.Add(node);
                tabs.TabPages.Add(tab);
                if (node is CyDialogPage)
                    pages.Add((CyDialogPage)node);
                AddPages(tabs, node.PageNodes, pages);
            }
        }

        public static DialogResult Show(object properties, string title)
        {
            using (var dialog = new PropertiesDialog(properties, title))
                return dialog.ShowDialog();
        }
    }
}
