/*
 * Tests the quantities plug-in on one fixed model. The constructor opens a new document and draws
 * four outer walls and one inner wall, which give the first story two rooms of 7.76 by 4.76 m. The
 * tests drive the viewer pane through its model and visibility trees, read the text of the details
 * dialog and edit the settings. They also run the room-book exports through the window's
 * output-menu entries and read back the CSV files written to a temp folder of their own. Dispose
 * closes the document and deletes the folder after every test. Because the visualizer's
 * visibilities are shared with the plug-in's defaults, tests that change them reset them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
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
        /// <summary>
        /// The shared fixture, which gives access to the window, tool clicks and hand points.
        /// </summary>
        private readonly ProgramFixture _program;
        /// <summary>
        /// The folder name is made unique by a GUID in "N" format (32 hex digits, no dashes), so
        /// exports from different instances never meet.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "QuantitiesTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;
        /// <summary>
        /// The first story of the first building, where the walls were drawn and the two rooms were
        /// found.
        /// </summary>
        private readonly BStory _story;

        public QuantitiesTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            _document = _program.NewDocument();
            // Four walls drawn as a closed chain of 10 m by 8 m and one inner wall across at 5 m: two rooms of
            // 4.76 m by 7.76 m between the walls' faces (the walls are 0.24 m thick).
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("WallHow1").ToString());
            // Five points, the last equal to the first, close the chain of outer walls.
            foreach (double[] p in new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 10.0, 8 }, new[] { 0.0, 8 }, new[] { 0.0, 0 } })
                _program.HandPoint(p[0], p[1]);
            // Ends the chain tool before the next wall tool is clicked, so no further point is
            // added to the chain.
            _document.ToolStack.AbortAllTools();
            _program.Click(ConstructionalParts.ResourceHelper.GetGuid("WallHow2").ToString());
            // A single wall from (5,0) to (5,8) splits the enclosed area into two rooms.
            _program.HandPoint(5, 0);
            _program.HandPoint(5, 8);
            _document.ToolStack.AbortAllTools();
            _story = AECManager.GetEnvironment(_document).Buildings[0].Stories[0];
        }

        /// <summary>
        /// xUnit calls Dispose after every test. Deleting with true also removes the CSV files the
        /// exports wrote.
        /// </summary>
        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The loaded plug-in instance. Single throws if the program loaded no Quantities plug-in
        /// or more than one.
        /// </summary>
        private static Quantities PlugIn
        {
            get { return Application.PlugIns.OfType<Quantities>().Single(); }
        }

        /// <summary>
        /// Builds a menu entry from the plug-in, its localised name, the room-book output category
        /// and an index (0 for strRoomBookWoFlV, 1 for strRoomBookDIN277, -1 for any other name)
        /// only to read its Key, the ID under which the window lists the entry.
        /// </summary>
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
        public void ViewerInsertsTheVisualizerForTheCheckedStoryAndShowsTheDetailsOfTheRoomsOfItsWalls()
        {
            // Each room is 7.76 * 4.76 = 36.9376 m². Rounding to six places absorbs floating-point
            // error.
            Assert.Equal(new[] { 36.9376, 36.9376 }, _story.Rooms.Select(r => Math.Round(r.GetArea(), 6)));
            _program.Click(Key("strMenuEntryViewer"));
            QuantitiesViewer viewer = PlugIn.Viewer;
            var modelTree = (AECModelTree)viewer.Controls["aecModelTree"];
            var visibilityTree = (QuantitiesVisibilityTree)viewer.Controls["quantitiesVisibilityTree"];
            // The first child of the first model node is checked, which the assertion below shows
            // to be the story.
            modelTree.Nodes[0].Nodes[0].Checked = true;
            // A visibility node's key is the object type's full name followed by ":" and an index,
            // here the room's first visibility.
            visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single().Checked = true;

            // With both a model node and a visibility checked, one visualizer must sit in the
            // document's internal foil.
            BQuantitiesVisualizer visualizer = _document.FoilInternal.BaseObjectList.OfType<BQuantitiesVisualizer>().Single();
            Assert.IsType<BStory>(visualizer.VisualizerProps.CheckedModelNodes.Single());
            Assert.True(visualizer.VisualizerProps.Visibilities.OfType<RoomVisibility>().First().Visible);
            string details = null;
            Dialogs.Answer(() => ((Button)viewer.Controls["btnDetails"]).PerformClick(), form =>
            {
                details = form.Controls.OfType<TextBox>().Single().Text;
                return DialogResult.OK;
            });
            // Line ends are normalised to "\n" before matching. 36.9376 is shown rounded to 36.94.
            Assert.Contains("Room 1:\n7.76 * 4.76\n= 36.94 m²", details.Replace("\r\n", "\n"));
            Assert.Contains("Room 2:\n7.76 * 4.76\n= 36.94 m²", details.Replace("\r\n", "\n"));

            // Unchecking the last visibility takes the visualizer out again.
            visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single().Checked = false;
            // The removal is checked on the document itself, not just on the tree.
            Assert.Empty(_document.FoilInternal.BaseObjectList.OfType<BQuantitiesVisualizer>());
        }

        [Fact]
        public void ViewerBackOnTheDocumentChecksTheGroupsOfItsCheckedQuantity()
        {
            _program.Click(Key("strMenuEntryViewer"));
            QuantitiesViewer viewer = PlugIn.Viewer;
            var visibilityTree = (QuantitiesVisibilityTree)viewer.Controls["quantitiesVisibilityTree"];
            ((AECModelTree)viewer.Controls["aecModelTree"]).Nodes[0].Nodes[0].Checked = true;
            visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single().Checked = true;

            // Away from the document and back: the tree is built from the visualizer's visibilities.
            viewer.Document = null;
            viewer.Document = _document;
            TreeNode room = visibilityTree.Nodes.Find("Brivelin.CyAEC.Model.BRoom:0", true).Single();
            // Both states are read before the room is unchecked, and the assertion comes
            // afterwards. That way the room's visibility, shared with the defaults, is left
            // unchecked even if the assertion fails.
            bool[] shown = { room.Checked, room.Parent.Checked };
            room.Checked = false;

            Assert.Equal(new[] { true, true }, shown);
        }

        /// <summary>The visibilities copied through serialization (a clone) keep their drawing flags and equal the originals.</summary>
        [Fact]
        public void VisibilitiesCopiedThroughSerializationKeepTheirFlags()
        {
            QuantitiesVisibilityCollList visibilities = Quantities.DefaultVisualizerProperties.Visibilities;
            // A binary formatter with a Clone streaming context, the state a clone would pass to
            // the visibilities' serialization code.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null,
                new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            QuantitiesVisibilityCollList copy;
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, visibilities);
                // Rewinds the stream so that deserializing starts at the first byte written.
                stream.Position = 0;
                copy = (QuantitiesVisibilityCollList)formatter.Deserialize(stream);
            }

            Assert.Equal(visibilities.Select(v => v.DrawFlags), copy.Select(v => v.DrawFlags));
            // Compares the copied items with the originals using their own equality, not
            // references.
            Assert.Equal(visibilities, copy);
        }

        [Fact]
        public void ViewerShowsTheDetailsOfTheWallsForEachAreaType()
        {
            _program.Click(Key("strMenuEntryViewer"));
            QuantitiesViewer viewer = PlugIn.Viewer;
            var visibilityTree = (QuantitiesVisibilityTree)viewer.Controls["quantitiesVisibilityTree"];
            ((AECModelTree)viewer.Controls["aecModelTree"]).Nodes[0].Nodes[0].Checked = true;
            // The walls' outside and inside structural areas (the first two wall nodes; the tree is built anew on a change).
            string[] areaTypes = { "Brivelin.CyAEC.Elements.BaseWall:1", "Brivelin.CyAEC.Elements.BaseWall:3" };
            // Nodes are looked up anew on every use because the tree is rebuilt on a change, and a
            // node found earlier may no longer belong to it.
            Func<string, TreeNode> node = key => visibilityTree.Nodes.Find(key, true).Single();
            // The two keys must lead to the contact-area and surface-area entries, in that order.
            Assert.Equal(new[] { "strContactArea", "strSurfaceArea" }, areaTypes.Select(key => node(key).Text));
            string details = null;
            try
            {
                foreach (string key in areaTypes)
                    node(key).Checked = true;
                Dialogs.Answer(() => ((Button)viewer.Controls["btnDetails"]).PerformClick(), form =>
                {
                    details = form.Controls.OfType<TextBox>().Single().Text;
                    return DialogResult.OK;
                });
            }
            finally
            {
                // The visualizer shares its visibilities with the defaults: the next viewer starts unchecked.
                foreach (QuantitiesVisibility visibility in Quantities.DefaultVisualizerProperties.Visibilities)
                    visibility.Visible = false;
            }

            // The first wall (0,0 to 10,0): its outside face whole, its inside face in the two rooms.
            Assert.Contains("strContactArea\n==============\n\nStory 1:\n\n10.00 * 2.50\n= 25.00 m²", details.Replace("\r\n", "\n"));
            // Outside: the whole 10 m wall times 2.50 m of height gives 25.00 m². Inside: two room
            // faces of 4.76 * 2.50 give 23.80 m².
            Assert.Contains("strSurfaceArea\n==============\n\nStory 1:\n\n4.76 * 2.50 + 4.76 * 2.50\n= 23.80 m²", details.Replace("\r\n", "\n"));
        }

        [Fact]
        public void ViewerSettingsWithoutVisualizerEditTheDefaultsAndTheFormulaFollowsTheDissection()
        {
            _program.Click(Key("strMenuEntryViewer"));
            // Starts true, so the assertion fails if the dialog callback never ran.
            bool formulaEnabled = true;
            try
            {
                Dialogs.Answer(() => ((Button)PlugIn.Viewer.Controls["btnSettings"]).PerformClick(), form =>
                {
                    // All walks the nested controls, because the check box sits inside the
                    // property page rather than directly on the form.
                    CheckBox dissected = All(form).OfType<CheckBox>().Single(c => c.Name == "chkShowDissectedAreas");
                    dissected.Checked = false;
                    // Applying the page writes its values into the edited properties. With no
                    // visualizer in the document, those are the plug-in's defaults.
                    All(form).OfType<QuantitiesVisualizerPropertiesPage>().Single().ApplyDialogData();
                    // Read after applying: with dissected areas turned off, the area-formula box
                    // must be disabled.
                    formulaEnabled = All(form).OfType<CheckBox>().Single(c => c.Name == "chkShowAreaFormula").Enabled;
                    return DialogResult.OK;
                });
                Assert.False(Quantities.DefaultVisualizerProperties.ShowDissectedAreas);
                Assert.False(formulaEnabled);
            }
            finally
            {
                // Restores the shared default so later tests see dissected areas shown again.
                Quantities.DefaultVisualizerProperties.ShowDissectedAreas = true;
            }
        }

        [Fact]
        public void RoomBookDin277WritesTheBuildingsStoriesAndCheckedRooms()
        {
            // Both rooms are checked in the export dialog.
            string[] lines = Lines(Export("strRoomBookDIN277", Path.Combine(_folder, "din277.csv"), _story.Rooms.ToArray()));

            // The first two lines carry the volume and area settings.
            Assert.Equal(new[] { "strExportShowVolume;True;", "strExportShowArea;True;" }, lines.Take(2));
            Assert.StartsWith("Building 1;", lines[2]);
            // 73.8752 is the building's total, 2 * 36.9376.
            Assert.Contains(";73.8752;", lines[2]);
            Assert.StartsWith("  Story 1;", lines[3]);
            // A room's formula is its floor area in brackets times 2.50, the story height the
            // walls were drawn with.
            Assert.Contains(";Room 1;Room;0;(7.76 * 4.76) * 2.50;", lines[4]);
            Assert.Contains(";Room 2;Room;0;(7.76 * 4.76) * 2.50;", lines[5]);
        }

        [Fact]
        public void RoomBookWoFlVWritesApartmentsThenTheBuildingsRoomsWithoutApartmentWithTheirFactor()
        {
            BBuilding building = AECManager.GetEnvironment(_document).Buildings[0];
            BApartment flat = building.AddApartment(new ApartmentProperties { ObjectName = "Flat" });
            BRoom first = _story.Rooms[0], second = _story.Rooms[1];
            // The link is set on both sides: the room names the apartment, and the apartment lists
            // the room.
            second.Props.Apartment = flat;
            flat.Props.Rooms.Add(second);
            // Only the first room, the one outside the apartment, counts at half its area.
            first.AreaProps.ContributionFactor = 0.5;

            string[] lines = Lines(Export("strRoomBookWoFlV", Path.Combine(_folder, "woflv.csv"), first, second));

            // Unindented lines are group headings: the flat holds room 2 with its full 36.9376,
            // and the building's rooms outside any apartment sum to 36.9376 * 0.5 = 18.4688.
            Assert.Equal(new[] { "Flat;0;0;1;Building 1;True;36.9376;", "Building 1;0;0;1;Building 1;True;18.4688;" }, lines.Where(l => !l.StartsWith(" ")));
            Assert.Contains(";7.76 * 4.76;", lines[1]);
            Assert.Contains(";(7.76 * 4.76) * 0.5;", lines[3]);
        }

        /// <summary>
        /// The rules the floor area book rests on: rooms go by boundary type (enclosed, then open), the sums add each
        /// type's areas, stories without a checked room are left out.
        /// </summary>
        [Fact]
        public void RoomBookDin277OrdersRoomsByBoundaryAndSumsEachBoundaryType()
        {
            BRoom terrace = _story.Rooms[0], kitchen = _story.Rooms[1];
            // Room 1 is marked as having no boundaries, so it falls into the open type while room
            // 2 stays enclosed.
            terrace.AreaProps.Bounds = RoomAreaProperties.BoundaryType.NoBoundaries;
            // An upper story with no rooms, which therefore has no checked room.
            BStory upper = AECManager.GetEnvironment(_document).Buildings[0].AddStory(new StoryProperties { ObjectName = "Upper" });

            string[] lines = Lines(Export("strRoomBookDIN277", Path.Combine(_folder, "din277.csv"), terrace, kitchen));

            // Rows from index 4 on are rooms, with the name in field 9. Enclosed room 2 is listed
            // before open room 1.
            Assert.Equal(new[] { "Room 2", "Room 1" }, lines.Skip(4).Select(l => l.Split(';')[9]));
            string[] story = lines[3].Split(';');
            // In the story row, the total 73.8752 is followed by 36.9376, 0 and 36.9376, so each
            // boundary type's area appears in its own field.
            Assert.Equal(new[] { "  Story 1", "73.8752", "36.9376", "0", "36.9376" }, new[] { story[0], story[2], story[3], story[4], story[5] });
            // The story without a checked room does not appear in the file.
            Assert.DoesNotContain(lines, l => l.Contains(upper.Name));
        }

        /// <summary>The rooms follow the walls: without the inner wall the two rooms are one, which keeps the first one's name.</summary>
        [Fact]
        public void RoomsAreFoundAgainWhenAWallGoes()
        {
            // The inner wall is the last wall found on the story, and both of its sides border a
            // room.
            BaseWall inner = _document.GetAllObjects(_story).OfType<BaseWall>().Last();
            Assert.Equal(2, inner.WallSides.Count(side => side.Segments.Single().Reference is BRoom));

            _document.Remove(inner);

            BRoom room = _story.Rooms.Single();
            Assert.Equal("Room 1", room.Props.ObjectName);
            // The merged room spans the full inside, 9.76 * 7.76 = 75.7376 m², compared to six
            // decimal places.
            Assert.Equal(9.76 * 7.76, room.GetArea(), 6);
        }

        private static string[] Lines(string text)
        {
            // After CRLF is normalised, lines are split on LF. Empty entries are dropped, so a
            // trailing line break adds no row.
            return text.Replace("\r\n", "\n").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Clicks the export's entry, checks the rooms in the dialog's tree, types the file and accepts; returns the file.</summary>
        private string Export(string entry, string file, params BRoom[] rooms)
        {
            // The entry as the window runs it on a click in Output > Reports > Roombook (its handler with the active view).
            var entries = (Brivelin.CyCore.Collections.StringObjectDictionary)ProgramFixture.Field(_program.Window, "_outputMenuPlugInEntries");
            // The entry is taken from the window's private output-menu dictionary by the same key
            // the window uses.
            var menuEntry = (PlugInMenuEntry)entries.GetByKey(Key(entry));
            // The entry's handler is called directly with the active view, as a click on the menu
            // item would call it.
            Dialogs.Answer(() => menuEntry.EventHandler(Application.ActiveView, menuEntry.Key), form =>
            {
                var tree = All(form).OfType<UltraTree>().Single();
                foreach (BRoom room in rooms)
                    Find(tree.Nodes.Cast<TreeNode>(), room).Checked = true;
                // The output file name is typed into the report control's fileName field before
                // OK.
                All(form).OfType<ReportDataControl>().Single().Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            // The export has completed by the time Answer returns, so the file can be read back
            // whole.
            return File.ReadAllText(file);
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Lists the descendants depth first: each child, then all of that child's own
            // descendants.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static TreeNode Find(IEnumerable<TreeNode> nodes, BRoom room)
        {
            // Searches depth first, trying each node and then its subtree, and returns the first
            // node whose Tag is the room, or null.
            return nodes.Select(n => n.Tag == room ? n : Find(n.Nodes.Cast<TreeNode>(), room)).FirstOrDefault(n => n != null);
        }
    }
}
