/*
 * Builds a catalogue pane with three tab pages: a producer tree, a list of 2D symbols and an
 * address list. The producer tree is filled lazily. Each node gets an empty placeholder child, and
 * ExpandNode swaps that placeholder for the real children read through ProducerCatalogHandler from
 * GlobalConfig.DatabasePath. Search and the category filter replace the whole tree with hit nodes,
 * and toggling the preferred check box lists the producers again. Setting Graphics2DDirectory
 * fills the symbol list, whose selected file the two symbol dialogs open. The address list is read
 * again on every change of the filter text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Brivelin.CyCatalog.Addresses;
using Brivelin.CyCatalog.Design;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyUtil;
using ProducerCatalogSupport;

namespace Brivelin.CyCatalog
{
    /// <summary>
    /// The catalogue pane of the main window: the producer catalogues of the database folder
    /// (browse, search, preferred producers, import of a producer zip), the symbols of the 2D
    /// folder (info and chunk editing) and the address directory.
    /// </summary>
    [Designer(typeof(CatalogDesigner))]
    public class Catalog : UserControl
    {
        /// <summary>
        /// The controls are created once and placed on their pages by the constructor; the
        /// read-only properties below hand out these same instances.
        /// </summary>
        private readonly TabControl tabControl = new TabControl();
        private readonly TreeView producerTree = new TreeView();
        private readonly TextBox searchBox = new TextBox();
        private readonly CheckBox preferredOnly = new CheckBox();
        private readonly ComboBox categoryBox = new ComboBox();
        private readonly ListView symbolList = new ListView();
        private readonly ListView addressList = new ListView();
        private readonly TextBox addressFilterBox = new TextBox();

        /// <summary>
        /// The order of the controls passed to each AddPage call sets their z-order, and so how the
        /// Fill and Top docked controls share a page; the pages appear in the order they are added.
        /// </summary>
        public Catalog()
        {
            this.producerTree.CheckBoxes = true;
            this.producerTree.Dock = DockStyle.Fill;
            this.producerTree.BeforeExpand += this.OnBeforeExpand;
            this.searchBox.Dock = DockStyle.Top;
            // Only the Enter key starts a search; typing alone does not change the tree.
            this.searchBox.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) this.SearchProducts(this.searchBox.Text); };
            this.preferredOnly.Text = ResourceHelper.GetString("strPreferredOnly");
            this.preferredOnly.Dock = DockStyle.Top;
            // Toggling rebuilds the whole tree, so expanded nodes and unsaved check marks are
            // lost.
            this.preferredOnly.CheckedChanged += delegate { this.ShowProducers(); };
            this.categoryBox.Dock = DockStyle.Top;
            this.categoryBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The combo box shows each item by its CategoryDescription property.
            this.categoryBox.DisplayMember = "CategoryDescription";
            // SelectionChangeCommitted is raised by a user's choice, not by code that changes the
            // items, such as the Clear in ShowCategories.
            this.categoryBox.SelectionChangeCommitted += delegate { this.FilterBySelectedCategory(); };
            ToolStrip producerTools = new ToolStrip();
            producerTools.Items.Add(ResourceHelper.GetString("strSavePreferred"), null, delegate { this.SavePreferredProducers(); });
            producerTools.Items.Add(ResourceHelper.GetString("strImportCatalog"), null, this.OnImportCatalog);
            this.AddPage("strProducers", this.producerTree, this.categoryBox, this.searchBox, this.preferredOnly, producerTools);

            this.symbolList.View = View.List;
            this.symbolList.Dock = DockStyle.Fill;
            this.symbolList.DoubleClick += delegate { this.ShowSymbolInfo(); };
            ToolStrip symbolTools = new ToolStrip();
            symbolTools.Items.Add(ResourceHelper.GetString("strSymbolInfo"), null, delegate { this.ShowSymbolInfo(); });
            symbolTools.Items.Add(ResourceHelper.GetString("strEditChunks"), null, delegate { this.EditSymbolChunks(); });
            this.AddPage("strSymbols", this.symbolList, symbolTools);

            this.addressList.View = View.Details;
            this.addressList.Dock = DockStyle.Fill;
            this.addressList.Columns.Add("Company", 120);
            this.addressList.Columns.Add("Name", 120);
            this.addressList.Columns.Add("PostalCode", 60);
            this.addressList.Columns.Add("Town", 100);
            this.addressFilterBox.Dock = DockStyle.Top;
            // Each keystroke builds a fresh filter with only Name set and reads the address
            // directory again.
            this.addressFilterBox.TextChanged += delegate
            {
                AddressDataFilter filter = new AddressDataFilter();
                filter.Name = this.addressFilterBox.Text;
                this.ShowAddresses(filter);
            };
            this.AddPage("strAddresses", this.addressList, this.addressFilterBox);

            this.tabControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabControl);
        }

        /// <summary>
        /// The caption is a resource key, looked up through ResourceHelper.
        /// </summary>
        private void AddPage(string caption, params Control[] controls)
        {
            TabPage page = new TabPage(ResourceHelper.GetString(caption));
            page.Controls.AddRange(controls);
            this.tabControl.TabPages.Add(page);
        }

        #region Properties
        /// <summary>
        /// These folder paths are only stored; nothing in this class reads them.
        /// </summary>
        public string RootDirectory { get; set; }

        public string ObjectsDirectory { get; set; }

        public string TexturesDirectory { get; set; }

        public string MaterialsDirectory { get; set; }

        /// <summary>
        /// The folder of the 2D symbols; setting it lists its symbols.
        /// </summary>
        public string Graphics2DDirectory
        {
            get { return this.graphics2DDirectory; }
            set
            {
                // The field is set before ShowSymbols runs because ShowSymbols reads the field,
                // not the value.
                this.graphics2DDirectory = value;
                this.ShowSymbols();
            }
        }
        private string graphics2DDirectory;

        public string AECDirectory { get; set; }

        /// <summary>
        /// Whether entries may be dragged within the catalogue.
        /// </summary>
        public bool InternalDragDrop { get; set; }

        /// <summary>
        /// Callers get the tree itself, so nodes they add without a placeholder child or with a
        /// tagged single child will not be read by ExpandNode.
        /// </summary>
        public TreeView ProducerTree
        {
            get { return this.producerTree; }
        }

        public ComboBox CategoryBox
        {
            get { return this.categoryBox; }
        }

        public ListView SymbolList
        {
            get { return this.symbolList; }
        }

        public ListView AddressList
        {
            get { return this.addressList; }
        }
        #endregion

        #region Producer catalogues
        /// <summary>
        /// Categories and producers are first read when the control loads, not when it is
        /// constructed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ShowCategories();
            this.ShowProducers();
        }

        /// <summary>
        /// Lists the top-level categories of the database's category file that a producer supports.
        /// </summary>
        public void ShowCategories()
        {
            this.categoryBox.Items.Clear();
            // The list is rebuilt in full on each call, so any current selection is dropped.
            foreach (CategoryItem item in new ProducerCategoryLoader(GlobalConfig.DatabasePath).GetBrivelinFirstLevelCategoriesFiltered())
                this.categoryBox.Items.Add(item);
        }

        /// <summary>
        /// Shows the products of the chosen category, narrowed by the search text.
        /// </summary>
        public void FilterBySelectedCategory()
        {
            // SelectedItem is null when nothing is chosen, and then the tree is left unchanged.
            CategoryItem item = this.categoryBox.SelectedItem as CategoryItem;
            if (item != null)
                this.FilterByCategory(item.CategoryID, this.searchBox.Text);
        }

        /// <summary>
        /// Lists the producer catalogues of the database folder (only the preferred ones when so
        /// chosen); their contents are read when a producer is opened.
        /// </summary>
        public void ShowProducers()
        {
            ProducerCatalogHandler handler = new ProducerCatalogHandler(GlobalConfig.DatabasePath);
            // Preferred producers are matched by folder name, not by display name.
            ArrayList preferred = handler.GetPreferredCompanies();
            // BeginUpdate and EndUpdate hold off repainting while the nodes are replaced.
            this.producerTree.BeginUpdate();
            this.producerTree.Nodes.Clear();
            foreach (CatalogTreeNodeProducerInfo producer in handler.GetProducerAscending(this.preferredOnly.Checked))
            {
                TreeNode node = this.CreateNode(producer);
                // For example, a RootDirectory of C:\Db\ProducerA gives ProducerA, and the node is
                // checked when that name is in the preferred list.
                node.Checked = preferred.Contains(Path.GetFileName(producer.RootDirectory));
                this.producerTree.Nodes.Add(node);
            }
            this.producerTree.EndUpdate();
        }

        /// <summary>
        /// Shows the products and categories of all producers whose names contain the text.
        /// </summary>
        public void SearchProducts(string text)
        {
            // An empty category ID with Textphrase searches across all categories.
            this.ShowHits(new ProducerCatalogFilterProduct(string.Empty, text, CatalogFilterEnum.Textphrase, this.preferredOnly.Checked));
        }

        /// <summary>
        /// Shows the products and categories of a category, narrowed by the text when one is given.
        /// </summary>
        public void FilterByCategory(string categoryID, string text)
        {
            this.ShowHits(new ProducerCatalogFilterProduct(categoryID, text, CatalogFilterEnum.Category, this.preferredOnly.Checked));
        }

        private void ShowHits(ProducerCatalogFilterProduct filter)
        {
            ProducerCatalogHandler handler = new ProducerCatalogHandler(GlobalConfig.DatabasePath);
            // The returned node is only a container; its children are the producer nodes that go
            // into the tree.
            TreeNode hits = handler.GetHitListForTextSearch(filter, false);
            this.producerTree.BeginUpdate();
            this.producerTree.Nodes.Clear();
            foreach (TreeNode producerNode in hits.Nodes)
            {
                this.producerTree.Nodes.Add(producerNode);
                // The hits open like the nodes of the browsed catalogue.
                foreach (TreeNode hit in producerNode.Nodes)
                    hit.Nodes.Add(new TreeNode());
            }
            this.producerTree.EndUpdate();
        }

        /// <summary>
        /// The Tag keeps the catalogue item so that ExpandNode can tell producers, categories and
        /// products apart.
        /// </summary>
        private TreeNode CreateNode(CatalogTreeNode item)
        {
            TreeNode node = new TreeNode(item.PreviewDescription);
            node.Tag = item;
            // A placeholder child makes the node expandable; its children are read on expanding.
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            this.ExpandNode(e.Node);
        }

        /// <summary>
        /// Reads the children of a producer, category or product node.
        /// </summary>
        public void ExpandNode(TreeNode node)
        {
            // Only a node whose single child is an untagged placeholder is read. For example, a
            // fresh node has one child with a null Tag, so it is read; if it then gets three
            // children, Count is 3 and later expansions return at once. A single real child also
            // returns, because CreateNode gives it a Tag. If the read yields no children, Count is
            // 0 and the node is never read again.
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
                return;
            ProducerCatalogHandler handler = new ProducerCatalogHandler(GlobalConfig.DatabasePath);
            // When the Tag is none of the three catalogue types, children stays empty and the node
            // simply loses its placeholder.
            ArrayList children = new ArrayList();
            if (node.Tag is CatalogTreeNodeProducerInfo)
                children = handler.GetItemsForProducer((CatalogTreeNodeProducerInfo)node.Tag, this.AllItemsFilter());
            else if (node.Tag is CatalogTreeNodeCategory)
                children = handler.GetItemsForCategory((CatalogTreeNodeCategory)node.Tag, this.AllItemsFilter());
            else if (node.Tag is CatalogTreeNodeProduct)
                children = handler.GetItemsForProduct((CatalogTreeNodeProduct)node.Tag, this.AllItemsFilter());
            node.Nodes.Clear();
            foreach (CatalogTreeNode child in children)
                node.Nodes.Add(this.CreateNode(child));
        }

        /// <summary>
        /// The filter has an empty category, empty text and the preferred flag off, so expanding a
        /// node shows all its items, whatever the search box or the preferred check box hold.
        /// </summary>
        private ProducerCatalogFilterProduct AllItemsFilter()
        {
            return new ProducerCatalogFilterProduct(string.Empty, string.Empty, CatalogFilterEnum.Category, false);
        }

        /// <summary>
        /// Writes the checked producers as the preferred ones.
        /// </summary>
        public void SavePreferredProducers()
        {
            // Only top-level nodes are scanned, so a check mark on a category or product is
            // ignored. The producer info objects are stored, not their names.
            ArrayList preferred = new ArrayList();
            foreach (TreeNode node in this.producerTree.Nodes)
            {
                if (node.Checked && node.Tag is CatalogTreeNodeProducerInfo)
                    preferred.Add(node.Tag);
            }
            // This static call does not take GlobalConfig.DatabasePath, unlike the handler
            // instances above.
            ProducerCatalogHandler.SavePreferredCompanies(preferred);
        }

        private void OnImportCatalog(object sender, EventArgs e)
        {
            // The using block disposes of the dialog after it closes.
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.Filter = "Zip (*.zip)|*.zip";
                if (openDialog.ShowDialog(this) == DialogResult.OK)
                    this.ImportProducerCatalog(openDialog.FileName);
            }
        }

        /// <summary>
        /// Unpacks a producer zip into a folder of its name in the database folder and lists the
        /// producers again.
        /// </summary>
        public bool ImportProducerCatalog(string zipFileName)
        {
            // The folder is named after the zip file without its extension; for example,
            // C:\Downloads\ProducerA.zip unpacks into the ProducerA folder inside DatabasePath.
            string targetDir = Path.Combine(GlobalConfig.DatabasePath, Path.GetFileNameWithoutExtension(zipFileName));
            bool result = new ProducerCatalogZipFileHandler(zipFileName, targetDir).UnzipZipFile();
            // The producers are listed again whether or not the unzip succeeded; the caller gets
            // the result.
            this.ShowProducers();
            return result;
        }
        #endregion

        #region Symbols
        /// <summary>
        /// Lists the folders and symbol files of the 2D folder.
        /// </summary>
        public void ShowSymbols()
        {
            this.symbolList.Items.Clear();
            // With no folder set, or a missing one, the list stays empty.
            if (string.IsNullOrEmpty(this.graphics2DDirectory) || !Directory.Exists(this.graphics2DDirectory))
                return;
            // Sorted by name, as the file system lists them on Windows.
            string[] directories = Directory.GetDirectories(this.graphics2DDirectory);
            // Every subfolder is listed, but only files with the .cyy extension.
            string[] files = Directory.GetFiles(this.graphics2DDirectory, "*.cyy");
            Array.Sort(directories, StringComparer.OrdinalIgnoreCase);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            // Folders come before files, each group in its own sorted order.
            foreach (string directory in directories)
                this.AddSymbolItem(new CatalogListViewItem(directory, true));
            foreach (string file in files)
                this.AddSymbolItem(new CatalogListViewItem(file, false));
        }

        private void AddSymbolItem(CatalogListViewItem item)
        {
            // The item shows only the file name, while its Tag keeps the full catalogue item with
            // the path.
            ListViewItem listItem = new ListViewItem(Path.GetFileName(item.FileName));
            listItem.Tag = item;
            this.symbolList.Items.Add(listItem);
        }

        /// <summary>
        /// The list keeps the displayed order and includes the folder entries as well as the symbol
        /// files.
        /// </summary>
        private List<CatalogListViewItem> SymbolItems()
        {
            List<CatalogListViewItem> items = new List<CatalogListViewItem>();
            foreach (ListViewItem listItem in this.symbolList.Items)
                items.Add((CatalogListViewItem)listItem.Tag);
            return items;
        }

        /// <summary>
        /// Only the first selected item counts; it returns null when nothing is selected or when a
        /// folder is selected, so both dialogs do nothing for folders.
        /// </summary>
        private CatalogListViewItem SelectedSymbol()
        {
            if (this.symbolList.SelectedItems.Count == 0)
                return null;
            CatalogListViewItem item = (CatalogListViewItem)this.symbolList.SelectedItems[0].Tag;
            return item.IsDir ? null : item;
        }

        /// <summary>
        /// Shows the info dialog of the selected symbol, which steps through the listed symbols.
        /// </summary>
        public void ShowSymbolInfo()
        {
            CatalogListViewItem item = this.SelectedSymbol();
            if (item == null)
                return;
            // The second argument is the symbol's name without its extension, and the full list
            // lets the dialog move between the listed symbols.
            using (InfoSymbol dialog = new InfoSymbol(item.FileName, Path.GetFileNameWithoutExtension(item.FileName), this.SymbolItems()))
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Shows the chunk edit dialog of the selected symbol.
        /// </summary>
        public void EditSymbolChunks()
        {
            CatalogListViewItem item = this.SelectedSymbol();
            if (item == null)
                return;
            using (SymbolChunkEditDialog dialog = new SymbolChunkEditDialog(item.FileName))
                dialog.ShowDialog(this);
        }
        #endregion

        #region Addresses
        /// <summary>
        /// Lists the entries of the address directory that pass the filter.
        /// </summary>
        public void ShowAddresses(AddressDataFilter filter)
        {
            // The list is cleared first, so a filter that matches nothing leaves it empty.
            this.addressList.Items.Clear();
            foreach (AddressData address in new AddressDataHandler().ReadFilteredAddressData(filter))
            {
                // The values follow the column order set up in the constructor: company, name,
                // postal code, town.
                ListViewItem item = new ListViewItem(new string[] { address.Company, address.Name, address.PostalCode, address.Town });
                // The Tag keeps the whole address entry, including any fields that are not shown.
                item.Tag = address;
                this.addressList.Items.Add(item);
            }
        }
        #endregion
    }
}
