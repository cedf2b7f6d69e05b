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
    public class CatalogPaneTests
    {
        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void SymbolInfoOfASymbolListedInThePaneOpensLaidOut()
        {
            // A symbol file in the catalogue's symbol folder when the program starts: its pane lists it.
            IOManager.Initialize();
            string folder = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            Directory.CreateDirectory(folder);
            string symbol = Path.Combine(folder, "door.cyy");
            new BrivelinFile().Write(symbol);
            var faults = new List<string>();
            try
            {
                using (var program = new ProgramFixture())
                {
                    // The catalogue pane's tab clicked, its symbols tab, the symbol, then Symbol info.
                    Catalog catalog = (Catalog)ProgramFixture.Field(program.Window, "_catalog");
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
                    List<string> shown = Dialogs.Answer(() => info.PerformClick(), form =>
                    {
                        faults.AddRange(Dialogs.LayoutFaults(form));
                        return DialogResult.Cancel;
                    });
                    Assert.StartsWith("InfoSymbol", Assert.Single(shown));
                }
            }
            finally
            {
                File.Delete(symbol);
            }
            Assert.Empty(faults);
        }
    }
}
