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

    /// <summary>
    /// Plug-in that adds one menu and one ribbon tab. Both show the same MenuEntry objects, and
    /// those entries share one ImageList.
    /// </summary>
    public class Update : IPlugIn
    {
        private readonly string _name = ResourceHelper.GetString("strPlugInName");
        private readonly string _description = ResourceHelper.GetString("strPlugInDescription");
        private readonly string _author = ResourceHelper.GetString("strPlugInAuthor");
        /// <summary>
        /// Taken from the assembly's own version, so it follows the build and not a resource
        /// string.
        /// </summary>
        private readonly string _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        private string _homepageUrl;
        private string _productsUrl;
        private string _supportUrl;
        private string _newsletterUrl;

        /// <summary>
        /// Menu entries and ribbon groups are filled in here and only handed to the host at the
        /// end. Every Add must come before those last two calls.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            plugInHost.PlugInMenubarAddMenu(ResourceHelper.GetGuid("PlugInMenu"), ResourceHelper.GetString("strPlugInMenu"), ResourceHelper.LoadBitmap("imgUpdate16"), string.Empty, string.Empty);
            ImageList icons = new ImageList();
            icons.ColorDepth = ColorDepth.Depth32Bit;
            // 0x10 is 16, matching the 16x16 bitmaps loaded below. Images of other sizes are
            // scaled to fit.
            icons.ImageSize = new Size(0x10, 0x10);
            MenuEntryList menuEntries = new MenuEntryList();
            // The ribbon and the menubar share this ImageList. Each ImageIndex is the position
            // returned by Images.Add, so images must be added in step with their entries.
            RibbonTabData ribbonTabData = new RibbonTabData("RibbonHelp", icons);
            ribbonTabData.RibbonText = ResourceHelper.GetString("strUpdate");
            RibbonGroupData updateGroup = new RibbonGroupData(ResourceHelper.GetGuid("RibbonGroupUpdate").ToString());
            updateGroup.GroupText = ResourceHelper.GetString("strRibbonGroupUpdate");
            MenuEntry entry = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchUpdates"));
            entry.DocumentRelated = false;
            // Starts a new visual group. The status entry below does the same to split it from the
            // three search entries.
            entry.FirstInGroup = true;
            entry.Text = ResourceHelper.GetString("strPlugInMenuSearchUpdates");
            entry.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgUpdate16"), Color.Transparent);
            entry.ClickHandler = new MenuEntryClickEventHandler(OnSearchUpdates);
            menuEntries.Add(entry);
            updateGroup.MenuEntries.Add(entry);
            MenuEntry entry2 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchAddOns"));
            entry2.DocumentRelated = false;
            entry2.FirstInGroup = false;
            entry2.Text = ResourceHelper.GetString("strPlugInMenuSearchAddOns");
            entry2.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgAddOn16"), Color.Transparent);
            entry2.ClickHandler = new MenuEntryClickEventHandler(OnSearchAddOns);
            menuEntries.Add(entry2);
            updateGroup.MenuEntries.Add(entry2);
            MenuEntry entry3 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSearchPlugIns"));
            entry3.DocumentRelated = false;
            entry3.FirstInGroup = false;
            entry3.Text = ResourceHelper.GetString("strPlugInMenuSearchPlugIns");
            entry3.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgPlugIn16"), Color.Transparent);
            entry3.ClickHandler = new MenuEntryClickEventHandler(OnSearchPlugIns);
            menuEntries.Add(entry3);
            updateGroup.MenuEntries.Add(entry3);
            MenuEntry entry4 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuStatus"));
            entry4.DocumentRelated = false;
            entry4.FirstInGroup = true;
            entry4.Text = ResourceHelper.GetString("strPlugInMenuStatus");
            entry4.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgUpdate16"), Color.Transparent);
            entry4.ClickHandler = new MenuEntryClickEventHandler(OnShowStatus);
            menuEntries.Add(entry4);
            updateGroup.MenuEntries.Add(entry4);
            ribbonTabData.Groups.Add(updateGroup);
            RibbonGroupData miscGroup = new RibbonGroupData(ResourceHelper.GetGuid("RibbonGroupMisc").ToString());
            miscGroup.GroupText = ResourceHelper.GetString("strRibbonGroupMisc");
            MenuEntry entry5 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuNews"));
            entry5.DocumentRelated = false;
            entry5.FirstInGroup = false;
            entry5.Text = ResourceHelper.GetString("strPlugInMenuNews");
            entry5.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgNews"), Color.Transparent);
            entry5.ClickHandler = new MenuEntryClickEventHandler(OnShowNews);
            menuEntries.Add(entry5);
            miscGroup.MenuEntries.Add(entry5);
            // The link entries are optional. Each is added only when both its label and its URL
            // read as non-empty. An exception is logged and skipped, so any entries added before
            // it stay in the group.
            try
            {
                VersionResources.ReadOpen();
                // Stays true until the first link entry is added. That makes whichever link comes
                // first open a new group, even when earlier links are missing.
                bool firstInGroup = true;
                this._homepageUrl = VersionResources.ReadValue<string>("strUpdateMenuHomepageURL", string.Empty);
                string homepageText = VersionResources.ReadValue<string>("strUpdateMenuHomepage", string.Empty);
                if (!string.IsNullOrEmpty(homepageText) && !string.IsNullOrEmpty(this._homepageUrl))
                {
                    MenuEntry entry6 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuHomepage"));
                    entry6.DocumentRelated = false;
                    // The homepage is always first when present, so it can set this directly.
                    entry6.FirstInGroup = true;
                    entry6.Text = homepageText;
                    entry6.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgHomepage"), Color.Transparent);
                    entry6.ClickHandler = new MenuEntryClickEventHandler(this.OnHomepage);
                    menuEntries.Add(entry6);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(entry6);
                }
                this._productsUrl = VersionResources.ReadValue<string>("strUpdateMenuProductsURL", string.Empty);
                string productsText = VersionResources.ReadValue<string>("strUpdateMenuProducts", string.Empty);
                if (!string.IsNullOrEmpty(productsText) && !string.IsNullOrEmpty(this._productsUrl))
                {
                    MenuEntry entry7 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuProducts"));
                    entry7.DocumentRelated = false;
                    entry7.FirstInGroup = firstInGroup;
                    entry7.Text = productsText;
                    entry7.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgProducts"), Color.Transparent);
                    entry7.ClickHandler = new MenuEntryClickEventHandler(this.OnProducts);
                    menuEntries.Add(entry7);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(entry7);
                }
                this._supportUrl = VersionResources.ReadValue<string>("strUpdateMenuSupportURL", string.Empty);
                if (!string.IsNullOrEmpty(VersionResources.ReadValue<string>("strUpdateMenuSupport", string.Empty)) && !string.IsNullOrEmpty(this._supportUrl))
                {
                    MenuEntry entry8 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuSupport"));
                    entry8.DocumentRelated = false;
                    entry8.FirstInGroup = firstInGroup;
                    // Only the resource value is tested for emptiness. The text shown comes from
                    // the plug-in's own strings. The newsletter entry below works the same way.
                    entry8.Text = ResourceHelper.GetString("strPlugInMenuSupport");
                    entry8.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgSupport"), Color.Transparent);
                    entry8.ClickHandler = new MenuEntryClickEventHandler(this.OnSupport);
                    menuEntries.Add(entry8);
                    firstInGroup = false;
                    miscGroup.MenuEntries.Add(entry8);
                }
                this._newsletterUrl = VersionResources.ReadValue<string>("strUpdateMenuNewsletterURL", string.Empty);
                if (!string.IsNullOrEmpty(VersionResources.ReadValue<string>("strUpdateMenuNewsletter", string.Empty)) && !string.IsNullOrEmpty(this._newsletterUrl))
                {
                    MenuEntry entry9 = new MenuEntry(ResourceHelper.GetGuid("PlugInMenuNewsletter"));
                    entry9.DocumentRelated = false;
                    entry9.FirstInGroup = firstInGroup;
                    entry9.Text = ResourceHelper.GetString("strPlugInMenuNewsletter");
                    entry9.ImageIndex = icons.Images.Add(ResourceHelper.LoadBitmap("imgNewsletter"), Color.Transparent);
                    entry9.ClickHandler = new MenuEntryClickEventHandler(this.OnNewsletter);
                    menuEntries.Add(entry9);
                    // firstInGroup is not reset here because this is the last link entry.
                    miscGroup.MenuEntries.Add(entry9);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception);
            }
            finally
            {
                // Runs even when reading fails, so each ReadOpen is matched by a ReadClose.
                VersionResources.ReadClose();
            }
            // Added after the optional links so the group holds whatever succeeded. With no links
            // it still holds the news entry.
            ribbonTabData.Groups.Add(miscGroup);
            plugInHost.PlugInMenubarAddMenuEntries(ResourceHelper.GetGuid("PlugInMenu"), icons, menuEntries);
            plugInHost.AddRibbonTabWithGroupsAndTools(ribbonTabData);
        }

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

        /// <summary>
        /// The false argument is passed through to Updater.ShowNews unchanged.
        /// </summary>
        private static void OnShowNews(IView view, Guid entryID, bool isChecked)
        {
            Updater.ShowNews(false);
        }

        /// <summary>
        /// Each link handler uses the URL stored in Initialize. The entry exists only when that URL
        /// was non-empty.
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
        /// Starts the URL as a file name. On .NET Framework UseShellExecute defaults to true, so
        /// the shell opens the URL in the default browser. Failures are only logged, and the user
        /// sees nothing.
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
                // There is no instance in a static method, so null is passed as the logging
                // source.
                Logging.Log(null, exception);
            }
        }

        /// <summary>
        /// Nothing to release. The host owns the menu and ribbon data after Initialize.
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
