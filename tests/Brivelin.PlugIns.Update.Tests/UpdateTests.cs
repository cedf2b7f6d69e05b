using System;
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

namespace Brivelin.PlugIns.Update.Tests
{
    public class UpdateTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "UpdateTests" + Guid.NewGuid().ToString("N"));
        private readonly string _installed = typeof(Update).Assembly.GetName().Version.ToString();

        public UpdateTests()
        {
            Directory.CreateDirectory(_folder);
            GlobalConfig.UserDataPath = _folder;
            VersionResources.FileName = Path.Combine(_folder, "VersionResources.resx");
            UpdateManager.Initialize();
            UpdateManager.Options.UpdateListLocation = WriteFile("UpdateList.xml",
                "<UpdateList>" +
                "<Update name='Brivelin.Core' version='99.0.0.0' text='Program'/>" +
                "<PlugIn name='Brivelin.PlugIns.Update' version='" + _installed + "' text='Update plug-in'/>" +
                "<AddOn name='NotInstalledAddOn' version='1.0' text='Add-on'/>" +
                "<News date='2026-11-30' title='Old news'>a</News><News date='2026-12-01' title='New release'>b</News>" +
                "</UpdateList>");
        }

        public void Dispose()
        {
            VersionResources.FileName = null;
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void MenuSearchesUpdatesAddOnsPlugInsAndShowsStatusAndNews()
        {
            Dictionary<string, MenuEntry> entries = InitializePlugIn();

            Assert.Equal(new[] { "Program", typeof(UpdateManager).Assembly.GetName().Version.ToString(), "99.0.0.0", "Newer version available" }, Click(entries["strPlugInMenuSearchUpdates"]).Single());
            Assert.Equal(new[] { "Add-on", "-", "1.0", "Available" }, Click(entries["strPlugInMenuSearchAddOns"]).Single());
            Assert.Equal(new[] { "Update plug-in", _installed, _installed, "Up to date" }, Click(entries["strPlugInMenuSearchPlugIns"]).Single());
            Assert.Equal(3, Click(entries["strPlugInMenuStatus"]).Count);
            Assert.Equal(new[] { "New release", "Old news" }, Click(entries["strPlugInMenuNews"]).Select(r => r[1]));
            Assert.False(UpdateManager.NewsAvailable);
            Assert.Contains("2026-12-01", File.ReadAllText(Path.Combine(_folder, "UserConfig.xml")));
        }

        [Fact]
        public void LinkEntriesAppearOnlyWithTheirAddressAndOpenIt()
        {
            string marker = Path.Combine(_folder, "opened");
            string homepage = WriteFile("homepage.sh", "#!/bin/sh\necho opened > '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + homepage).WaitForExit();
            using (var writer = new ResXResourceWriter(VersionResources.FileName))
            {
                writer.AddResource("strUpdateMenuHomepage", "Homepage");
                writer.AddResource("strUpdateMenuHomepageURL", homepage);
                writer.AddResource("strUpdateMenuProducts", "Products");
                writer.AddResource("strUpdateMenuSupportURL", "http://support.invalid/");
            }
            Dictionary<string, MenuEntry> entries = InitializePlugIn();

            Assert.True(entries.ContainsKey("Homepage"));
            Assert.False(entries.ContainsKey("Products"));
            Assert.False(entries.ContainsKey("strPlugInMenuSupport"));
            Assert.False(entries.ContainsKey("strPlugInMenuNewsletter"));
            entries["Homepage"].ClickHandler(null, entries["Homepage"].EntryID, false);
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
            Assert.False(UpdateManager.CheckForUpdates(true));
            Assert.Contains("Unknown", UpdateManager.LastError);
            Assert.Equal(3, UpdateManager.Items.Count);

            UpdateManager.Options.UpdateListLocation = WriteFile("Older.xml", "<UpdateList><PlugIn name='Brivelin.PlugIns.Update' version='0.0'/><Update name='Brivelin.Core' version='1.2.3'/></UpdateList>");
            Assert.True(UpdateManager.CheckForUpdates(true));
            Assert.Equal(new[] { false, true }, UpdateManager.Items.Select(i => i.IsNewer));

            UpdateManager.Options.UpdateListLocation = string.Empty;
            Assert.False(UpdateManager.IsAvailable);
            Assert.False(UpdateManager.CheckForUpdates(true));
        }

        private string WriteFile(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Initializes the plug-in with a host that records the menu entries; keyed by their text.</summary>
        private static Dictionary<string, MenuEntry> InitializePlugIn()
        {
            var host = new RecordingHost();
            new Update().Initialize(host);
            return host.Entries.ToDictionary(e => e.Text);
        }

        /// <summary>Clicks the entry and answers the dialog it opens; returns the dialog's rows.</summary>
        private static List<string[]> Click(MenuEntry entry)
        {
            var rows = new List<string[]>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null)
                    return;
                timer.Stop();
                ListView list = dialog.Controls.OfType<ListView>().Single();
                rows.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray()));
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            entry.ClickHandler(null, entry.EntryID, false);
            timer.Dispose();
            return rows;
        }

        /// <summary>Until the program's fixture exists: a host that records the menu entries a plug-in adds.</summary>
        private class RecordingHost : IPlugInHost
        {
            public readonly List<MenuEntry> Entries = new List<MenuEntry>();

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
            public void RegisterBasePropertiesObject(object properties) { }
            public string GetHelpFilePath(string helpFileName) { return null; }
        }
    }
}
