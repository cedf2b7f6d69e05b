/*
 * Checks what plug-ins register with the main window. RegisteredEntries reads every registered
 * entry from the window's fields and wraps each handler so a call records its key. The first test
 * then looks up each key's tool in the toolbars, menus and ribbon with Placed and raises the
 * window's tool-click handler for it. An entry that has a handler must record its key. Every
 * wrapper is undone in the finally block. The other tests follow nested menu paths by key and
 * drive the roof category's tools down to a rectangle roof and the report menus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;
using Xunit;
using ToolClickEventHandler = Brivelin.CyCore.PlugIn.ToolClickEventHandler;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    /// <summary>What the plug-ins register is in the main window, and a click on it reaches its handler.</summary>
    [Collection("Program")]
    public class EntriesTests
    {
        private readonly ProgramFixture m_program;

        public EntriesTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void EveryEntryOfEveryLoadedPlugInIsInTheWindowAndItsClickReachesItsHandler()
        {
            // A load error from a "Brivelin.PlugIns." source fails the test unless it is an
            // InvalidHostAppException.
            Assert.DoesNotContain(Application.PlugInLoadErrors, e => e.Source.StartsWith("Brivelin.PlugIns.") && !(e.Error is InvalidHostAppException));
            m_program.NewDocument();
            var reached = new List<string>();
            var undo = new List<Action>();
            try
            {
                // Wrapping happens while the entries are gathered, so this call stays inside the
                // try: the undo list restores whatever was wrapped even if gathering throws
                // midway.
                List<KeyValuePair<string, bool>> entries = RegisteredEntries(reached, undo);
                // This lower bound makes an empty or partly read registration fail, instead of
                // letting the loop pass with nothing to check.
                Assert.True(entries.Count > 200);
                foreach (KeyValuePair<string, bool> entry in entries)
                {
                    ToolBase tool = Placed(entry.Key);
                    Assert.True(tool != null, entry.Key + " is in no toolbar, menu or ribbon group of the window");
                    // Cleared for each entry, so only this click's records count.
                    reached.Clear();
                    // Calls the window's tool-click handler with the manager as sender and the
                    // found tool in the event arguments, as a click on it would.
                    Dialogs.Answer(() => ProgramFixture.Invoke(m_program.Window, "ultraToolbarsManager1_ToolClick", Manager, new ToolClickEventArgs(tool, null)), null);
                    // Ends any tool the click started, so the next entry begins with an empty
                    // stack. The ?. allows the case where no document is active.
                    Application.ActiveDocument?.ToolStack.AbortAllTools();
                    // Entries registered without a handler (Value false) only have to be placed.
                    Assert.True(!entry.Value || reached.Contains(entry.Key), entry.Key + " (" + tool.SharedProps.Caption + ") does not reach its handler");
                }
            }
            finally
            {
                undo.ForEach(a => a());
            }
        }

        [Fact]
        public void AnEntryInANestedMenuReachesItsHandlerByInvokeAndByARealClick()
        {
            m_program.NewDocument();
            // Each path holds the field of the entry dictionary, the plug-in's type name, the
            // MainMenubar item and then the nested menu keys, in that order.
            var nested = new[]
            {
                new[] { "_fileMenuPlugInEntries", "DxfImport", "FileMenu", "FileImport" },
                new[] { "_outputMenuPlugInEntries", "DxfExport", "OutputMenu", "2DFormats" },
                new[] { "_outputMenuPlugInEntries", "Quantities", "OutputMenu", "Reports", "Roombook" },
            };
            foreach (string[] path in nested)
            {
                var entries = (StringObjectDictionary)ProgramFixture.Field(m_program.Window, path[0]);
                PlugInMenuEntry entry = entries.Select(p => p.Value).OfType<PlugInMenuEntry>().First(e => e.PlugIn.GetType().Name == path[1]);
                MenuEntryEventHandler handler = entry.EventHandler;
                int reached = 0;
                // A counter stands in for the real handler, so no import, export or report
                // actually runs.
                entry.EventHandler = (view, key) => reached++;
                try
                {
                    m_program.Click(entry.Key);
                    Assert.Equal(1, reached);

                    // The user clicks the entry's item in the menus down to it.
                    ToolStripItem item = Manager.Toolbars["MainMenubar"].ToolStrip.Items[path[2]];
                    // Skip(3) drops the field, the type name and the top item. For Quantities the
                    // path is OutputMenu, Reports, Roombook, then the entry's own key.
                    foreach (string key in path.Skip(3).Concat(new[] { entry.Key }))
                    {
                        item = ((ToolStripMenuItem)item).DropDownItems[key];
                    }
                    item.PerformClick();
                    Assert.Equal(2, reached);
                }
                finally
                {
                    // Puts the original handler back even when an assertion failed.
                    entry.EventHandler = handler;
                }
            }
        }

        [Fact]
        public void TheRectangleHowToolOfTheRoofInsertIsClickedOnTheHowBarAndInsertsARoofAfterItsDialog()
        {
            Document document = m_program.NewDocument();

            DrawRoof();

            // The extended roof, as 002's RoofConsEx answers the roof tool's request for it.
            Assert.Single(Objects(document, "BaseRoofShapeEx"));
        }

        [Fact]
        public void TheModelAndStatisticsEntriesAreMenusOfThePlugInMenuBarAndOpenTheirReportDialogs()
        {
            m_program.NewDocument();
            DrawRoof();
            foreach (string menu in new[] { "Model", "Statistics" })
            {
                // Exactly one PlugInMenubar item must carry the menu's text, and it must be a
                // drop-down item.
                var item = (ToolStripDropDownItem)Manager.Toolbars["PlugInMenubar"].ToolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == menu);
                ToolStripItem entry = Assert.Single(item.DropDownItems.Cast<ToolStripItem>());

                // Answer returns the dialogs that were shown; the null answer handler is passed on
                // to Answer unchanged.
                List<string> shown = Dialogs.Answer(entry.PerformClick, null);

                // On failure, the message names every dialog that was shown.
                Assert.True(shown.Count == 1, menu + ": " + string.Join(", ", shown));
            }
        }

        /// <summary>A roof over two corners, from the roof category's rectangle how-tool (the third level: roof insert, insert roof, rectangle).</summary>
        private void DrawRoof()
        {
            // The RoofConstruction plug-in must own exactly one category in the window's
            // m_categories.
            CategoryToolsData category = ((IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>()
                .Single(c => c.CategoryPlugIn != null && c.CategoryPlugIn.GetType().Name == "RoofConstruction");
            ToolsData insert = category.CategoryTools[0];
            // Four clicks step down one level each: the category, its first tool, that tool's
            // first sub-tool and then that sub-tool's first tool.
            m_program.Click(category.CategoryID.ToString());
            m_program.Click(insert.ToolID.ToString());
            m_program.Click(insert.SubOrHowTools[0].ToolID.ToString());
            m_program.Click(insert.SubOrHowTools[0].SubOrHowTools[0].ToolID.ToString());
            // The top of the tool stack must then be the rectangle roof tool.
            Assert.Equal("RoofToolRect", Application.ActiveDocument.ToolStack.Peek().GetType().Name);
            Dialogs.Answer(() =>
            {
                // The corners (0, 0) and (10, 6) span the roof. The dialog that opens is answered
                // with OK.
                m_program.HandPoint(0, 0);
                m_program.HandPoint(10, 6);
            }, form => DialogResult.OK);
        }

        private static IEnumerable<IBaseObject> Objects(Document document, string typeName)
        {
            // Collects the objects reachable from the document group and from the foil shell.
            // Distinct keeps objects reached from both only once, then the runtime type name
            // filters them.
            return new IBaseObject[] { document.DocumentGroup, document.FoilShell }.SelectMany(document.GetAllObjects).Distinct().Where(o => o.GetType().Name == typeName);
        }

        private UltraToolbarsManager Manager
        {
            get { return (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis"); }
        }

        /// <summary>The instance of a key on a toolbar, in a menu (at any depth) or in a ribbon group of the window.</summary>
        private ToolBase Placed(string key)
        {
            // The search starts from the tools of every toolbar and of every ribbon group on every
            // tab.
            IEnumerable<ToolBase> places = Manager.Toolbars.Cast<UltraToolbar>().SelectMany(t => t.Tools.Cast<ToolBase>())
                .Concat(Manager.Ribbon.Tabs.Cast<RibbonTab>().SelectMany(t => t.Groups.Cast<RibbonGroup>()).SelectMany(g => g.Tools.Cast<ToolBase>()));
            var seen = new HashSet<string>();
            var open = new Queue<ToolBase>(places);
            // A breadth-first search, so a match at a shallower depth is found first. Popup menus
            // are expanded only once per key, so a menu reached from several places, or containing
            // itself, cannot loop.
            while (open.Count > 0)
            {
                ToolBase tool = open.Dequeue();
                if (tool.Key == key)
                {
                    return tool;
                }
                if (tool is PopupMenuTool menu && seen.Add(menu.Key))
                {
                    foreach (ToolBase inner in menu.Tools)
                    {
                        open.Enqueue(inner);
                    }
                }
            }
            // Null means the key is nowhere in the window; the caller asserts on this.
            return null;
        }

        /// <summary>
        /// What the plug-ins registered with the window, in the order a user reaches it (a category before its
        /// tools): each entry's tool key and whether it has a handler. Each handler is wrapped so that a call
        /// records the key; undo restores them.
        /// </summary>
        private List<KeyValuePair<string, bool>> RegisteredEntries(List<string> reached, List<Action> undo)
        {
            var entries = new List<KeyValuePair<string, bool>>();
            // Without this set, a tool reached twice would be wrapped twice: the second wrapper
            // would capture the first, and the undo list, run in order, would leave the first
            // wrapper in place. A tool reached twice still adds a second entry.
            var wrapped = new HashSet<ToolsData>();
            void AddTool(ToolsData tool)
            {
                ToolClickEventHandler handler = tool.ToolClickHandler;
                entries.Add(new KeyValuePair<string, bool>(tool.ToolID.ToString(), handler != null));
                if (handler != null && wrapped.Add(tool))
                {
                    // The wrapper records the key and then calls the handler captured above, so
                    // the original behaviour still runs.
                    tool.ToolClickHandler = (view, id) => { reached.Add(tool.ToolID.ToString()); handler(view, id); };
                    undo.Add(() => tool.ToolClickHandler = handler);
                }
                (tool.SubOrHowTools ?? new ToolsDataList()).ForEach(AddTool);
            }
            foreach (CategoryToolsData category in ((IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values)
            {
                // Categories are buttons without handlers, so they only have to be placed.
                entries.Add(new KeyValuePair<string, bool>(category.CategoryID.ToString(), false));
                category.CategoryTools.ForEach(AddTool);
            }
            ((List<KeyValuePair<string, ToolsData>>)ProgramFixture.Field(m_program.Window, "m_ToolStateToolCollection")).ForEach(p => AddTool(p.Value));
            // The modification toolbar's categories (a category's button before its tools).
            foreach (object category in (IEnumerable)ProgramFixture.Field(m_program.Window, "_toolsMap"))
            {
                // Each _toolsMap item is read through its Key and Value properties. The key's
                // ToolBase supplies the button key, and the value pairs each button with its
                // ToolsData.
                entries.Add(new KeyValuePair<string, bool>(((ToolBase)category.GetType().GetProperty("Key").GetValue(category)).Key, false));
                ((IEnumerable<KeyValuePair<ToolBase, ToolsData>>)category.GetType().GetProperty("Value").GetValue(category)).ToList().ForEach(p => AddTool(p.Value));
            }
            // The ?. and ?? let a menu field without a dictionary count as empty.
            foreach (string field in new[] { "_fileMenuPlugInEntries", "_viewMenuPlugInEntries", "_settingsMenuPlugInEntries", "_outputMenuPlugInEntries", "_helpMenuPlugInEntries" })
            {
                foreach (PlugInMenuEntry entry in ((StringObjectDictionary)ProgramFixture.Field(m_program.Window, field))?.Select(p => p.Value).OfType<PlugInMenuEntry>() ?? Enumerable.Empty<PlugInMenuEntry>())
                {
                    MenuEntryEventHandler handler = entry.EventHandler;
                    // Plug-in menu entries are always recorded as having a handler, so each one
                    // must be reached.
                    entries.Add(new KeyValuePair<string, bool>(entry.Key, true));
                    entry.EventHandler = (view, key) => { reached.Add(entry.Key); handler(view, key); };
                    undo.Add(() => entry.EventHandler = handler);
                }
            }
            // Each m_MenuAllData item is read through its menuID and toolMenuEntryMap fields. The
            // menu itself is recorded without a handler, and each entry is recorded with or
            // without one.
            foreach (object menu in (IEnumerable)ProgramFixture.Field(m_program.Window, "m_MenuAllData"))
            {
                entries.Add(new KeyValuePair<string, bool>(menu.GetType().GetField("menuID").GetValue(menu).ToString(), false));
                foreach (MenuEntry entry in ((IEnumerable<KeyValuePair<ToolBase, MenuEntry>>)menu.GetType().GetField("toolMenuEntryMap").GetValue(menu)).Select(p => p.Value))
                {
                    MenuEntryClickEventHandler handler = entry.ClickHandler;
                    entries.Add(new KeyValuePair<string, bool>(entry.EntryID.ToString(), handler != null));
                    if (handler != null)
                    {
                        entry.ClickHandler = (view, id, isChecked) => { reached.Add(entry.EntryID.ToString()); handler(view, id, isChecked); };
                        undo.Add(() => entry.ClickHandler = handler);
                    }
                }
            }
            return entries;
        }
    }
}
