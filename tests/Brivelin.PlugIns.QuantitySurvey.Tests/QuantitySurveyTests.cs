using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.QuantitySurvey.Tests
{
    /// <summary>The quantity survey plug-in as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public partial class QuantitySurveyTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "QuantitySurveyTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;
        private readonly BStory _story;

        public QuantitySurveyTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            _document = _program.NewDocument();
            _story = AECManager.GetEnvironment(_document).Buildings[0].Stories[0];
            // Four walls drawn as a closed chain of 10 m by 8 m and one inner wall across at 5 m, 0.24 m thick and
            // 2.5 m high: two rooms of 4.76 m by 7.76 m.
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("WallHow1").ToString());
            foreach (double[] p in new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 10.0, 8 }, new[] { 0.0, 8 }, new[] { 0.0, 0 } })
                _program.HandPoint(p[0], p[1]);
            _document.ToolStack.AbortAllTools();
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("WallHow2").ToString());
            _program.HandPoint(5, 0);
            _program.HandPoint(5, 8);
            _document.ToolStack.AbortAllTools();
            // Two windows sized in the window tool's properties and placed into the south wall, one in each room: 1.5 m
            // by 1.2 m at 0.9 m, then 1 m by 1 m at 1 m; a third placed into the east wall with the last size, then
            // clicked in the plan and made 0.8 m by 2 m at 0 m through Edit > Properties.
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("WindowToolConstruction").ToString());
            SizeWindow(() => PropertiesButton().PerformClick(), 1.5, 1.2, 0.9);
            _program.HandPoint(2.5, 0);
            SizeWindow(() => PropertiesButton().PerformClick(), 1.0, 1.0, 1.0);
            _program.HandPoint(7.5, 0);
            _program.HandPoint(10, 4);
            _document.ToolStack.AbortAllTools();
            _program.HandPoint(10.05, 4.2);
            SizeWindow(() => _program.Click("EditProperties"), 0.8, 2.0, 0.0);
            _window = (WindowConstructionProperties)Application.BaseProps.FindBaseProperties(typeof(BaseWindowConstruction), 0, typeof(WindowConstructionProperties));
        }

        private readonly WindowConstructionProperties _window;

        /// <summary>The Properties button in the options window of the running tool.</summary>
        private Button PropertiesButton()
        {
            return System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().SelectMany(w => All(w))
                .OfType<Brivelin.CyCore.Tools.ToolOptionsControl>().Single(c => c.ParentTool == _document.ToolStack.Peek()).Controls.OfType<Button>().Single();
        }

        /// <summary>Types the window's width, height and parapet height on the page of the dialog that the action opens; answers OK.</summary>
        private static void SizeWindow(Action action, double width, double height, double parapetHeight)
        {
            List<string> shown = Brivelin.ZenlaFen.Tests.Dialogs.Answer(action, form =>
            {
                var editors = All(form).OfType<ConstructionalParts.OpeningConstruction.WindowConstructionPropertiesPage>().SelectMany(All)
                    .OfType<Brivelin.CyGUI.Controls.NumericEditor>().ToList();
                editors.Where(e => e.Name == "edtWidth").ToList().ForEach(e => e.Value = width);
                editors.Where(e => e.Name == "edtHeight").ToList().ForEach(e => e.Value = height);
                editors.Where(e => e.Name == "edtParapetHeight").ToList().ForEach(e => e.Value = parapetHeight);
                return editors.Count > 0 ? DialogResult.OK : DialogResult.Cancel;
            });
            Assert.Single(shown);
        }

        public void Dispose()
        {
            _window.Width = _window.Height = _window.ParapetHeight = 0;
            Application.DocManager.CloseDocument(_document);
            Directory.Delete(_folder, true);
        }

        private static QuantitySurvey PlugIn
        {
            get { return Application.PlugIns.OfType<QuantitySurvey>().Single(); }
        }

        [Fact]
        public void PlugInLoadsAndPutsItsReportsOnThePlugInMenuBar()
        {
            Assert.Single(Application.PlugIns.OfType<QuantitySurvey>());
            Assert.Equal(new[] { "Floor areas", "Wall and room areas", "Facade areas", "Action roofs" }, MenuEntries().Select(e => e.Text));
        }

        [Fact]
        public void FloorAreasWritesTheBuildingsStoriesAndTheRoomsOfItsWalls()
        {
            string[] lines = Report("Floor areas", Path.Combine(_folder, "floor.csv"), form => DialogResult.OK);

            // Height, area, (floor area,) volume of the building, its story and the two rooms (lengths in cm, areas in
            // m², volumes in m³: the program's display units), each room with its floor's layer (thickness, volume).
            Assert.Equal(new[] { "Building 1;250.0;73.88;184.688;", "  Story 1 (Building 1);250.0;73.88;184.688;",
                                 "    Room 1 (Building 1 / Story 1);250.0;36.94;36.94;92.344;", "      ;;24.0;8.865;",
                                 "    Room 2 (Building 1 / Story 1);250.0;36.94;36.94;92.344;", "      ;;24.0;8.865;" }, lines.Take(6));
        }

        [Fact]
        public void WallAndRoomAreasWritesTheWallsWithTheirSideAreasAndVolumes()
        {
            string[] lines = Report("Wall and room areas", Path.Combine(_folder, "walls.csv"), form => DialogResult.OK);

            // Type, length, height, thickness, outside face and volume of each wall; the inner wall's face is the
            // stretch between the outer walls (7.76 m); the windows (1.8 m² and 1 m² in the south wall, 1.6 m² in the
            // east wall) are cut out of the walls' faces and listed with their description (their type's name, as a wall
            // gives its own), width, height, depth, area and volume. Each wall's row is followed by that of its layer (the
            // one a drawn wall holds): its width and volume.
            Assert.Equal(new[] { ";WallOuter;1000.0;250.0;24.0;22.20;6.000;", ";;24.0;6.000;", ";WallOuter;800.0;250.0;24.0;18.40;4.800;", ";;24.0;4.800;",
                                 ";WallOuter;1000.0;250.0;24.0;25.00;6.000;", ";;24.0;6.000;", ";WallOuter;800.0;250.0;24.0;20.00;4.800;", ";;24.0;4.800;",
                                 ";WallOuter;800.0;250.0;24.0;19.40;4.800;", ";;24.0;4.800;", "BaseWindowConstruction;150.0;120.0;0.0;1.80;0.000;",
                                 "BaseWindowConstruction;100.0;100.0;0.0;1.00;0.000;", "BaseWindowConstruction;80.0;200.0;0.0;1.60;0.000;" },
                         lines.Skip(6).Select(l => l.Contains("WallOuter") ? l.Substring(l.IndexOf(';')) : l.Trim()));
        }

        [Fact]
        public void WallAndRoomAreasGivesALaterLayerTheMeanOfItsFacesTimesItsWidth()
        {
            BaseWall south = _document.FindBaseObjectsByType<BaseWall>().First(w => w.CenterLine.p1.y == 0 && w.CenterLine.p2.y == 0);
            south.LayoutProps.Layers.Add(new BaseLayer(0.1));

            string[] lines = Report("Wall and room areas", Path.Combine(_folder, "walls.csv"), form => DialogResult.OK);

            // Each of the south wall's layers holds the mean of its outside face (10 m by 2.5 m) and inside face (9.52 m
            // between the side walls), 24.4 m², times its width of 0.24 m and 0.1 m.
            Assert.Equal(new[] { ";;24.0;5.856;", ";;10.0;2.440;" }, lines.Skip(7).Take(2).Select(l => l.Trim()));
        }

        [Fact]
        public void QuantityTreeGivesAWallAndAStripFoundationSplitIntoLayersTheirOwnVolume()
        {
            // The south wall's 0.24 m made of two layers, 0.14 m and 0.1 m: their volumes add up to no more than the
            // wall's, which the quantity pane shows when its node is clicked.
            BaseWall south = _document.FindBaseObjectsByType<BaseWall>().First(w => w.CenterLine.p1.y == 0 && w.CenterLine.p2.y == 0);
            south.LayoutProps.Layers[0].Width = 0.14;
            south.LayoutProps.Layers.Add(new BaseLayer(0.1));
            Assert.Contains("Volume=6.000 m³", PaneRows(south));

            // So for a strip foundation of 4 m by 0.24 m by 2.5 m drawn with its entry, its layout split the same way.
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("FoundationToolSingleStrip").ToString());
            _program.HandPoint(0, -5);
            _program.HandPoint(4, -5);
            _document.ToolStack.AbortAllTools();
            BaseStripFoundation strip = _document.FindBaseObjectsByType<BaseStripFoundation>().Single();
            List<BaseLayer> layers = strip.LayoutProps.Layers;
            double width = layers[0].Width;
            layers[0].Width = 0.14;
            layers.Add(new BaseLayer(0.1));
            try
            {
                Assert.Contains("Volume=2.400 m³", PaneRows(strip));
            }
            finally
            {
                layers.RemoveAt(1);
                layers[0].Width = width;
            }
        }

        /// <summary>The rows that the quantity pane of the main window, its tab clicked, lists for the object's node clicked in its tree.</summary>
        private List<string> PaneRows(BaseObject element)
        {
            var pane = (QuantitySelectionControl)ProgramFixture.Field(PlugIn, "mQuantitySelectionControl");
            var tab = (TabPage)pane.Parent;
            ((TabControl)tab.Parent).SelectedTab = tab;
            var tree = (TreeView)ProgramFixture.Field(pane, "quantitiesTree");
            tree.SelectedNode = tree.Nodes.Find(element.ObjectGuid.ToString(), true).Single();
            return ((ListView)ProgramFixture.Field(pane, "elementsList")).Items.Cast<ListViewItem>().Select(item => item.Text + "=" + item.SubItems[1].Text.Trim()).ToList();
        }

        [Fact]
        public void FacadeAreasWritesTheOutsideWallsOfTheBuilding()
        {
            string[] lines = Report("Facade areas", Path.Combine(_folder, "facade.csv"), form => DialogResult.OK);

            Assert.Equal(new[] { "Building 1;", "  South-Facade;", "    BaseWall;10;0;2.5;22.2;25;", "  East-Facade;", "    BaseWall;8;0;2.5;18.4;20;",
                                 "  North-Facade;", "    BaseWall;10;0;2.5;25;25;", "  West-Facade;", "    BaseWall;8;0;2.5;20;20;" }, lines);
        }

        [Fact]
        public void ActionRoofsListsTheRoofOfTheAutomaticToolOnceWithItsArea()
        {
            // 004's automatic roof clicked inside the house: one roof over the walls' outer faces (10.24 m by 8.24 m).
            CategoryToolsData category = ((System.Collections.IDictionary)ProgramFixture.Field(_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn is RoofConstruction.RoofConstruction);
            ToolsData roofTool = category.CategoryTools[0].SubOrHowTools[0];
            foreach (Guid id in new[] { category.CategoryID, category.CategoryTools[0].ToolID, roofTool.ToolID, roofTool.SubOrHowTools[2].ToolID })
                _program.Click(id.ToString());
            Brivelin.ZenlaFen.Tests.Dialogs.Answer(() => _program.HandPoint(2.5, 4), form => DialogResult.OK);
            _document.ToolStack.AbortAllTools();

            string[] lines = Report("Action roofs", Path.Combine(_folder, "roofs.csv"), form => DialogResult.OK);

            // One row (the stand-in's roof engine tells no edge lengths): its four surfaces at 35° (a new roof's pitch),
            // not its wind zones too.
            string[] row = lines.Skip(1).Single().Split(';');
            Assert.Equal(10.24 * 8.24 / Math.Cos(35 * Math.PI / 180), double.Parse(row[5], System.Globalization.CultureInfo.InvariantCulture), 6);
        }

        [Fact]
        public void QuantityTreeListsTheAreaOfARoomNodeClicked()
        {
            // The quantity pane of the main window, its tab clicked: its tree shows the rooms of the walls, a click on
            // one lists its quantities.
            var pane = (QuantitySelectionControl)ProgramFixture.Field(PlugIn, "mQuantitySelectionControl");
            var tab = (TabPage)pane.Parent;
            ((TabControl)tab.Parent).SelectedTab = tab;
            var tree = (TreeView)ProgramFixture.Field(pane, "quantitiesTree");
            BRoom room = _story.Rooms.First();
            tree.SelectedNode = tree.Nodes.Find(room.ObjectGuid.ToString(), true).Single();

            // The room of 4.76 m by 7.76 m with its floor's layer.
            List<string> rows = ((ListView)ProgramFixture.Field(pane, "elementsList")).Items.Cast<ListViewItem>().Select(item => item.Text + "=" + item.SubItems[1].Text.Trim()).ToList();
            Assert.Contains("Floor area=36.94 m²", rows);
            // Its four walls' faces towards it once each (2.5 m high), none of the other room's.
            Assert.Equal(new[] { "Length 476.0 cm / Area 11.90 m²", "Length 476.0 cm / Area 11.90 m²", "Length 776.0 cm / Area 19.40 m²", "Length 776.0 cm / Area 19.40 m²" },
                rows.Where(r => r.Contains("Length")).Select(r => r.Substring(r.IndexOf("Length"))).OrderBy(r => r));
            Assert.Contains("=Total area 62.60 m²", rows);
        }

        /// <summary>The menu entries of the plug-in's menu on the plug-in menu bar.</summary>
        private List<MenuEntry> MenuEntries()
        {
            return MenuData().GetType().GetField("toolMenuEntryMap").GetValue(MenuData()) is System.Collections.IEnumerable map
                ? map.Cast<object>().Select(pair => (MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).ToList()
                : null;
        }

        private object MenuData()
        {
            return ((System.Collections.IEnumerable)ProgramFixture.Field(_program.Window, "m_MenuAllData")).Cast<object>()
                .Single(m => (string)m.GetType().GetField("menuText").GetValue(m) == "Area calculation");
        }

        /// <summary>
        /// Clicks the entry in the plug-in's menu as the user does, keeps the buildings checked, answers
        /// the other dialogs, types the file on the report's page and accepts; returns the file's lines.
        /// </summary>
        private string[] Report(string entry, string file, Func<Form, DialogResult> answer)
        {
            object menuData = MenuData();
            var menuID = (Guid)menuData.GetType().GetField("menuID").GetValue(menuData);
            var map = (System.Collections.IEnumerable)menuData.GetType().GetField("toolMenuEntryMap").GetValue(menuData);
            var tool = (ToolBase)map.Cast<object>()
                .Where(pair => ((MenuEntry)pair.GetType().GetProperty("Value").GetValue(pair)).Text == entry)
                .Select(pair => pair.GetType().GetProperty("Key").GetValue(pair)).Single();
            MethodInfo clicked = typeof(ToolBase).GetMethod("ItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            // The entry as the user clicks it: in the drop-down of the plug-in's menu on the plug-in menu bar.
            var menuBar = (UltraToolbar)ProgramFixture.Field(_program.Window, "_plugInMenuBar");
            var menuItem = new ToolStripMenuItem { Tag = menuBar.Tools[menuID.ToString()] };
            var entryItem = new ToolStripMenuItem();
            menuItem.DropDownItems.Add(entryItem);
            List<string> shown = Brivelin.ZenlaFen.Tests.Dialogs.Answer(() => clicked.Invoke(((PopupMenuTool)menuItem.Tag).Tools[tool.Key], new object[] { entryItem, null }), form =>
            {
                ReportDataControl report = All(form).OfType<ReportDataControl>().SingleOrDefault();
                if (report == null)
                    return answer(form);
                report.Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            Assert.True(File.Exists(file), string.Join(" | ", shown));
            return File.ReadAllLines(file);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
