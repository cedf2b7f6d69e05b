using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.Terrain.Excavation;
using Brivelin.ZenlaFen.Tests;
using Xunit;

namespace Brivelin.PlugIns.Terrain.Tests
{
    public partial class TerrainTests
    {
        [Fact]
        public void ExcavationShowsItsPagesAndTheTableOfAreasAndVolumes()
        {
            Start("TerrainElementBedToolPolygon");
            Points(null, 0, 0, 4, 0, 4, 3, 0, 3);
            DoubleClick(0, 0);
            string[] pages = null;
            string[][] rows = null;
            string copied = null;

            Dialogs.Answer(() => Start("TerrainVolume"), form =>
            {
                pages = All(form).OfType<CyUserDialogPage>().Select(p => p.GetType().Name).ToArray();
                DataGridView grid = All(form).OfType<DataGridView>().Single();
                rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (c.Value ?? "").ToString()).ToArray()).ToArray();
                // The user turns to the table's page and clicks "copy".
                TabControl tabs = All(form).OfType<TabControl>().Single();
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => All(t).OfType<ExcavationVolumesPage>().Any());
                System.Windows.Forms.Application.DoEvents();
                All(form).OfType<Button>().Single(b => b.Name == "btnCopyClipBoard").PerformClick();
                copied = Clipboard.GetText();
                return DialogResult.Cancel;
            });

            Assert.Equal(new[] { nameof(ExcavationPropertiesPage), nameof(TerrainElementsPropertiesPage), nameof(ExcavationVolumesPage) }, pages);
            // The bed digs its area (12) down to its depth (0.3): 3.6; the sum row repeats it.
            Assert.Contains(rows, r => r[1] == 12.ToString("#0.00") && r[3] == 3.6.ToString("#0.00") && r[0] != "strSum");
            Assert.Contains(rows, r => r[0] == "strSum" && r[3] == 3.6.ToString("#0.00"));
            // "Copy" put the table on the clipboard: its rows, their cells separated by tabs.
            Assert.Equal(rows.Select(r => string.Join("\t", r)), copied.TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None));
        }
    }
}
