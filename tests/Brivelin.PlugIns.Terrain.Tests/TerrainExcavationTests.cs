using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.Terrain.Excavation;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Parts = Brivelin.PlugIns.ConstructionalParts.ResourceHelper;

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
            List<string> faults = null;

            Dialogs.Answer(() => Start("TerrainVolume"), form =>
            {
                faults = Dialogs.LayoutFaults(form);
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
            // Each page's controls in place.
            Assert.Empty(faults);
            // The bed digs its area (12) down to its depth (0.3): 3.6; the sum row repeats it.
            Assert.Contains(rows, r => r[1] == 12.ToString("#0.00") && r[3] == 3.6.ToString("#0.00") && r[0] != "strSum");
            Assert.Contains(rows, r => r[0] == "strSum" && r[3] == 3.6.ToString("#0.00"));
            // "Copy" put the table on the clipboard: its rows, their cells separated by tabs.
            Assert.Equal(rows.Select(r => string.Join("\t", r)), copied.TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None));
        }

        [Fact]
        public void ExcavationOpensWithItsPagesBeforeAnyTerrainElementIsDrawn()
        {
            string[] pages = null;
            int[] trees = null;
            Exception hiding = null;
            Dialogs.Answer(() => Start("TerrainVolume"), form =>
            {
                pages = All(form).OfType<CyUserDialogPage>().Select(p => p.GetType().Name).ToArray();
                trees = All(form).OfType<TreeView>().Select(t => t.Nodes.Count).ToArray();
                // The user ticks "hide terrain" on both pages.
                hiding = Record.Exception(() => All(form).OfType<CheckBox>().Where(c => c.Name == "chkHideTerrain").ToList().ForEach(c => c.Checked = true));
                return DialogResult.Cancel;
            });

            Assert.Equal(new[] { nameof(ExcavationPropertiesPage), nameof(TerrainElementsPropertiesPage), nameof(ExcavationVolumesPage) }, pages);
            // Both pages' trees hold the terrain alone, with nothing dug into it.
            Assert.Equal(new[] { 1, 1 }, trees);
            Assert.Null(hiding);
        }

        /// <summary>
        /// A bed round the site (the terrain is the rectangle round its elements, 2 m deep), then a story below the
        /// building's ground story, inserted from the building's entry in the documents tree: the view draws into it.
        /// </summary>
        private void TerrainAndBasement()
        {
            Start("TerrainElementBedToolPolygon");
            Points(null, -2, -2, 14, -2, 14, 10, -2, 10);
            DoubleClick(-2, -2);
            var viewer = (Control)ProgramFixture.Field(program.Window, "_documentViewer");
            var tree = All(viewer).OfType<Infragistics.Win.UltraWinTree.UltraTree>().Single();
            var building = Brivelin.CyAEC.AECManager.GetEnvironment(document).Buildings[0];
            Infragistics.Win.UltraWinTree.UltraTreeNode node = Nodes(tree.Nodes).First(n => n.Tag == building);
            node.Selected = true;
            tree.ActiveNode = node;
            Dialogs.Answer(() => tree.ContextMenuStrip.Items.Find("NewStoryBelow", true).Single().PerformClick(), form => DialogResult.OK);
        }

        private static IEnumerable<Infragistics.Win.UltraWinTree.UltraTreeNode> Nodes(Infragistics.Win.UltraWinTree.TreeNodesCollection nodes)
        {
            return nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>Clicks the entry of 016 (walls, foundations) and hands the points; its tool is ended after them.</summary>
        private void Use(string key, params double[] xy)
        {
            program.Click(Parts.GetGuid(key).ToString());
            Points(null, xy);
            document.ToolStack.AbortAllTools();
        }

        /// <summary>
        /// The excavation dialog from its entry: on its first page the volume that each group of the terrain shows
        /// when the user clicks it, and the project total.
        /// </summary>
        private Dictionary<string, double> Excavation(out double total)
        {
            Dictionary<string, double> groups = null;
            double shown = 0;
            Dialogs.Answer(() => Start("TerrainVolume"), form =>
            {
                ExcavationPropertiesPage page = All(form).OfType<ExcavationPropertiesPage>().Single();
                TreeView tree = All(page).OfType<TreeView>().Single();
                Func<string, double> value = name => All(page).OfType<NumericEditor>().Single(e => e.Name == name).Value;
                groups = tree.Nodes[0].Nodes.Cast<TreeNode>().ToDictionary(g => g.Text, g =>
                {
                    ProgramFixture.Invoke(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(g, MouseButtons.Left, 1, 0, 0));
                    return value("numCurrentExcavation");
                });
                shown = value("numProjectExcavation");
                return DialogResult.Cancel;
            });
            total = shown;
            return groups;
        }

        [Fact]
        public void ExcavationCutsTheTerrainByTheBuildingsBasement()
        {
            TerrainAndBasement();
            // Walls of 0.24 m along a closed chain of 10 m by 8 m: the building's outer faces 10.24 m by 8.24 m, from the
            // basement's foot (-2.5) up; the terrain's 2 m of it are cut.
            Use("WallHow1", 0, 0, 10, 0, 10, 8, 0, 8, 0, 0);
            // The walls stand on the new basement story, at its level.
            Assert.Equal(new[] { -2.5 }, document.GetAllObjects(document.DocumentGroup).OfType<Brivelin.CyAEC.Elements.BaseWall>().Select(w => Math.Round(w.Level, 6)).Distinct());

            double total;
            double cut = Excavation(out total)["strBuildingPlural"];
            Assert.Equal(10.24 * 8.24 * 2, cut, 6);
            Assert.Equal(cut, total, 6);
        }

        [Fact]
        public void ExcavationCutsTheTerrainByFoundationsAndBasePlates()
        {
            TerrainAndBasement();
            // Each 0.24 m thick below the top of the basement (the ground's level 0).
            Use("FoundationToolRect", 0, 0, 2, 2);
            Use("FoundationToolPlateRect", 4, 0, 9, 3);

            double total;
            Dictionary<string, double> groups = Excavation(out total);
            Assert.Equal(2 * 2 * 0.24, groups["strFoundationPlural"], 6);
            Assert.Equal(5 * 3 * 0.24, groups["strBasPlatePlural"], 6);
            Assert.Equal((4 + 15) * 0.24, total, 6);
        }

        [Fact]
        public void ExcavationCutsTheTerrainByAStripFoundation()
        {
            TerrainAndBasement();
            // 0.24 m wide and 2.5 m high down from the top of the basement: the terrain's 2 m of it are cut.
            Use("FoundationToolSingleStrip", 0, 0, 6, 0);

            double total;
            Assert.Equal(6 * 0.24 * 2, Excavation(out total)["strStripFoundationPlural"], 6);
            Assert.Equal(6 * 0.24 * 2, total, 6);
        }
    }
}
