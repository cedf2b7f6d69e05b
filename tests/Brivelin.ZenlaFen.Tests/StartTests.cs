/*
 * Start-up checks against the shared main window: Main without a licence, a plug-in whose trial
 * has expired, and what the opened window holds, namely menus, toolbars, the ribbon tab, the
 * status bar, dock panes and the catalogue. The tests read the window's private controls by field
 * name through ProgramFixture.Field. Because every test of the collection shares the window, they
 * restore it with EnsureWindow or ReopenWindow.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.ZenlaFen.Tests
{
    [Collection("Program")]
    public class StartTests
    {
        private readonly ProgramFixture m_program;

        public StartTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void WithoutLicenceMainShowsTheTrialDialogAndEnds()
        {
            IMDIParent mainWindow = Application.MDIParent;
            // Main runs with no arguments while the fixture's window exists, and the trial dialog
            // raised during it is answered OK.
            var shown = Dialogs.Answer(() => MDIParent.Main(new string[0]), f => DialogResult.OK);

            // Continuing with the expired trial ends Main before it creates a main window (its exit
            // closes the open windows).
            Assert.StartsWith(nameof(RhinoTrialDialog), shown[0]);
            // Application.MDIParent is still the fixture's window, so Main returned without
            // creating another; EnsureWindow then brings back a window for the next tests.
            Assert.Same(mainWindow, Application.MDIParent);
            m_program.EnsureWindow();
        }

        [Fact]
        public void APlugInWithAnExpiredTrialIsReportedAtStartAndTheWindowOpens()
        {
            var plugIn = new ExpiredPlugIn();
            // The plug-in stays in Application.PlugIns only while the window reopens, so the start
            // check sees it; the finally block removes it even if reopening throws.
            Application.PlugIns.Add(plugIn);
            try
            {
                m_program.ReopenWindow();
            }
            finally
            {
                Application.PlugIns.Remove(plugIn);
            }

            // StartDialogs holds the dialogs the fixture answered while the window reopened, and
            // one of them must name the product.
            Assert.Contains(m_program.StartDialogs, d => d.Contains(Application.ProductName));
            Assert.True(m_program.Window.Visible);
        }

        [Fact]
        public void TheMainWindowOpensWithMenusToolbarsStatusBarPanesAndThePlugInsEntries()
        {
            var manager = (UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");

            Assert.True(m_program.Window.Visible);
            Assert.Contains(Application.PlugIns, p => p.GetType().FullName == "Brivelin.PlugIns.Update.Update");
            // Both toolbars must exist, and the menu bar must hold at least one tool.
            Assert.True(manager.Toolbars.Exists("MainMenubar") && manager.Toolbars.Exists("Standard") && manager.Toolbars["MainMenubar"].Tools.Count > 0);
            // The Update plug-in's menu is on the plug-in toolbar and its ribbon tab holds its groups.
            Assert.True(manager.Toolbars["PlugIn"].Tools.Count > 0);
            Assert.True(manager.Ribbon.Tabs.Exists("RibbonHelp") && manager.Ribbon.Tabs["RibbonHelp"].Groups.Count > 0);
            Assert.NotNull(ProgramFixture.Field(m_program.Window, "_statusBar"));
            var dock = (Infragistics.Win.UltraWinDock.UltraDockManager)ProgramFixture.Field(m_program.Window, "_dockManager");
            // At least two panes are docked in the first dock area.
            Assert.True(dock.DockAreas[0].Panes.Count >= 2);
            // The catalogue pane's symbol (2D) folder lies under the catalogue path.
            Assert.StartsWith(Brivelin.CyUtil.GlobalConfig.CatalogPath, ((Brivelin.CyCatalog.Catalog)ProgramFixture.Field(m_program.Window, "_catalog")).Graphics2DDirectory);
        }
    }

    /// <summary>A licensed plug-in whose trial has expired and that has no licence.</summary>
    public sealed class ExpiredPlugIn : Brivelin.CyPlugIn.IPlugIn, ILicenseComponent
    {
        public string Name => "Expired";
        public string Description => Name;
        public string Author => Name;
        public string Version => "1.0";
        public string ApplicationID => Name;
        /// <summary>
        /// No licence, zero trial days left and TrialExpired true together make up the expired
        /// state that the start reports; ReadLicenseFile returns 0 for any path.
        /// </summary>
        public bool IsLicensed => false;
        public int TrialDaysLeft => 0;
        public bool TrialExpired => true;
        public int ReadLicenseFile(string path) => 0;
        /// <summary>
        /// Initialize and Dispose do nothing, so adding this plug-in changes nothing but the
        /// licence state the start sees.
        /// </summary>
        public void Initialize(Brivelin.CyPlugIn.IPlugInHost plugInHost) { }
        public void Dispose() { }
    }
}
