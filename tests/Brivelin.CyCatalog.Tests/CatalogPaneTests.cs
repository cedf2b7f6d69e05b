using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Brivelin.ZenlaFen.Tests;
using Xunit;

namespace Brivelin.CyCatalog.Tests
{
    /// <summary>The catalogue pane of the main window, behind the licence check.</summary>
    [Collection("Program")]
    public class CatalogPaneTests
    {
        private readonly ProgramFixture m_program;

        public CatalogPaneTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void SymbolInfoOfASymbolListedInThePaneOpensLaidOut()
        {
            // A symbol file in the pane's symbol folder (of a data folder of the test's), listed when the window opens.
            string appDataPath = GlobalConfig.AppDataPath;
            GlobalConfig.AppDataPath = Path.Combine(m_program.TempFolder, "Data");
            List<string> shown, faults = new List<string>();
            try
            {
                string folder = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
                Directory.CreateDirectory(folder);
                new BrivelinFile().Write(Path.Combine(folder, "door.cyy"));
                Catalog catalog = (Catalog)ProgramFixture.Field(m_program.ReopenWindow(), "_catalog");
                // The catalogue pane's tab clicked, its symbols tab, then the symbol.
                var tabs = new List<TabPage>();
                for (Control control = catalog.SymbolList; control != null; control = control.Parent)
                    if (control is TabPage)
                        tabs.Insert(0, (TabPage)control);
                foreach (TabPage tab in tabs)
                {
                    ((TabControl)tab.Parent).SelectedTab = tab;
                    System.Windows.Forms.Application.DoEvents();
                }
                catalog.SymbolList.Items.Cast<ListViewItem>().Single(i => i.Text == "door.cyy").Selected = true;

                ToolStripItem info = All(catalog).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == ResourceHelper.GetString("strSymbolInfo"));
                shown = Dialogs.Answer(() => info.PerformClick(), form =>
                {
                    faults.AddRange(Dialogs.LayoutFaults(form));
                    return DialogResult.Cancel;
                });
            }
            finally
            {
                GlobalConfig.AppDataPath = appDataPath;
            }
            Assert.StartsWith("InfoSymbol", Assert.Single(shown));
            Assert.Empty(faults);
        }
    }
}
