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

        /// <summary>The catalogue's symbol folder, where the pane lists symbol files.</summary>
        private static string SymbolFolder()
        {
            IOManager.Initialize();
            string folder = IOManager.IORegistry[CyFileType.Graphics2D].DefaultPaths.GetDefaultPathListItem().GetSubPath(GlobalConfig.CatalogPath);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The catalogue pane's tab clicked, its symbols tab, the symbol: the pane's button with the given text.</summary>
        private static ToolStripItem PaneButton(ProgramFixture program, string symbolName, string text)
        {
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
            catalog.SymbolList.Items.Cast<ListViewItem>().Single(i => i.Text == symbolName).Selected = true;
            return All(catalog).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == ResourceHelper.GetString(text));
        }

        [Fact]
        public void SymbolInfoOfASymbolListedInThePaneOpensLaidOut()
        {
            // A symbol file in the catalogue's symbol folder when the program starts: its pane lists it.
            string symbol = Path.Combine(SymbolFolder(), "door.cyy");
            new BrivelinFile().Write(symbol);
            var faults = new List<string>();
            try
            {
                using (var program = new ProgramFixture())
                {
                    ToolStripItem info = PaneButton(program, "door.cyy", "strSymbolInfo");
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

        [Fact]
        public void ChunkAddConfirmationCancelledThenOkAddsEachChunkOnce()
        {
            // A symbol with an INFO and a PDF chunk in the catalogue's symbol folder; both set to Add in Edit chunks.
            string symbol = Path.Combine(SymbolFolder(), "gate.cyy");
            BrivelinFile file = new BrivelinFile();
            file.Chunks.Add(new FileChunk(new FourCC("INFO"), System.Text.Encoding.UTF8.GetBytes("<ProductData/>")));
            file.Chunks.Add(new FileChunk(new FourCC("PDF "), new byte[] { 1 }));
            file.Write(symbol);
            // OK confirmed for INFO and cancelled at PDF, then OK again confirmed for both.
            var confirm = new Queue<DialogResult>(new[] { DialogResult.Yes, DialogResult.Cancel, DialogResult.Yes, DialogResult.Yes });
            try
            {
                using (var program = new ProgramFixture())
                {
                    ToolStripItem edit = PaneButton(program, "gate.cyy", "strEditChunks");
                    Dialogs.Answer(() => edit.PerformClick(), form =>
                    {
                        Dialogs.Get<ComboBox>(form, "cboOperation").SelectedIndex = 1;   // Add
                        Dialogs.Get<ComboBox>(form, "cboChunkType").SelectedIndex = 1;
                        Dialogs.Get<ComboBox>(form, "cboOperation").SelectedIndex = 1;   // Add
                        Dialogs.Answer(() => { form.AcceptButton.PerformClick(); form.AcceptButton.PerformClick(); }, box => confirm.Dequeue());
                        return DialogResult.OK;
                    });
                }
                file.Read(symbol);
            }
            finally
            {
                File.Delete(symbol);
            }
            Assert.Empty(confirm);
            Assert.Equal(new[] { "INFO", "PDF ", "INFO", "PDF " }, file.Chunks.Select(ch => ch.ChunkID.ToString()));
        }
    }
}
