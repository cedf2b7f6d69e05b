/*
 * Tests of the main window's behaviour, all run against the one program window of the "Program"
 * collection. They cover a plug-in tool reaching its click handler and a throwing handler being
 * reported in a dialog, tools added to a ribbon group their tab lacks, and the toolbar layout and
 * interface choice surviving ReopenWindow. They also cover the language menu writing the registry,
 * a library file handed over by a posted window message, and the handler for an unhandled thread
 * exception. Several tests reach private members of MDIParent by reflection. Dialogs.Answer
 * answers each dialog a step opens and returns one entry for each dialog shown. Tests that change
 * shared state, such as a toolbar's visibility, the registry or folders beside the executable, set
 * it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.CyUtil.Win32;
using Brivelin.CyVisu.Public;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another and hands them the collection's
    /// shared fixture, so these tests never drive the window at the same time.
    /// </summary>
    [Collection("Program")]
    public class MiscTests
    {
        private readonly ProgramFixture m_program;

        public MiscTests(ProgramFixture program)
        {
            m_program = program;
            // A previous test may have reopened the window, so each test first makes sure one is
            // open.
            m_program.EnsureWindow();
        }

        [Fact]
        public void APlugInToolReachesItsHandlerAndAHandlerThatThrowsIsReported()
        {
            Document document = m_program.NewDocument();
            // The Graphics2D plug-in's line tool: its handler starts the line tool in the active view.
            m_program.Click(Brivelin.PlugIns.Graphics2D.ResourceHelper.GetGuid("LineHow1").ToString());
            // The click has gone through the handler, which pushed a line tool on top of the
            // document's tool stack.
            Assert.IsType<Brivelin.PlugIns.Graphics2D.LineTool>(document.ToolStack.Peek());

            // No plug-in of the build has a handler that throws: a category of the test's own has one.
            var images = new ImageList();
            images.Images.Add(new System.Drawing.Bitmap(16, 16));
            // The category gets an image list holding one blank 16 by 16 image. DocumentRelated is
            // false, so it is registered without a document.
            var category = new CategoryToolsData(Guid.NewGuid()) { CategoryName = "Test", CategoryAndToolsImageList = images, DocumentRelated = false };
            var failing = new ToolsData(Guid.NewGuid()) { ToolName = "Fails", ToolType = ToolsData.TypeOfTool.Button, SubOrHowTools = new ToolsDataList(), ToolClickHandler = (v, g) => { throw new InvalidOperationException("broken"); } };
            category.CategoryTools.Add(failing);
            // With no ribbon tab and no group given, the category goes in only where the host puts
            // such tools.
            Application.PlugInHost.CategoryAddTools(category, ApplicationRibbonTabs.None, null);
            var shown = Dialogs.Answer(() => m_program.Click(failing.ToolID.ToString()), f => DialogResult.OK);

            // The exception is reported in exactly one dialog, and the window stays open
            // afterwards.
            Assert.Single(shown);
            Assert.True(m_program.Window.Visible);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void APopupToolWhoseSubToolHasToolsIsAddedForARibbonGroupThatItsTabLacksAndItsToolIsReached()
        {
            // A popup tool of a category, its popup sub tool and that one's tool, for a group that the Help tab does not have.
            var images = new ImageList();
            images.Images.Add(new System.Drawing.Bitmap(16, 16));
            var category = new CategoryToolsData(Guid.NewGuid()) { CategoryName = "Test", CategoryAndToolsImageList = images, DocumentRelated = false };
            int reached = 0;
            var leaf = new ToolsData(Guid.NewGuid()) { ToolName = "Leaf", ToolType = ToolsData.TypeOfTool.Button, ToolClickHandler = (v, g) => reached++ };
            var sub = new ToolsData(Guid.NewGuid()) { ToolName = "Sub", ToolType = ToolsData.TypeOfTool.PopupMenu, SubOrHowTools = new ToolsDataList { leaf } };
            category.CategoryTools.Add(new ToolsData(Guid.NewGuid()) { ToolName = "Popup", ToolType = ToolsData.TypeOfTool.PopupMenu, SubOrHowTools = new ToolsDataList { sub } });
            // The leaf lies two popup levels down, and "TestGroup" does not yet exist on the Help
            // tab.
            Application.PlugInHost.CategoryAddTools(category, ApplicationRibbonTabs.RibbonHelp, "TestGroup");

            // The sub tool's tool goes to the group (made for it) on the Help tab, and its click reaches its handler.
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            Assert.True(manager.Ribbon.Tabs["RibbonHelp"].Groups["TestGroup"].Tools.Exists(leaf.ToolID.ToString()));
            m_program.Click(leaf.ToolID.ToString());
            // The click reached the leaf's handler once.
            Assert.Equal(1, reached);
        }

        [Fact]
        public void TheToolbarLayoutIsRestoredAtTheNextStartAndRibbonAndToolbarsSwitch()
        {
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            manager.Toolbars["Window"].Visible = false;
            // Both changes are to be written when the window closes and read back when it reopens.
            manager.Toolbars["Standard"].DockedRow = 2;

            m_program.ReopenWindow();
            // The reopened window has its own toolbars manager, so it is fetched again before
            // checking.
            manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            Assert.False(manager.Toolbars["Window"].Visible);
            Assert.Equal(2, manager.Toolbars["Standard"].DockedRow);

            // View > User interface > Ribbon in the menu bar: the ribbon hides the toolbars and the menu bar.
            MenuItem(manager.Toolbars["MainMenubar"].ToolStrip, "ViewMenu", "UserInterface", "UIRibbon").PerformClick();
            Assert.True(manager.Ribbon.Visible);
            Assert.False(manager.Toolbars["MainMenubar"].ToolStrip.Visible);
            // The ribbon's application menu holds File and Settings, and the way back to the toolbars.
            var applicationMenu = (ToolStrip)manager.Ribbon.Control.Controls["ApplicationMenu"];
            Assert.True(applicationMenu.Visible);
            Assert.NotNull(MenuItem(applicationMenu, "ApplicationMenuButton", "FileMenu", "New"));
            Assert.NotNull(MenuItem(applicationMenu, "ApplicationMenuButton", "Settings", "AppSettings"));
            MenuItem(applicationMenu, "ApplicationMenuButton", "ViewMenu", "UserInterface", "UIToolBars").PerformClick();
            Assert.False(manager.Ribbon.Visible);
            Assert.True(manager.Toolbars["MainMenubar"].ToolStrip.Visible);
            // The Window toolbar is shown again so that later tests find the default layout.
            manager.Toolbars["Window"].Visible = true;
        }

        [Fact]
        public void TheUserInterfaceChosenIsShownAtTheNextStartWithOnlyItsEntryChecked()
        {
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            MenuItem(manager.Toolbars["MainMenubar"].ToolStrip, "ViewMenu", "UserInterface", "UIRibbon").PerformClick();
            // Restoring the ribbon shows it before the window opens: the start's dialogs come then, and are answered.
            Dialogs.Answer(() => m_program.ReopenWindow(), f => DialogResult.No);
            manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            // The state is read now, but it is asserted only after the toolbars are back and the
            // window has been reopened. That way a failing check still leaves the toolbars for the
            // tests that follow.
            bool ribbon = manager.Ribbon.Visible, ribbonChecked = ((StateButtonTool)manager.Tools["UIRibbon"]).Checked, toolbarsChecked = ((StateButtonTool)manager.Tools["UIToolBars"]).Checked;

            // Back to the toolbars, as the ribbon's application menu offers.
            if (manager.Ribbon.Visible)
            {
                MenuItem((ToolStrip)manager.Ribbon.Control.Controls["ApplicationMenu"], "ApplicationMenuButton", "ViewMenu", "UserInterface", "UIToolBars").PerformClick();
            }
            Dialogs.Answer(() => m_program.ReopenWindow(), f => DialogResult.No);
            manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            Assert.True(ribbon && ribbonChecked && !toolbarsChecked);
            Assert.False(manager.Ribbon.Visible);
            Assert.False(((StateButtonTool)manager.Tools["UIRibbon"]).Checked);
            Assert.True(((StateButtonTool)manager.Tools["UIToolBars"]).Checked);
        }

        /// <summary>The item of a strip reached through the keys of the menus down to it.</summary>
        private static ToolStripItem MenuItem(ToolStrip strip, params string[] keys)
        {
            // The first key is looked up in the strip, and each later key in the drop-down of the
            // item found before it. For example, "ViewMenu", "UserInterface", "UIRibbon" walks two
            // menus down. A missing last key gives null, while a missing middle key throws.
            ToolStripItem item = strip.Items[keys[0]];
            foreach (string key in keys.Skip(1))
            {
                item = ((ToolStripDropDownItem)item).DropDownItems[key];
            }
            return item;
        }

        [Fact]
        public void TheLanguageMenuWritesTheSettingAndAsksForARestart()
        {
            // The languages offered are the culture folders beside the running executable.
            string folder = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "en-US");
            // Creating a second culture folder beside "en-US" gives the menu two languages to
            // offer.
            string current = Path.Combine(Path.GetDirectoryName(folder), "fr-FR");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(current);
            try
            {
                // French is stored as the current language before the reopen, so switching to
                // "en-US" is a real change.
                RegistryAccess.SetStringRegistryValue("Language", "fr-FR");
                m_program.ReopenWindow();
                // The language entry's key is the culture name. The single dialog it shows is the
                // restart notice.
                var shown = Dialogs.Answer(() => m_program.Click("en-US"), f => DialogResult.OK);

                Assert.Equal("en-US", RegistryAccess.GetStringRegistryValue("Language", null));
                Assert.Single(shown);
            }
            finally
            {
                // The registry value and both folders are removed even if an assertion fails.
                RegistryAccess.RemoveRegistryKey("Language");
                Directory.Delete(folder);
                Directory.Delete(current);
            }
        }

        [Fact]
        public void ALibraryObjectHandedOverThroughTheViewerPipeIsPlacedInTheActiveView()
        {
            Document document = m_program.NewDocument();
            BFoil foil = Application.ActiveView.ActiveFoil;
            // The object's name is taken from the file name without its extension, which is why
            // the lamp is called "Lamp".
            string fileName = Path.Combine(m_program.TempFolder, "Lamp.cyg");
            ISceneNode node = SceneManager.CreateGroupNode();
            // The info chunk marks the written node as a mesh object.
            node.NonVisualChunks.Add(new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_INFO, new[] { (byte)CygObjectType.MESH_OBJECT }));
            SceneManager.WriteSceneNode(node, fileName);

            // The private field holds the path of the file being handed over.
            typeof(MDIParent).GetField("m_backgroundData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_program.Window, fileName);
            // The message number lives in a private static field, so it is read by reflection.
            int message = (int)typeof(MDIParent).GetField("m_ribbonDescriptorID", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Posting the message with a first parameter of 1 queues the handover. DoEvents then
            // lets the window process it.
            User32Api.PostMessage(m_program.Window.Handle, message, 1, 0);
            System.Windows.Forms.Application.DoEvents();
            // The handed object is placed where the next point is clicked, at (4,3).
            m_program.HandPoint(4, 3);

            var lamp = (BMeshObject)foil.BaseObjectList.Single();
            Assert.Equal("Lamp", lamp.Name);
            Assert.Equal(4, lamp.Position.x, 6);
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AFatalErrorSavesTheOpenDocumentsAndShowsTheErrorDialog()
        {
            Document document = m_program.NewDocument();
            // A placed desk gives the document content to save.
            m_program.PlaceObject("Desk", 1, 2);
            Type handlers = typeof(MDIParent).GetNestedType("ActionHandlers", BindingFlags.NonPublic);
            // The handler class is private and nested, so it is created through its non-public
            // constructor.
            object handler = Activator.CreateInstance(handlers, true);

            // The unhandled-exception handler is called directly, as the thread-exception event
            // would call it.
            var shown = Dialogs.Answer(() => handlers.GetMethod("OnThreadException").Invoke(handler, new object[] { this, new ThreadExceptionEventArgs(new InvalidOperationException("boom")) }),
                                       f => DialogResult.OK);

            Assert.Single(shown);
            Assert.StartsWith("ExceptionDialog", shown[0]);
            // The newest "Document*.cyc" file in the temp folder is taken to be the one the
            // handler just saved.
            string saved = Directory.GetFiles(Path.GetTempPath(), "Document*.cyc").OrderByDescending(File.GetLastWriteTime).First();
            // The error dialog names the file that the open document was saved to.
            Assert.Contains(saved, shown[0]);
            Application.DocManager.CloseDocument(document);
        }
    }
}
