using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.Quantities.Export;
using Brivelin.PlugIns.Quantities.Visibilities;
using Brivelin.ZenlaFen.Tests;
using Infragistics.Win.UltraWinTree;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Quantities.Tests
{
    /// <summary>The quantities plug-in as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class QuantitiesTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "QuantitiesTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;
        private readonly BRoom _room;

        public QuantitiesTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            _document = _program.NewDocument();
            // A room of 4 m by 5 m in the story of the new document.
            BStory story = AECManager.GetEnvironment(_document).Buildings[0].Stories[0];
            _room = new BRoom(_document, story);
            _room.Props.ObjectName = "Kitchen";
            _room.Contour = new Poly3(new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 5, 0), new Vector3(0, 5, 0) });
            _document.Insert(_room, story.CurrentFoil);
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
            Directory.Delete(_folder, true);
        }

        private static Quantities PlugIn
        {
            get { return Application.PlugIns.OfType<Quantities>().Single(); }
        }

        private static string Key(string entryName)
        {
            return new PlugInMenuEntry(PlugIn, ResourceHelper.GetString(entryName), MenuCategories.OutputMenu, SubMenuCategories.ReportRoomBook,
                null, entryName == "strRoomBookWoFlV" ? 0 : entryName == "strRoomBookDIN277" ? 1 : -1).Key;
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsObjectTypePropertiesAndMenuEntries()
        {
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BQuantitiesVisualizer));
            Assert.Same(Quantities.DefaultVisualizerProperties, Application.BaseProps.FindBaseProperties(typeof(BQuantitiesVisualizer)));
            Assert.NotNull(_program.Tool(Key("strMenuEntryViewer")));
            Assert.NotNull(_program.Tool(Key("strRoomBookWoFlV")));
            Assert.NotNull(_program.Tool(Key("strRoomBookDIN277")));
        }

        [Fact]
        public void ViewerInsertsTheVisualizerForTheCheckedStoryAndShowsTheDetailsOfItsRooms()
        {
            _program.Click(Key("strMenuEntryViewer"));
            QuantitiesViewer viewer = PlugIn.Viewer;
            var modelTree = (AECModelTree)viewer.Controls["aecModelTree"];
            var visibilityTree = (QuantitiesVisibilityTree)viewer.Controls["quantitiesVisibilityTree"];
            modelTree.Nodes[0].Nodes[0].Checked = true;
            visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single().Checked = true;

            BQuantitiesVisualizer visualizer = _document.FoilInternal.BaseObjectList.OfType<BQuantitiesVisualizer>().Single();
            Assert.IsType<BStory>(visualizer.VisualizerProps.CheckedModelNodes.Single());
            Assert.True(visualizer.VisualizerProps.Visibilities.OfType<RoomVisibility>().First().Visible);
            string details = null;
            Dialogs.Answer(() => ((Button)viewer.Controls["btnDetails"]).PerformClick(), form =>
            {
                details = form.Controls.OfType<TextBox>().Single().Text;
                return DialogResult.OK;
            });
            Assert.Contains("Kitchen:\n4.00 * 5.00\n= 20.00 m²", details.Replace("\r\n", "\n"));

            // Unchecking the last visibility takes the visualizer out again.
            visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single().Checked = false;
            Assert.Empty(_document.FoilInternal.BaseObjectList.OfType<BQuantitiesVisualizer>());
        }

        [Fact]
        public void ViewerSettingsWithoutVisualizerEditTheDefaultsAndTheFormulaFollowsTheDissection()
        {
            _program.Click(Key("strMenuEntryViewer"));
            bool formulaEnabled = true;
            try
            {
                Dialogs.Answer(() => ((Button)PlugIn.Viewer.Controls["btnSettings"]).PerformClick(), form =>
                {
                    CheckBox dissected = All(form).OfType<CheckBox>().Single(c => c.Name == "chkShowDissectedAreas");
                    dissected.Checked = false;
                    All(form).OfType<QuantitiesVisualizerPropertiesPage>().Single().ApplyDialogData();
                    formulaEnabled = All(form).OfType<CheckBox>().Single(c => c.Name == "chkShowAreaFormula").Enabled;
                    return DialogResult.OK;
                });
                Assert.False(Quantities.DefaultVisualizerProperties.ShowDissectedAreas);
                Assert.False(formulaEnabled);
            }
            finally
            {
                Quantities.DefaultVisualizerProperties.ShowDissectedAreas = true;
            }
        }

        [Fact]
        public void RoomBookDin277WritesTheBuildingsStoriesAndCheckedRooms()
        {
            string text = Export("strRoomBookDIN277", Path.Combine(_folder, "din277.csv"), _room);

            Assert.Equal(new[] { "strExportShowVolume;True;", "strExportShowArea;True;", "Building 1;4.00 * 5.00;20;20;20;0;0;0;50;",
                                 "  Story 1;4.00 * 5.00;20;20;0;0;0;;50;" }, Lines(text).Take(4));
            Assert.StartsWith("    4.00 * 5.00;", Lines(text)[4]);
            Assert.Contains(";Kitchen;Room;0;(4.00 * 5.00) * 2.50;", Lines(text)[4]);
        }

        [Fact]
        public void RoomBookWoFlVWritesApartmentsThenTheBuildingsRoomsWithoutApartmentWithTheirFactor()
        {
            BBuilding building = AECManager.GetEnvironment(_document).Buildings[0];
            BApartment flat = building.AddApartment(new ApartmentProperties { ObjectName = "Flat" });
            BRoom bath = Room("Bath", 2, 3, RoomAreaProperties.BoundaryType.A);
            bath.Props.Apartment = flat;
            flat.Props.Rooms.Add(bath);
            _room.AreaProps.ContributionFactor = 0.5;

            string[] lines = Lines(Export("strRoomBookWoFlV", Path.Combine(_folder, "woflv.csv"), _room, bath));

            Assert.Equal(new[] { "Flat;0;0;1;Building 1;True;6;", "Building 1;0;0;1;Building 1;True;10;" }, lines.Where(l => !l.StartsWith(" ")));
            Assert.Contains(";2.00 * 3.00;", lines[1]);
            Assert.Contains(";(4.00 * 5.00) * 0.5;", lines[3]);
            Assert.Contains(";10;", lines[3]);
        }

        /// <summary>
        /// The rules the floor area book rests on: rooms go by boundary type (enclosed, then external, then open), the
        /// sums add each type's areas, stories without a checked room are left out.
        /// </summary>
        [Fact]
        public void RoomBookDin277OrdersRoomsByBoundaryAndSumsEachBoundaryType()
        {
            BRoom terrace = Room("Terrace", 2, 3, RoomAreaProperties.BoundaryType.NoBoundaries);
            BRoom loggia = Room("Loggia", 1, 2, RoomAreaProperties.BoundaryType.BoundariesExternal);
            BRoom store = Room("Store", 1, 1, RoomAreaProperties.BoundaryType.A);
            BStory upper = AECManager.GetEnvironment(_document).Buildings[0].AddStory(new StoryProperties { ObjectName = "Upper" });

            string[] lines = Lines(Export("strRoomBookDIN277", Path.Combine(_folder, "din277.csv"), terrace, loggia, _room));

            Assert.Equal(new[] { "Kitchen", "Loggia", "Terrace" }, lines.Skip(4).Select(l => l.Split(';')[9]));
            string[] story = lines[3].Split(';');
            Assert.Equal(new[] { "  Story 1", "29", "20", "2", "6" }, new[] { story[0], story[2], story[3], story[4], story[5] });
            Assert.DoesNotContain(lines, l => l.Contains(upper.Name) || l.Contains("Store"));
        }

        private BRoom Room(string name, double width, double depth, RoomAreaProperties.BoundaryType bounds)
        {
            BStory story = AECManager.GetEnvironment(_document).Buildings[0].Stories[0];
            var room = new BRoom(_document, story);
            room.Props.ObjectName = name;
            room.Contour = new Poly3(new[] { new Vector3(10, 0, 0), new Vector3(10 + width, 0, 0), new Vector3(10 + width, depth, 0), new Vector3(10, depth, 0) });
            room.AreaProps.Bounds = bounds;
            _document.Insert(room, story.CurrentFoil);
            return room;
        }

        private static string[] Lines(string text)
        {
            return text.Replace("\r\n", "\n").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Clicks the export's entry, checks the rooms in the dialog's tree, types the file and accepts; returns the file.</summary>
        private string Export(string entry, string file, params BRoom[] rooms)
        {
            // The entry as the window runs it on a click in Output > Reports > Roombook (its handler with the active view).
            var entries = (Brivelin.CyCore.Collections.StringObjectDictionary)ProgramFixture.Field(_program.Window, "_outputMenuPlugInEntries");
            var menuEntry = (PlugInMenuEntry)entries.GetByKey(Key(entry));
            Dialogs.Answer(() => menuEntry.EventHandler(Application.ActiveView, menuEntry.Key), form =>
            {
                var tree = All(form).OfType<UltraTree>().Single();
                foreach (BRoom room in rooms)
                    Find(tree.Nodes.Cast<TreeNode>(), room).Checked = true;
                All(form).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            return File.ReadAllText(file);
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static TreeNode Find(IEnumerable<TreeNode> nodes, BRoom room)
        {
            return nodes.Select(n => n.Tag == room ? n : Find(n.Nodes.Cast<TreeNode>(), room)).FirstOrDefault(n => n != null);
        }
    }
}
