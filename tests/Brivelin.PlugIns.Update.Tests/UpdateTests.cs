/*
 * Tests the update plug-in against update lists written to a temporary folder. UpdateMenuTests
 * runs in the shared program collection: it clicks the plug-in's menu entries in the real main
 * window and reads the rows of the list dialog each one opens. UpdateTests moves the user data
 * path and the version resources file into its own folder, then initialises UpdateManager. It
 * drives the manager directly, or the plug-in through a host that records menu entries. Both
 * classes point UpdateManager.Options.UpdateListLocation at a list from WriteList and, on dispose,
 * read an empty list through ForgetList before deleting the folder, so no items or news carry
 * over.
 */
using System;
using System.Reflection;
using Infragistics.Win.UltraWinToolbars;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using Brivelin.CyCore;
using System.Threading;
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyUtil.Update;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Update.Tests
{
    using Brivelin.ZenlaFen.Tests;

    /// <summary>The update menu as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class UpdateMenuTests : IDisposable
    {
        private readonly ProgramFixture _program;
        /// <summary>
        /// A unique folder for each test, since xUnit creates a new instance of the class for every
        /// test.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "UpdateMenuTests" + Guid.NewGuid().ToString("N"));

        public UpdateMenuTests(ProgramFixture program)
        {
            _program = program;
            // The window must exist first, because Click reads its menus and menu bar.
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            // The list's plug-in entry carries the installed version of the Update assembly, so
            // the plug-in row reads up to date.
            UpdateManager.Options.UpdateListLocation = UpdateTests.WriteList(_folder, typeof(Update).Assembly.GetName().Version.ToString());
        }

        public void Dispose()
        {
            // Empties the manager's items and news while the folder still exists; the folder goes
            // last.
            UpdateTests.ForgetList(_folder);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void MenuSearchesUpdatesAddOnsPlugInsAndShowsStatusAndNews()
        {
            string installed = typeof(Update).Assembly.GetName().Version.ToString();
            Assert.Contains(Application.PlugIns, p => p is Update);
            Assert.NotNull(_program.Tool(ResourceHelper.GetGuid("PlugInMenuSearchUpdates").ToString()));

            Assert.Equal(new[] { "Program", typeof(UpdateManager).Assembly.GetName().Version.ToString(), "99.0.0.0", "Newer version available" }, Click("PlugInMenuSearchUpdates").Single());
            // An add-on that is not installed shows '-' as its installed version and counts as
            // available.
            Assert.Equal(new[] { "Add-on", "-", "1.0", "Available" }, Click("PlugInMenuSearchAddOns").Single());
            Assert.Equal(new[] { "Update plug-in", installed, installed, "Up to date" }, Click("PlugInMenuSearchPlugIns").Single());
            // One status row for each item in the list: program, plug-in and add-on.
            Assert.Equal(3, Click("PlugInMenuStatus").Count);
            // Column 1 holds the title; the news comes newest first, the reverse of its order in
            // the list.
            Assert.Equal(new[] { "New release", "Old news" }, Click("PlugInMenuNews").Select(r => r[1]));
            // After the news is shown, NewsAvailable is cleared and the newest news date is
            // written into the user config file.
            Assert.False(UpdateManager.NewsAvailable);
            Assert.Contains("2026-12-01", File.ReadAllText(Path.Combine(GlobalConfig.UserDataPath, "UserConfig.xml")));
        }

        /// <summary>
        /// Runs the entry of the plug-in's menu in the main window as the window does on a click (its
        /// handler with the entry's id); returns the rows of the dialog it opens.
        /// </summary>
        private List<string[]> Click(string entry)
        {
            // The plug-in menu is found by reflection in the window's private m_MenuAllData, by
            // matching its menuID field.
            Guid menuID = ResourceHelper.GetGuid("PlugInMenu");
            object menu = ((System.Collections.IEnumerable)ProgramFixture.Field(_program.Window, "m_MenuAllData")).Cast<object>()
                .Single(m => (Guid)m.GetType().GetField("menuID").GetValue(m) == menuID);
            // toolMenuEntryMap pairs each tool with its MenuEntry. The tool whose entry ID equals
            // the entry's resource GUID is the one clicked. Single throws if none or several
            // match.
            var tool = (ToolBase)((System.Collections.IEnumerable)menu.GetType().GetField("toolMenuEntryMap").GetValue(menu)).Cast<object>()
                .Where(pair => ((MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).EntryID == ResourceHelper.GetGuid(entry))
                .Select(pair => pair.GetType().GetProperty("Key").GetValue(pair)).Single();
            // The entry as the user clicks it: in the drop-down of the menu on the plug-in menu bar.
            var menuBar = (UltraToolbar)ProgramFixture.Field(_program.Window, "_plugInMenuBar");
            // The item's Tag holds the plug-in menu's popup tool from the menu bar. entryItem sits
            // in its drop-down, so the sender handed to ItemClicked has a parent item carrying
            // that tool.
            var menuItem = new System.Windows.Forms.ToolStripMenuItem { Tag = menuBar.Tools[menuID.ToString()] };
            var entryItem = new System.Windows.Forms.ToolStripMenuItem();
            menuItem.DropDownItems.Add(entryItem);
            // ItemClicked is non-public, so it is reached by reflection and invoked on the popup's
            // own tool with the same key.
            MethodInfo clicked = typeof(ToolBase).GetMethod("ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            return UpdateTests.Rows(() => clicked.Invoke(((PopupMenuTool)menuItem.Tag).Tools[tool.Key], new object[] { entryItem, null }));
        }
    }

    /// <summary>
    /// Tests UpdateManager and the plug-in's link entries with no main window, against the user
    /// data and version resources redirected into a temporary folder.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "UpdateTests" + Guid.NewGuid().ToString("N"));
        private readonly string _installed = typeof(Update).Assembly.GetName().Version.ToString();

        public UpdateTests()
        {
            Directory.CreateDirectory(_folder);
            // Takes the quit that a main window closed before (Application.Exit) left for the next message loop.
            System.Windows.Forms.Application.DoEvents();
            // The user data path is saved before it is redirected and restored in Dispose; the
            // version resources file moves into the folder as well, and Initialize runs only after
            // both redirects.
            _userDataPath = GlobalConfig.UserDataPath;
            GlobalConfig.UserDataPath = _folder;
            VersionResources.FileName = Path.Combine(_folder, "VersionResources.resx");
            UpdateManager.Initialize();
            // Each test starts from the standard list with the installed plug-in version.
            UpdateManager.Options.UpdateListLocation = WriteList(_folder, _installed);
        }

        private readonly string _userDataPath;

        /// <summary>Reads an empty list, so that no news or updates of a test stay for the next program start.</summary>
        internal static void ForgetList(string folder)
        {
            string path = Path.Combine(folder, "Empty.xml");
            // An empty list: reading it replaces the manager's items and news with none.
            File.WriteAllText(path, "<UpdateList/>");
            UpdateManager.Options.UpdateListLocation = path;
            UpdateManager.CheckForUpdates(true);
            // Clearing the location afterwards leaves the manager with no list at all.
            UpdateManager.Options.UpdateListLocation = string.Empty;
        }

        public void Dispose()
        {
            // Empty.xml is written inside the folder, so ForgetList must run before the folder is
            // deleted, and also before the user data path is restored.
            ForgetList(_folder);
            GlobalConfig.UserDataPath = _userDataPath;
            VersionResources.FileName = null;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void LinkEntriesAppearOnlyWithTheirAddressAndOpenIt()
        {
            string marker = Path.Combine(_folder, "opened");
            // The homepage address is a shell script that writes the marker file, so opening the
            // link can be seen on disk; chmod makes it executable.
            string homepage = WriteFile("homepage.sh", "#!/bin/sh\necho opened > '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + homepage).WaitForExit();
            using (var writer = new ResXResourceWriter(VersionResources.FileName))
            {
                // Homepage gets both text and URL, Products text only, and the support entry a URL
                // only.
                writer.AddResource("strUpdateMenuHomepage", "Homepage");
                writer.AddResource("strUpdateMenuHomepageURL", homepage);
                writer.AddResource("strUpdateMenuProducts", "Products");
                writer.AddResource("strUpdateMenuSupportURL", "http://support.invalid/");
            }
            Dictionary<string, MenuEntry> entries = InitializePlugIn();

            // Only an entry with both its text and its address appears; entries are keyed by their
            // text.
            Assert.True(entries.ContainsKey("Homepage"));
            Assert.False(entries.ContainsKey("Products"));
            Assert.False(entries.ContainsKey("strPlugInMenuSupport"));
            Assert.False(entries.ContainsKey("strPlugInMenuNewsletter"));
            // The handler opens the address, which runs the script without being awaited.
            entries["Homepage"].ClickHandler(null, entries["Homepage"].EntryID, false);
            // Polls up to 100 times 50 ms, five seconds in all, for the marker.
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(50);
            Assert.True(File.Exists(marker));
        }

        [Fact]
        public void VersionsAreComparedAndBadListsAreRefused()
        {
            Assert.True(UpdateManager.CheckForUpdates(true));
            Assert.Equal(new[] { true, false, true }, UpdateManager.Items.Select(i => i.IsNewer));
            Assert.True(UpdateManager.NewsAvailable);

            UpdateManager.Options.UpdateListLocation = WriteFile("Bad.xml", "<UpdateList><Unknown name='x' version='1.0'/></UpdateList>");
            // A list with an unknown element is refused: the check returns false and LastError
            // names the element.
            Assert.False(UpdateManager.CheckForUpdates(true));
            Assert.Contains("Unknown", UpdateManager.LastError);
            // The three items of the last good list stay in place.
            Assert.Equal(3, UpdateManager.Items.Count);

            UpdateManager.Options.UpdateListLocation = WriteFile("Older.xml", "<UpdateList><PlugIn name='Brivelin.PlugIns.Update' version='0.0'/><Update name='Brivelin.Core' version='1.2.3'/></UpdateList>");
            Assert.True(UpdateManager.CheckForUpdates(true));
            // The plug-in at version 0.0 is older than installed, so not newer; the Core update at
            // 1.2.3 is reported newer.
            Assert.Equal(new[] { false, true }, UpdateManager.Items.Select(i => i.IsNewer));

            UpdateManager.Options.UpdateListLocation = string.Empty;
            // With no list location, updates are not available and a check returns false.
            Assert.False(UpdateManager.IsAvailable);
            Assert.False(UpdateManager.CheckForUpdates(true));
        }

        /// <summary>An update list with a newer program, the installed plug-in's own version, an add-on not installed and two news.</summary>
        internal static string WriteList(string folder, string installed)
        {
            // Always the same file name, so a second call for the same folder overwrites the list.
            string path = Path.Combine(folder, "UpdateList.xml");
            // The two news items are listed oldest first, which lets the menu test see them come
            // back newest first.
            File.WriteAllText(path,
                "<UpdateList>" +
                "<Update name='Brivelin.Core' version='99.0.0.0' text='Program'/>" +
                "<PlugIn name='Brivelin.PlugIns.Update' version='" + installed + "' text='Update plug-in'/>" +
                "<AddOn name='NotInstalledAddOn' version='1.0' text='Add-on'/>" +
                "<News date='2026-11-30' title='Old news'>a</News><News date='2026-12-01' title='New release'>b</News>" +
                "</UpdateList>");
            return path;
        }

        private string WriteFile(string name, string text)
        {
            // Writes the text into the test folder, replacing any file of that name, and returns
            // its path.
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Initializes the plug-in with a host that records the menu entries; keyed by their text.</summary>
        private static Dictionary<string, MenuEntry> InitializePlugIn()
        {
            var host = new RecordingHost();
            // Only the menu entries the plug-in adds are recorded; ToDictionary throws if two
            // entries share a text.
            new Update().Initialize(host);
            return host.Entries.ToDictionary(e => e.Text);
        }

        /// <summary>Runs the action and answers the dialog it opens; returns the dialog's rows.</summary>
        internal static List<string[]> Rows(Action action)
        {
            var rows = new List<string[]>();
            // A Windows Forms timer ticks on the UI thread; the modal dialog's own message loop
            // keeps it ticking while action is blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Takes the newest visible modal form that holds a ListView; until one is open, a
                // tick does nothing and waits for the next one.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f.Controls.OfType<ListView>().Any());
                if (dialog == null)
                    return;
                // Stopped before reading, so no later tick can read or close another dialog.
                timer.Stop();
                ListView list = dialog.Controls.OfType<ListView>().Single();
                // Each item becomes an array of its sub-item texts, the first being the item's own
                // text.
                rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray()));
                // Setting DialogResult on a modal form closes it, and action then returns.
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposed even if action throws; if no dialog ever opened, the rows stay empty.
                timer.Dispose();
            }
            return rows;
        }

        /// <summary>Until the program's fixture exists: a host that records the menu entries a plug-in adds.</summary>
        private class RecordingHost : IPlugInHost
        {
            /// <summary>
            /// Filled only by PlugInMenubarAddMenuEntries; every other host call does nothing, and
            /// GetHelpFilePath returns null.
            /// </summary>
            public readonly List<MenuEntry> Entries = new List<MenuEntry>();

            /// <summary>
            /// This host never raises the event.
            /// </summary>
            public event ApplicationClosingEventHandler ApplicationClosing;

            public void PlugInMenubarAddMenuEntries(Guid menuID, ImageList entryImages, MenuEntryList menuEntryList) { Entries.AddRange(menuEntryList); }
            public void PlugInMenubarAddMenu(Guid menuID, string menuText, Image menuImage, string ribbonTabKey, string ribbonGroupKey) { }
            public void AddRibbonTabWithGroupsAndTools(RibbonTabData ribbonTabData) { }
            public void CategoryAddTools(CategoryToolsData categoryToolData, ApplicationRibbonTabs ribbonTab, string ribbonGroupKey) { }
            public void CategoryAddTool(Guid categoryID, Guid parentToolID, ImageList toolImages, ToolsData toolData, ApplicationRibbonTabs ribbon, string ribbonGroupKey) { }
            public void CategoryUpdateTool(ToolsData toolsData) { }
            public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup) { }
            public void ToolbarAddTools(ToolbarToolsData toolbarToolsData) { }
            public void QuickAccessToolBarAddExistingTools(Guid key) { }
            public void RibbonTabAddExistingTool(string toolKey, string ribbonTabKey, string ribbonGroupKey) { }
            public void RibbonTabAddTool(string categoryName, int categoryImageIndex, ImageList categoryImages, ToolsData tool, ApplicationRibbonTabs ribbon, string ribbonGroup, bool createSubMenu) { }
            public void RibbonToolAddPopupMenu(ImageList imageList, ToolsData tool, string parentToolId, bool cretaSubPopupMenus = false) { }
            public void RibbonTabAddGroup(string ribbonTabKey, RibbonGroupData newGroup, ImageList imageList) { }
            public void MenuAddEntry(PlugInMenuEntry menuEntry) { }
            public void AddToolboxItem(ToolboxItemData itemData) { }
            public void RegisterBaseObjectType(string category, Type objectType, string typeName, bool visible) { }
            public void RegisterBaseObjectType(Brivelin.CyAEC.BaseObjectCategory category, Type objectType, string typeName, bool visible) { }
            public void RegisterBasePropertiesObject(object properties) { }
            public string GetHelpFilePath(string helpFileName) { return null; }
        }
    }
}
