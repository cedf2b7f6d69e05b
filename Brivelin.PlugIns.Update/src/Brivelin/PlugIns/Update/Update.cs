/*
 * Registers an update plug-in with the host: during initialization it adds one menu and one ribbon
 * tab that share the same entries, icons and click handlers, and after that it only reacts to
 * clicks. Fixed entries start update, add-on and plug-in searches and show the update status and
 * news through Updater. Optional link entries appear only when VersionResources supplies both a
 * caption and a URL. Those URLs are kept in fields so the click handlers can open them later.
 * Name, description, author and version are fixed at construction and exposed through read-only
 * properties.
 */
namespace Brivelin.PlugIns.Update
{
    using Brivelin.CyCore;
    using Brivelin.CyCore.PlugIn;
    using Brivelin.CyCore.Update;
    using Brivelin.CyPlugIn;
    using Brivelin.CyUtil;
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class Update : IPlugIn
    {
        /// <summary>
        /// Read once when the instance is created; the properties at the end only return these
        /// stored values.
        /// </summary>
        private readonly string _name = ResourceHelper.GetString("strPlugInName");
        private readonly string _description = ResourceHelper.GetString("strPlugInDescription");
        private readonly string _author = ResourceHelper.GetString("strPlugInAuthor");
        private readonly string _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Set during Initialize from VersionResources and read by the matching link handler. A
        /// handler is wired only when its URL was non-empty at that time.
        /// </summary>
        private string _homepageUrl;
        private string _productsUrl;
        private string _supportUrl;
        private string _newsletterUrl;

        public void Initialize(IPlugInHost plugInHost)
        {
            // Creates the top-level menu under the PlugInMenu GUID first. The entries are attached
            // to that same GUID at the end, once the optional entries are known.
            plugInHost.PlugInMenubarAddMenu(ResourceHelper.GetGuid("PlugInMenu"), ResourceHelper.GetString("strPlugInMenu"), ResourceHelper.LoadBitmap("imgUpdate16"), string.Empty, string.Empty);
            // One 16x16, 32-bit image list serves both the menu and the ribbon. Each entry's
            // ImageIndex is the position returned by Images.Add: the search-updates icon gets 0
            // and the add-on icon 1. The update bitmap is added again for the status entry and
            // gets its own index there.
            ImageList icons = new ImageList();
            icons.ColorDepth = ColorDepth.Depth32Bit;
            icons.ImageSize = new Size(0x10, 0x10);
            // Flat list for the menu. Every entry added here is also added to one ribbon group, so
            // both surfaces show the same entries with the same handlers.
            MenuEntryList menuEntries = new MenuEntryList();
            RibbonTabData ribbonTabData = new RibbonTabData("RibbonHelp", icons);
            ribbonTabData.RibbonText = ResourceHelper.GetString("strUpdate");
            RibbonGroupData updateGroup = new RibbonGroupData(ResourceHelper.GetGuid("RibbonGroupUpdate").ToString());
            updateGroup.GroupText = ResourceHelper.GetString("strRibbonGroupUpdate");
            MenuEntry searchUpdatesEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchUpdates"));
            searchUpdatesEntry.DocumentRelated = false;
            // Starts a run in the update group. The add-on and plug-in entries continue it, and
            // the status entry starts a new run.
            searchUpdatesEntry.FirstInGroup = true;
            searchUpdatesEntry.Text = ResourceHelper.GetString("strPlugInMenuSearchUpdates");
            searchUpdatesEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgUpdate16"), Color.Transparent);
            searchUpdatesEntry.ClickHandler = new MenuEntryClickEventHandler(OnSearchUpdates);
            menuEntries.Add(searchUpdatesEntry);
            updateGroup.MenuEntries.Add(searchUpdatesEntry);
            MenuEntry searchAddOnsEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchAddOns"));
            searchAddOnsEntry.DocumentRelated = false;
            searchAddOnsEntry.FirstInGroup = false;
            searchAddOnsEntry.Text = ResourceHelper.GetString("strPlugInMenuSearchAddOns");
            searchAddOnsEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgAddOn16"), Color.Transparent);
            searchAddOnsEntry.ClickHandler = new MenuEntryClickEventHandler(OnSearchAddOns);
            menuEntries.Add(searchAddOnsEntry);
            updateGroup.MenuEntries.Add(searchAddOnsEntry);
            MenuEntry searchPlugInsEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchPlugIns"));
            searchPlugInsEntry.DocumentRelated = false;
            searchPlugInsEntry.FirstInGroup = false;
            searchPlugInsEntry.Text = ResourceHelper.GetString("strPlugInMenuSearchPlugIns");
            searchPlugInsEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgPlugIn16"), Color.Transparent);
            searchPlugInsEntry.ClickHandler = new MenuEntryClickEventHandler(OnSearchPlugIns);
            menuEntries.Add(searchPlugInsEntry);
            updateGroup.MenuEntries.Add(searchPlugInsEntry);
            MenuEntry statusEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuStatus"));
            statusEntry.DocumentRelated = false;
            statusEntry.FirstInGroup = true;
            statusEntry.Text = ResourceHelper.GetString("strPlugInMenuStatus");
            statusEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgUpdate16"), Color.Transparent);
            statusEntry.ClickHandler = new MenuEntryClickEventHandler(OnShowStatus);
            menuEntries.Add(statusEntry);
            updateGroup.MenuEntries.Add(statusEntry);
            ribbonTabData.Groups.Add(updateGroup);
            // Second ribbon group. The news entry is added unconditionally, and the optional links
            // follow it.
            RibbonGroupData miscGroup = new RibbonGroupData(ResourceHelper.GetGuid("RibbonGroupMisc").ToString());
            miscGroup.GroupText = ResourceHelper.GetString("strRibbonGroupMisc");
            MenuEntry newsEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuNews"));
            newsEntry.DocumentRelated = false;
            newsEntry.FirstInGroup = false;
            newsEntry.Text = ResourceHelper.GetString("strPlugInMenuNews");
            newsEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgNews"), Color.Transparent);
            newsEntry.ClickHandler = new MenuEntryClickEventHandler(OnShowNews);
            menuEntries.Add(newsEntry);
            miscGroup.MenuEntries.Add(newsEntry);
            // VersionResources must be opened before reading and is closed in the finally block
            // even on failure. An exception is logged and swallowed. Entries added before it stay,
            // later ones are skipped, and the menu and ribbon are still registered.
            try
            {
                VersionResources.ReadOpen();
                // Tracks whether an optional link has been added yet, so the first one present
                // gets FirstInGroup true. Example: with no homepage caption but a products caption
                // and URL, the products entry gets true and support then gets false.
                bool firstInGroup = true;
                this._homepageUrl = VersionResources.ReadValue<string>("strUpdateMenuHomepageURL", string.Empty);
                string homepageText = VersionResources.ReadValue<string>("strUpdateMenuHomepage", string.Empty);
                // An entry needs both a caption and a URL. If either is null or empty, the entry
                // is left out and its handler is not wired.
                if (!string.IsNullOrEmpty(homepageText) && !string.IsNullOrEmpty(this._homepageUrl))
                {
                    MenuEntry homepageEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuHomepage"));
                    homepageEntry.DocumentRelated = false;
                    homepageEntry.FirstInGroup = true;
                    homepageEntry.Text = homepageText;
                    homepageEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgHomepage"), Color.Transparent);
                    homepageEntry.ClickHandler = new MenuEntryClickEventHandler(this.OnHomepage);
                    menuEntries.Add(homepageEntry);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(homepageEntry);
                }
                this._productsUrl = VersionResources.ReadValue<string>("strUpdateMenuProductsURL", string.Empty);
                string productsText = VersionResources.ReadValue<string>("strUpdateMenuProducts", string.Empty);
                if (!string.IsNullOrEmpty(productsText) && !string.IsNullOrEmpty(this._productsUrl))
                {
                    MenuEntry productsEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuProducts"));
                    productsEntry.DocumentRelated = false;
                    productsEntry.FirstInGroup = firstInGroup;
                    productsEntry.Text = productsText;
                    productsEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgProducts"), Color.Transparent);
                    productsEntry.ClickHandler = new MenuEntryClickEventHandler(this.OnProducts);
                    menuEntries.Add(productsEntry);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(productsEntry);
                }
                this._supportUrl = VersionResources.ReadValue<string>("strUpdateMenuSupportURL", string.Empty);
                // For support and newsletter, the caption read here only decides whether the entry
                // appears. The shown text comes from this plug-in's own strings. Homepage and
                // products instead show the caption they read.
                if (!string.IsNullOrEmpty(VersionResources.ReadValue<string>("strUpdateMenuSupport", string.Empty)) && !string.IsNullOrEmpty(this._supportUrl))
                {
                    MenuEntry supportEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSupport"));
                    supportEntry.DocumentRelated = false;
                    supportEntry.FirstInGroup = firstInGroup;
                    supportEntry.Text = ResourceHelper.GetString("strPlugInMenuSupport");
                    supportEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgSupport"), Color.Transparent);
                    supportEntry.ClickHandler = new MenuEntryClickEventHandler(this.OnSupport);
                    menuEntries.Add(supportEntry);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(supportEntry);
                }
                this._newsletterUrl = VersionResources.ReadValue<string>("strUpdateMenuNewsletterURL", string.Empty);
                if (!string.IsNullOrEmpty(VersionResources.ReadValue<string>("strUpdateMenuNewsletter", string.Empty)) && !string.IsNullOrEmpty(this._newsletterUrl))
                {
                    MenuEntry newsletterEntry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuNewsletter"));
                    newsletterEntry.DocumentRelated = false;
                    newsletterEntry.FirstInGroup = firstInGroup;
                    newsletterEntry.Text = ResourceHelper.GetString("strPlugInMenuNewsletter");
                    newsletterEntry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgNewsletter"), Color.Transparent);
                    newsletterEntry.ClickHandler = new MenuEntryClickEventHandler(this.OnNewsletter);
                    menuEntries.Add(newsletterEntry);
                    miscGroup.MenuEntries.Add(newsletterEntry);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            finally
            {
                VersionResources.ReadClose();
            }
            // Attached after the try block, so this group is added even when reading the links
            // failed. It then holds at least the news entry.
            ribbonTabData.Groups.Add(miscGroup);
            // Attaches the collected entries and the shared image list to the menu created at the
            // start.
            plugInHost.PlugInMenubarAddMenuEntries(ResourceHelper.GetGuid("PlugInMenu"), icons, menuEntries);
            // The ribbon tab is registered last, after every group holds its final entries.
            plugInHost.AddRibbonTabWithGroupsAndTools(ribbonTabData);
        }

        /// <summary>
        /// Fixed-entry handlers are static because they need no instance state. They ignore the
        /// view, entry id and check state and forward to Updater.
        /// </summary>
        private static void OnSearchUpdates(IView view, Guid entryID, bool isChecked)
        {
            Updater.SearchAndShowUpdates();
        }

        private static void OnSearchAddOns(IView view, Guid entryID, bool isChecked)
        {
            Updater.SearchAndShowAddOns();
        }

        private static void OnSearchPlugIns(IView view, Guid entryID, bool isChecked)
        {
            Updater.SearchAndShowPlugIns();
        }

        private static void OnShowStatus(IView view, Guid entryID, bool isChecked)
        {
            Updater.ShowUpdateStatus();
        }

        private static void OnShowNews(IView view, Guid entryID, bool isChecked)
        {
            Updater.ShowNews(false);
        }

        /// <summary>
        /// Link handlers are instance methods because they read a URL captured during Initialize.
        /// </summary>
        private void OnHomepage(IView view, Guid entryID, bool isChecked)
        {
            OpenUrl(this._homepageUrl);
        }

        private void OnProducts(IView view, Guid entryID, bool isChecked)
        {
            OpenUrl(this._productsUrl);
        }

        private void OnSupport(IView view, Guid entryID, bool isChecked)
        {
            OpenUrl(this._supportUrl);
        }

        private void OnNewsletter(IView view, Guid entryID, bool isChecked)
        {
            OpenUrl(this._newsletterUrl);
        }

        /// <summary>
        /// Starts a process with the URL as its file name. Any failure is logged with a null source
        /// and swallowed, so a click handler does not throw back to the host.
        /// </summary>
        private static void OpenUrl(string url)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = url;
                new Process { StartInfo = startInfo }.Start();
            }
            catch (Exception exception)
            {
                Logging.Log(null, exception);
            }
        }

        /// <summary>
        /// Nothing to release. The fields are only strings, and the image list and entries were
        /// handed to the host.
        /// </summary>
        public void Dispose()
        {
        }

        public string Description
        {
            get
            {
                return this._description;
            }
        }

        public string Author
        {
            get
            {
                return this._author;
            }
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public string Version
        {
            get
            {
                return this._version;
            }
        }
    }
}
