/*
 * Runs the producer catalogue, the address directory and the symbol dialogs against a database
 * folder made fresh for each test. The constructor points GlobalConfig.AppDataPath at a random
 * temp folder and creates the database path derived from it. Dispose restores the former path and
 * culture and deletes the whole temp tree. Helpers write producer folders, an address database of
 * four XML files and symbol files with given chunks; Answer drives a modal dialog from its Shown
 * event. Tests call the Catalog control or the handlers directly, then read the written files back
 * with fresh handlers.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyCatalog;
using Brivelin.CyCatalog.Addresses;
using Brivelin.CyCatalog.ProducerCatalog;
using Brivelin.CyGUI.Controls.CatalogTreeView;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using ICSharpCode.SharpZipLib.Zip;
using ProducerCatalogSupport;
using Xunit;

namespace Brivelin.CyCatalog.Tests
{
    /// <summary>
    /// The catalogue jobs of part 027 on a database folder made in a temp folder.
    /// </summary>
    public class CatalogTests : System.IDisposable
    {
        /// <summary>
        /// Database folder under the temp root, fixed once in the constructor.
        /// </summary>
        readonly string db;
        /// <summary>
        /// Both values are shared by every test, so Dispose puts them back.
        /// </summary>
        readonly string appDataPath = GlobalConfig.AppDataPath;
        readonly System.Globalization.CultureInfo culture = Application.CurrentCulture;

        public CatalogTests()
        {
            string root = Path.Combine(Path.GetTempPath(), "cat027-" + Path.GetRandomFileName());
            GlobalConfig.AppDataPath = root;
            // DatabasePath is read only after AppDataPath has changed, so it resolves inside the
            // temp root.
            db = GlobalConfig.DatabasePath;
            Directory.CreateDirectory(db);
        }

        public void Dispose()
        {
            // The temp root is read back from GlobalConfig before it is restored, since no field
            // keeps it.
            string root = GlobalConfig.AppDataPath;
            GlobalConfig.AppDataPath = appDataPath;
            Application.CurrentCulture = culture;
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Writes a producer folder: an empty media subfolder, a categories file giving C1 the
        /// en-GB caption Doors, and cc_xml.xml wrapping the given product markup in WEB2CAD,
        /// ORGANISATION and CATALOG. Without the media subfolder the folder would not count as a
        /// producer, as the second test shows.
        /// </summary>
        string Producer(string name, string products)
        {
            string dir = Path.Combine(db, name);
            Directory.CreateDirectory(Path.Combine(dir, "media"));
            File.WriteAllText(Path.Combine(dir, "categories.xml"), "<CategoriesFile><Category categoryID='C1'><Caption cultureInfoName='en-GB'>Doors</Caption></Category></CategoriesFile>");
            File.WriteAllText(Path.Combine(dir, "cc_xml.xml"), "<WEB2CAD><ORGANISATION><CATALOG>" + products + "</CATALOG></ORGANISATION></WEB2CAD>");
            return dir;
        }

        /// <summary>
        /// Category K1 holds assembly A1 (category C1, drawing models/door.cyo), and assembly A2 in
        /// category C2 sits at top level.
        /// </summary>
        const string AcmeProducts = "<PRODUCT_CATEGORY id='K1' name='Doors' synonyms='C1;'><ASSEMBLY id='A1' name='Front door' synonyms='C1;' drawing3d='models/door.cyo'/></PRODUCT_CATEGORY><ASSEMBLY id='A2' name='Window' synonyms='C2;' drawing3d='models/win.cyo'/>";

        static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void BrowseSearchAndFilterProducerCatalogues()
        {
            string acme = Producer("Acme", AcmeProducts);
            Producer("Beta", "<ASSEMBLY id='B1' name='Stair' synonyms='C3;'/>");
            File.WriteAllText(Path.Combine(acme, "Images.xml"), "<ProductData><en-GB CompanyName='Acme GmbH' Url='http://acme.example' ProductName='Door' ProductUrl='http://acme.example/door'/></ProductData>");
            Catalog catalog = new Catalog();

            // Producers are listed by folder name in ascending order. Expanding one shows its
            // top-level category and assembly; expanding the category shows its assembly, whose
            // drawing path ends in its drawing3d value.
            catalog.ShowProducers();
            Assert.Equal(new[] { "Acme", "Beta" }, Texts(catalog.ProducerTree.Nodes));
            TreeNode acmeNode = catalog.ProducerTree.Nodes[0];
            catalog.ExpandNode(acmeNode);
            Assert.Equal(new[] { "Doors", "Window" }, Texts(acmeNode.Nodes));
            catalog.ExpandNode(acmeNode.Nodes[0]);
            Assert.Equal(new[] { "Front door" }, Texts(acmeNode.Nodes[0].Nodes));
            Assert.EndsWith("door.cyo", ((CatalogTreeNodeProduct)acmeNode.Nodes[0].Nodes[0].Tag).AssemblyDrawingPath);

            // The upper-case search still matches, so it keeps only the first producer. It lists
            // both the category Doors and the matching assembly directly under it and drops
            // Window; expanding the category still shows its assembly.
            catalog.SearchProducts("DOOR");
            Assert.Equal(new[] { "Acme" }, Texts(catalog.ProducerTree.Nodes));
            Assert.Equal(new[] { "Doors", "Front door" }, Texts(catalog.ProducerTree.Nodes[0].Nodes));
            catalog.ExpandNode(catalog.ProducerTree.Nodes[0].Nodes[0]);
            Assert.Equal(new[] { "Front door" }, Texts(catalog.ProducerTree.Nodes[0].Nodes[0].Nodes));

            // The database's category file offers the categories that a producer supports.
            Application.CurrentCulture = new System.Globalization.CultureInfo("en-GB");
            // The file names two categories, yet the box offers a single entry here; filtering by
            // it leaves the same two nodes the search did.
            File.WriteAllText(Path.Combine(db, "categories.xml"), "<CategoriesFile><Category categoryID='C1'><Caption cultureInfoName='en-GB'>Doors</Caption></Category><Category categoryID='C2'><Caption cultureInfoName='en-GB'>Windows</Caption></Category></CategoriesFile>");
            catalog.ShowCategories();
            Assert.Single(catalog.CategoryBox.Items);
            catalog.CategoryBox.SelectedIndex = 0;
            catalog.FilterBySelectedCategory();
            Assert.Equal(new[] { "Doors", "Front door" }, Texts(catalog.ProducerTree.Nodes[0].Nodes));
            // Filtering by C2 with an empty text keeps only the assembly tagged C2.
            catalog.FilterByCategory("C2", string.Empty);
            Assert.Equal(new[] { "Window" }, Texts(catalog.ProducerTree.Nodes[0].Nodes));

            // No Images.xml entry for the current culture: the en-GB one is read.
            Application.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The CompanyName and ProductUrl attributes surface as Company and ProductLink.
            Assert.Equal("Acme GmbH", ProducerCatalogHandler.GetImageData(acme).Company);
            Assert.Equal("http://acme.example/door", ProducerCatalogHandler.GetImageData(acme).ProductLink);
        }

        [Fact]
        public void CatalogueRules_FolderWithoutMediaIsNoProducer_CategorySupport_TextFilterOnChildren()
        {
            string acme = Producer("Acme", AcmeProducts);
            // This folder has both XML files but no media subfolder, so the handler lists only the
            // first producer.
            Directory.CreateDirectory(Path.Combine(db, "NoMedia"));
            File.WriteAllText(Path.Combine(db, "NoMedia", "categories.xml"), "<CategoriesFile/>");
            File.WriteAllText(Path.Combine(db, "NoMedia", "cc_xml.xml"), "<WEB2CAD/>");
            ProducerCatalogHandler handler = new ProducerCatalogHandler(db);
            ArrayList producers = handler.GetProducerAscending();
            Assert.Single(producers);

            CatalogTreeNodeProducerInfo producer = (CatalogTreeNodeProducerInfo)producers[0];
            // C1 is in the producer's categories file and in its products' synonyms; C9 is in
            // neither.
            Assert.True(handler.SupportProducerCategory(producer, "C1"));
            Assert.False(handler.SupportProducerCategory(producer, "C9"));
            // The category lookup returns one producer for C1 and none for C9.
            Assert.Single(handler.GetProducerForBrivelinCategory("C1", null));
            Assert.Empty(handler.GetProducerForBrivelinCategory("C9", null));
            // An empty database path gives an empty list rather than an exception.
            Assert.Empty(new ProducerCatalogHandler(string.Empty).GetProducerAscending());

            // The text filter "win" finds Window. Without a filter the top-level items are the
            // category Doors and the assembly Window, in the order of the file.
            ArrayList hits = handler.GetItemsForProducer(producer, new ProducerCatalogFilterProduct("", "win", CatalogFilterEnum.Textphrase, false));
            Assert.Equal(new[] { "Window" }, hits.Cast<CatalogTreeNode>().Select(n => n.PreviewDescription));
            Assert.Equal(new[] { "Doors", "Window" }, handler.GetItemsForProducer(producer, null).Cast<CatalogTreeNode>().Select(n => n.PreviewDescription));
        }

        [Fact]
        public void ProductsCarryTheirPdfSheetAndFollowingProductsStay()
        {
            // Three assemblies, the first with a PRODUCT_INFO block naming a PDF in media; the two
            // after it must still be listed once that block has been read.
            string acme = Producer("Acme", "<ASSEMBLY id='A1' name='Door' synonyms='C1;'><PRODUCT_INFO><MEDIA src='media/door.pdf'/></PRODUCT_INFO></ASSEMBLY><ASSEMBLY id='A2' name='Gate' synonyms='C1;'/><ASSEMBLY id='A3' name='Hatch' synonyms='C1;'/>");
            File.WriteAllBytes(Path.Combine(acme, "media", "door.pdf"), new byte[] { 1, 2 });
            ProducerCatalogHandler handler = new ProducerCatalogHandler(db);
            ArrayList items = handler.GetItemsForProducer((CatalogTreeNodeProducerInfo)handler.GetProducerAscending()[0], new ProducerCatalogFilterProduct("", "", CatalogFilterEnum.Category, false));
            Assert.Equal(new[] { "Door", "Gate", "Hatch" }, items.Cast<CatalogTreeNode>().Select(n => n.PreviewDescription));
            // PdfData holds the exact bytes written to media/door.pdf.
            Assert.Equal(new byte[] { 1, 2 }, ((CatalogTreeNodeProduct)items[0]).PdfData);
        }

        [Fact]
        public void PdfSheetIsReadFromALaterProductInfoBlock()
        {
            // The first PRODUCT_INFO block names only a JPG, so the PDF must be taken from the
            // second block.
            string acme = Producer("Acme", "<ASSEMBLY id='A1' name='Door' synonyms='C1;'><PRODUCT_INFO><MEDIA src='media/door.jpg'/></PRODUCT_INFO><PRODUCT_INFO><MEDIA src='media/door.pdf'/></PRODUCT_INFO></ASSEMBLY>");
            File.WriteAllBytes(Path.Combine(acme, "media", "door.pdf"), new byte[] { 1, 2 });
            ProducerCatalogHandler handler = new ProducerCatalogHandler(db);
            ArrayList items = handler.GetItemsForProducer((CatalogTreeNodeProducerInfo)handler.GetProducerAscending()[0], new ProducerCatalogFilterProduct("", "", CatalogFilterEnum.Category, false));
            Assert.Equal(new byte[] { 1, 2 }, ((CatalogTreeNodeProduct)items[0]).PdfData);
        }

        [Fact]
        public void PreferredCompaniesAreWrittenAndRead()
        {
            Producer("Acme", AcmeProducts);
            Producer("Beta", "");
            Catalog catalog = new Catalog();
            catalog.ShowProducers();
            // Checking the first producer node and saving writes PreferredCompanies.xml into the
            // database folder.
            catalog.ProducerTree.Nodes[0].Checked = true;

            catalog.SavePreferredProducers();

            Assert.True(File.Exists(Path.Combine(db, "PreferredCompanies.xml")));
            ProducerCatalogHandler handler = new ProducerCatalogHandler(db);
            // A new handler reads back the folder name, and GetProducerAscending(true) lists only
            // preferred producers.
            Assert.Equal(new object[] { "Acme" }, handler.GetPreferredCompanies().ToArray());
            Assert.Equal(new[] { "Acme" }, handler.GetProducerAscending(true).Cast<CatalogTreeNode>().Select(n => n.PreviewDescription));
            // Showing the producers again restores the check marks from the saved file.
            catalog.ShowProducers();
            Assert.True(catalog.ProducerTree.Nodes[0].Checked);
            Assert.False(catalog.ProducerTree.Nodes[1].Checked);
        }

        [Fact]
        public void ProducerDataRoundTripAndPostalCodeFilter()
        {
            string acme = Producer("Acme", "");
            ProducerCatalogHandler handler = new ProducerCatalogHandler(db);
            // SaveProducerData writes into the producer's RootDirectory, where the static
            // GetProducerData reads the same name and town back.
            CatalogTreeNodeProducer data = new CatalogTreeNodeProducer();
            data.RootDirectory = acme;
            data.Name = "Acme GmbH";
            data.PostalCode = "45000";
            data.Town = "Essen";
            handler.SaveProducerData(data);

            CatalogTreeNodeProducer read = ProducerCatalogHandler.GetProducerData(acme);
            Assert.Equal("Acme GmbH", read.Name);
            Assert.Equal("Essen", read.Town);

            // The postal bounds are not compared as whole numbers: upper "44" shuts out 45000,
            // while "45" lets it in.
            ProducerCatalogFilterProducer filter = new ProducerCatalogFilterProducer("", "ac", ProducerCatalogFilterEnum.PostalCodeRange);
            filter.LowerPostalCode = "4";
            filter.UpperPostalCode = "44";
            Assert.Empty(handler.GetProducerFiltered(filter));
            filter.UpperPostalCode = "45";
            Assert.Single(handler.GetProducerFiltered(filter));
            // The search text must match as well: "zz" empties the result although the postal code
            // is in range.
            filter.SearchString = "zz";
            Assert.Empty(handler.GetProducerFiltered(filter));
        }

        /// <summary>
        /// Adds one UTF-8 text entry under the given name to the SharpZipLib stream.
        /// </summary>
        static void AddEntry(ZipOutputStream zip, string name, string text)
        {
            zip.PutNextEntry(new ZipEntry(name));
            byte[] data = Encoding.UTF8.GetBytes(text);
            zip.Write(data, 0, data.Length);
            zip.CloseEntry();
        }

        [Fact]
        public void ProducerZipIsUnpackedAndEscapingEntryRefused()
        {
            // The archive lies in the temp root beside the database folder, and its name without
            // the extension becomes the producer folder, Gamma.
            string zipFile = Path.Combine(GlobalConfig.AppDataPath, "Gamma.zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFile)))
            {
                AddEntry(zip, "categories.xml", "<CategoriesFile/>");
                AddEntry(zip, "cc_xml.xml", "<WEB2CAD/>");
                AddEntry(zip, "media/logo.gif", "GIF");
                // An entry whose relative path climbs above the folder it is unpacked into.
                AddEntry(zip, "../evil.txt", "x");
            }
            Catalog catalog = new Catalog();

            // Import unpacks into the database under Gamma, keeps the media subfolder, writes
            // nothing above the database folder and refreshes the producer tree.
            Assert.True(catalog.ImportProducerCatalog(zipFile));

            Assert.True(File.Exists(Path.Combine(db, "Gamma", "cc_xml.xml")));
            Assert.True(File.Exists(Path.Combine(db, "Gamma", "media", "logo.gif")));
            Assert.False(File.Exists(Path.Combine(db, "evil.txt")));
            Assert.Equal(new[] { "Gamma" }, Texts(catalog.ProducerTree.Nodes));
        }

        [Fact]
        public void ZipHandlerRefusesWithoutPathsOrArchive()
        {
            // An empty archive path leaves the handler uninitialised. It, a missing file and a
            // file that is not a zip all make UnzipZipFile return false.
            Assert.False(new ProducerCatalogZipFileHandler(string.Empty, db).IsInit);
            Assert.False(new ProducerCatalogZipFileHandler(string.Empty, db).UnzipZipFile());
            Assert.False(new ProducerCatalogZipFileHandler(Path.Combine(db, "missing.zip"), db).UnzipZipFile());
            string notZip = Path.Combine(db, "bad.zip");
            File.WriteAllText(notZip, "no zip");
            Assert.False(new ProducerCatalogZipFileHandler(notZip, Path.Combine(db, "bad")).UnzipZipFile());
        }

        /// <summary>
        /// Writes the address database: category and main category 1, occupations 1 and 2, group 0
        /// joining occupation 1 with both categories, federal state BY, and two entries. The first
        /// entry refers to all of these by ID; the second has empty IDs in its group and XX as a
        /// WorkingRadius attribute on the entry itself.
        /// </summary>
        void AddressDatabase()
        {
            string dir = Path.Combine(db, "Addresses");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Categories.xml"), "<?xml version='1.0' encoding='utf-8'?><Categories><Category ID='1' Name='Roofing'/><MainCategory ID='1' Name='Construction'/></Categories>");
            File.WriteAllText(Path.Combine(dir, "OccupationGroups.xml"), "<?xml version='1.0' encoding='utf-8'?><Professions><Occupations><Occupation ID='1' Name='Roofer'/><Occupation ID='2' Name='Plumber'/></Occupations><OccupationGroup ID='0' Names='1' Categories='1' MainCategories='1'/></Professions>");
            File.WriteAllText(Path.Combine(dir, "Countries.xml"), "<Countries><Germany><FederaleState ID='BY' Name='Bavaria'/></Germany></Countries>");
            File.WriteAllText(Path.Combine(dir, "Addresses.xml"), "<CatalogEntries><Entries>"
                + "<Entry Company='Alpha Roofs' Name='Maier' FirstName='Eva' PostalCode='80331' Town='Munich' WorkingStatus='0'><OccupationGroup ID='0'><Names ID='1'/><Category ID='1'/><MainCategory ID='1'/><WorkingRadius ID='BY'/></OccupationGroup></Entry>"
                + "<Entry Company='Beta Build' Name='Schulz' PostalCode='10115' Town='Berlin' WorkingRadius='XX'><OccupationGroup ID='0'><Names ID=''/><Category ID=''/><MainCategory ID=''/><WorkingRadius ID=''/></OccupationGroup></Entry>"
                + "</Entries></CatalogEntries>");
        }

        [Fact]
        public void AddressDirectoryIsReadFilteredAndWritten()
        {
            AddressDatabase();
            Catalog catalog = new Catalog();
            AddressDataFilter filter = new AddressDataFilter();
            filter.Name = "roof";
            // The filter's Name matches the company, so "roof" finds only the first entry, which
            // is shown by its company.
            catalog.ShowAddresses(filter);
            Assert.Equal(new[] { "Alpha Roofs" }, catalog.AddressList.Items.Cast<ListViewItem>().Select(i => i.Text));

            AddressDataHandler handler = new AddressDataHandler();
            List<AddressData> all = handler.ReadAddressData();
            Assert.Equal(2, all.Count);
            // Reading resolves IDs to names: BY becomes the state name, and occupation 1 and
            // category 1 take their names from the lists.
            Assert.Equal(new[] { "Bavaria" }, all[0].WorkingRadius);
            Assert.Equal(new[] { "Roofer" }, all[0].BusinessesInfo.Names);
            Assert.Equal(new[] { "Roofing" }, all[0].BusinessesInfo.Categories);

            all[0].Company = "Alpha Roofing";
            // ReplaceAddresses rewrites the file with exactly the given list, so the second entry
            // is gone. The IDs are written back, so a new handler resolves the same names.
            handler.ReplaceAddresses(new List<AddressData> { all[0] });

            List<AddressData> written = new AddressDataHandler().ReadAddressData();
            Assert.Single(written);
            Assert.Equal("Alpha Roofing", written[0].Company);
            Assert.Equal(new[] { "Roofer" }, written[0].BusinessesInfo.Names);
            Assert.Equal(new[] { "Bavaria" }, written[0].WorkingRadius);

            // The lists grow: a new category and a new occupation group under IDs not yet taken.
            BusinessSegmentInfo group = handler.AddOccupationGroup("Plumber");
            handler.AddCategory("Plumbing");
            // The new group gets an ID other than the existing 0, and a fresh handler reads two
            // groups and the added category.
            Assert.NotEqual("0", group.ID);
            AddressDataHandler reread = new AddressDataHandler();
            Assert.True(reread.Categories.ContainsValue("Plumbing"));
            Assert.Equal(2, reread.OccupationGroups.Count);
            // Looking up the new ID returns the group holding the single occupation it was added
            // for.
            Assert.Equal(new[] { "Plumber" }, ((BusinessSegmentInfo)reread.OccupationGroups.GetByKey(group.ID)).Names);
            // A group whose occupation has no ID reads back with none; one more can still be added.
            reread.AddOccupationGroup("Glazier");
            Assert.NotNull(new AddressDataHandler().AddOccupationGroup("Tiler"));
        }

        [Fact]
        public void AddressFilterRules_PostalRangeInclusive_IdListsMustShareOne()
        {
            AddressDatabase();
            AddressDataHandler handler = new AddressDataHandler();
            AddressDataFilter filter = new AddressDataFilter();
            filter.Name = string.Empty;
            // Bounds equal to both codes keep both entries, so both ends are inclusive; lowering
            // the maximum by one drops 80331.
            filter.PostalCodeSearchOptions = PostalCodeSearchOptions.Range;
            filter.PostalCodeMin = "10115";
            filter.PostalCodeMax = "80331";
            Assert.Equal(2, handler.ReadFilteredAddressData(filter).Count);
            filter.PostalCodeMax = "80330";
            Assert.Equal(new[] { "Beta Build" }, handler.ReadFilteredAddressData(filter).Select(a => a.Company));

            filter.PostalCodeSearchOptions = PostalCodeSearchOptions.None;
            // With postal search off, state BY keeps only the entry whose group names BY.
            filter.FederaleStates.Add("BY");
            Assert.Equal(new[] { "Alpha Roofs" }, handler.ReadFilteredAddressData(filter).Select(a => a.Company));

            // A short bound is padded with leading zeros to five digits.
            Assert.Equal("00123", new AddressDataFilter { PostalCodeMin = "123" }.PostalCodeMin);
            // Adding a group for an occupation that already has one returns null.
            Assert.Null(handler.AddOccupationGroup("Roofer"));

            // An empty entry list gives empty results for both the plain and the filtered read.
            File.WriteAllText(Path.Combine(db, "Addresses", "Addresses.xml"), "<CatalogEntries><Entries/></CatalogEntries>");
            Assert.Empty(handler.ReadAddressData());
            Assert.Empty(handler.ReadFilteredAddressData(new AddressDataFilter { Name = string.Empty }));
        }

        [Fact]
        public void OccupationGroupChange_KeepsTheGroupId_IsSavedWithItsLists_CanBeRepeated()
        {
            AddressDatabase();
            AddressDataHandler handler = new AddressDataHandler();
            // A new segment for Roofer with an empty ID. ChangeOccupationGroup stores this very
            // object under the existing key 0.
            BusinessSegmentInfo group = new BusinessSegmentInfo("Roofer", string.Empty);
            handler.ChangeOccupationGroup(group);
            group.Categories.Add("Roofing");
            // A second call after adding a category stores the same object, and the category list
            // still has one entry, so Roofing is not added twice.
            handler.ChangeOccupationGroup(group);
            Assert.Same(group, handler.OccupationGroups.GetByKey("0"));
            Assert.Equal(1, handler.Categories.Count);

            // A fresh handler reads back one segment with ID 0 and both lists as set.
            BusinessSegmentInfo saved = Assert.Single(new AddressDataHandler().GetBusinessSegments());
            Assert.Equal("0", saved.ID);
            Assert.Equal(new[] { "Roofer" }, saved.Names);
            Assert.Equal(new[] { "Roofing" }, saved.Categories);
            // Rewritten addresses still refer to the group.
            handler.ReplaceAddresses(handler.ReadAddressData());
            // Writing back the handler's own read keeps the first entry's reference to group 0.
            Assert.Equal("0", new AddressDataHandler().ReadAddressData()[0].BusinessesInfo.ID);
        }

        /// <summary>
        /// Writes a symbol file with the chunks in the given order and returns its path.
        /// </summary>
        static string SymbolFile(string dir, string name, params FileChunk[] chunks)
        {
            string path = Path.Combine(dir, name);
            BrivelinFile file = new BrivelinFile();
            file.Chunks.AddRange(chunks);
            file.Write(path);
            return path;
        }

        /// <summary>
        /// Searches the whole control tree and takes the first match; the indexing throws if
        /// nothing has that name.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Shows the dialog modally, lets the user work in it and then press one of its buttons.
        /// </summary>
        static void Answer(Form dialog, System.Action<Form> work, System.Func<Form, IButtonControl> button)
        {
            // ShowDialog blocks, so the work and the click are hooked to Shown beforehand and run
            // inside the modal loop.
            dialog.Shown += delegate
            {
                work(dialog);
                ((Button)button(dialog)).PerformClick();
            };
            dialog.ShowDialog();
        }

        [Fact]
        public void SymbolInfoDialogStepsThroughSymbols()
        {
            string dir = Path.Combine(GlobalConfig.AppDataPath, "Symbols");
            Directory.CreateDirectory(Path.Combine(dir, "Sub"));
            // Three symbol files and a subfolder give four list items, with the folder first.
            string a = SymbolFile(dir, "a.cyy"), b = SymbolFile(dir, "b.cyy"), c = SymbolFile(dir, "c.cyy");
            Catalog catalog = new Catalog();
            catalog.Graphics2DDirectory = dir;
            List<CatalogListViewItem> items = catalog.SymbolList.Items.Cast<ListViewItem>().Select(i => (CatalogListViewItem)i.Tag).ToList();
            Assert.Equal(4, items.Count);
            Assert.True(items[0].IsDir);

            // Starting at b, next reaches c, the last file, and disables itself. Two steps back
            // reach a and disable previous even though the folder item comes before a.
            using (InfoSymbol dialog = new InfoSymbol(b, "b", items))
            {
                dialog.Show();
                Button next = Find<Button>(dialog, "btnNext"), previous = Find<Button>(dialog, "btnPrevious");
                Label path = Find<Label>(dialog, "lblPathValue");
                Assert.Equal(b, path.Text);
                next.PerformClick();
                Assert.Equal(c, path.Text);
                Assert.False(next.Enabled);
                previous.PerformClick();
                previous.PerformClick();
                Assert.Equal(a, path.Text);
                Assert.False(previous.Enabled);
                Assert.True(next.Enabled);
            }
        }

        [Fact]
        public void SymbolChunkEditDialogReadsAndWritesChunks()
        {
            string dir = GlobalConfig.AppDataPath;
            // A symbol with a geometry chunk and an INFO chunk that names the product.
            string symbol = SymbolFile(dir, "door.cyy",
                new FileChunk(new FourCC("GEOM"), new byte[] { 1, 2, 3 }),
                new FileChunk(new FourCC("INFO"), Encoding.UTF8.GetBytes("<ProductData ProductName='Door' CompanyName='Acme'/>")));
            string pdf = Path.Combine(dir, "sheet.pdf");
            // A small file used as the PDF page.
            File.WriteAllBytes(pdf, new byte[] { 37, 80, 68, 70 });
            string shownProduct = null;

            using (SymbolChunkEditDialog dialog = new SymbolChunkEditDialog(symbol))
            {
                Answer(dialog, d =>
                {
                    // The product text is read, then changed, and INFO is set to Replace.
                    // Switching to the PDF type and choosing Add with the path queues an add. The
                    // operation is kept per chunk type, so both apply on OK.
                    ComboBox chunkType = Find<ComboBox>(d, "cboChunkType"), operation = Find<ComboBox>(d, "cboOperation");
                    shownProduct = Find<TextBox>(d, "txtProduct").Text;
                    Find<TextBox>(d, "txtProduct").Text = "Gate";
                    operation.SelectedIndex = 2;   // Replace
                    chunkType.SelectedIndex = 1;   // PDF page, its operation still None
                    Find<TextBox>(d, "txtPdfFile").Text = pdf;
                    operation.SelectedIndex = 1;   // Add
                }, d => d.AcceptButton);
            }

            // The product name was read from the INFO chunk when the dialog opened.
            Assert.Equal("Door", shownProduct);
            BrivelinFile written = new BrivelinFile();
            Assert.True(written.Read(symbol));
            // The INFO chunk keeps its place, and the PDF chunk is appended after it.
            Assert.Equal(new[] { "GEOM", "INFO", "PDF " }, written.Chunks.Select(ch => ch.ChunkID.ToString()));
            // The replaced INFO XML is written back with double-quoted attributes.
            Assert.Contains("ProductName=\"Gate\"", Encoding.UTF8.GetString(written.Chunks[1].ChunkData));
            Assert.Equal(new byte[] { 37, 80, 68, 70 }, written.Chunks[2].ChunkData);
        }

        [Fact]
        public void ChunkRemoveDropsOnlyThatChunkAndCancelLeavesFile()
        {
            string symbol = SymbolFile(GlobalConfig.AppDataPath, "s.cyy",
                new FileChunk(new FourCC("INFO"), Encoding.UTF8.GetBytes("<ProductData/>")),
                new FileChunk(new FourCC("PDF "), new byte[] { 1 }));
            // Selects the PDF chunk type and the Remove operation.
            System.Action<Form> remove = d =>
            {
                Find<ComboBox>(d, "cboChunkType").SelectedIndex = 1;
                Find<ComboBox>(d, "cboOperation").SelectedIndex = 4;   // Remove
            };
            BrivelinFile file = new BrivelinFile();

            using (SymbolChunkEditDialog dialog = new SymbolChunkEditDialog(symbol))
                Answer(dialog, remove, d => d.CancelButton);
            // Cancel leaves both chunks in the file.
            file.Read(symbol);
            Assert.Equal(2, file.Chunks.Count);

            using (SymbolChunkEditDialog dialog = new SymbolChunkEditDialog(symbol))
                Answer(dialog, remove, d => d.AcceptButton);
            // OK removes only the PDF chunk.
            file.Read(symbol);
            Assert.Equal(new[] { "INFO" }, file.Chunks.Select(ch => ch.ChunkID.ToString()));
        }
    }
}
