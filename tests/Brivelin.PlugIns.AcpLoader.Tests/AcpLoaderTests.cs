/*
 * Runs the project-file import plug-in end to end inside the shared program. Each test writes a
 * synthetic binary project file into its own temporary folder, starts the import from the menu,
 * types the path into the file dialog and answers the import's dialogs. It then inspects the
 * buildings, stories and elements created in the test's document. The writer helpers build the
 * file from a header, a chunk table and per-chunk data with CRCs. The record helpers emit byte
 * layouts whose coordinates the assertions trace to model positions shifted by the project origin.
 * The constructor creates the folder and a document, and Dispose closes the document and deletes
 * the folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Text;
using Brivelin.CyUtil;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.ZenlaFen.Tests;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.AcpLoader.Tests
{
    /// <summary>The project file import as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class AcpLoaderTests : IDisposable
    {
        private readonly ProgramFixture _program;
        /// <summary>
        /// A fresh GUID in "N" format (32 hex digits, no dashes) gives every test instance its own
        /// folder, so files from different tests never share a path.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "AcpLoaderTests" + Guid.NewGuid().ToString("N"));
        private readonly Document _document;

        public AcpLoaderTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            Directory.CreateDirectory(_folder);
            // The document is created after the window exists, and every assertion below reads the
            // buildings of this document's environment.
            _document = _program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
            // Deletes the folder recursively, including the files the test wrote and the texture
            // and object files it created.
            Directory.Delete(_folder, true);
        }

        private static string Key
        {
            get
            {
                // The import's command key comes from a new PlugInMenuEntry for the loaded
                // AcpLoader, with the import caption, the File menu and the Import submenu. Single
                // throws unless exactly one AcpLoader is loaded.
                return new PlugInMenuEntry(Application.PlugIns.OfType<AcpLoader>().Single(), ResourceHelper.GetString("mnuFileImport"),
                    MenuCategories.File, SubMenuCategories.Import, null, 0, null).Key;
            }
        }

        /// <summary>Clicks File > Import, types the file into the file dialog and answers the import's dialogs.</summary>
        private List<string> Import(string file, Func<Form, DialogResult> answer)
        {
            Func<Form, DialogResult> typeFile = Dialogs.FileName(file);
            // A form whose type name is "DialogForm" gets the file path typed in, and every other
            // form gets the test's answer. The returned list describes the forms shown, and the
            // refused-file test matches its entries by type-name prefix.
            return Dialogs.Answer(() => _program.Click(Key), form => form.GetType().Name == "DialogForm" ? typeFile(form) : answer(form));
        }

        private BBuilding Building(string name)
        {
            // Returns null when no building has the name, and throws if two buildings share it.
            return AECManager.GetEnvironment(_document).Buildings.Cast<BBuilding>().SingleOrDefault(b => b.Props.ObjectName == name);
        }

        [Fact]
        public void ImportShowsTheProjectTreeAndBuildsTheChosenStories()
        {
            // The file holds a preview image, one building named "House" with two stories (Ground
            // from 0 to 2.5 and Attic from 2.5 to 5), an origin and a compass.
            string file = Write("house.acp", Preview(), Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f), Story(2, "Attic", 2.5f, 5f)),
                Origin(-10, -20), Compass(3, 4, 0.5f));
            var tree = new List<string>();
            bool previews = false;
            Import(file, form =>
            {
                // Only the import dialog is inspected; any other dialog that appears is cancelled.
                if (!(form is AcpImportDialog)) return DialogResult.Cancel;
                TreeView view = All(form).OfType<TreeView>().Single();
                foreach (TreeNode node in Nodes(view.Nodes))
                    tree.Add(node.FullPath + (node.Checked ? " +" : " -"));
                // The Preview chunk stores a 4×3 PNG twice, so two picture boxes showing a
                // 4-pixel-wide image prove both previews were read.
                previews = All(form).OfType<PictureBox>().Count(p => p.BackgroundImage != null && p.BackgroundImage.Width == 4) == 2;
                TreeNode attic = Nodes(view.Nodes).FirstOrDefault(n => n.Text == "Attic");
                // The Attic is unchecked before confirming, so only the Ground story may be built.
                if (attic != null)
                    attic.Checked = false;
                return DialogResult.OK;
            });

            // The root node is named after the file without its extension, then come the building
            // and its stories, all checked at first.
            Assert.Equal(new[] { "house +", "house\\House +", "house\\House\\Ground +", "house\\House\\Attic +" }, tree);
            Assert.True(previews);
            BBuilding building = Building("House");
            Assert.Equal(new[] { "Ground" }, building.Stories.Cast<BStory>().Select(s => s.Name));
            // Ground runs from level 0 to 2.5, so its height is 2.5 − 0 = 2.5.
            Assert.Equal(2.5, building.Stories[0].Height, 6);
        }

        [Fact]
        public void ImportBuildsTheElementsOfTheChosenStoriesAtTheProjectOrigin()
        {
            // One story holds four walls of a 5×4 rectangle, and the first wall is tied to room 7.
            // The other chunks add a room label for room 7, a guide, a text, two posts, a bearer,
            // a ceiling with a hole, a door and two windows (one of them in the roof), a stair, a
            // roof and a dormer. Every position is shifted by the origin (-10, -20).
            string file = Write("model.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f, Wall(0, 0, 5, 0, 0.3f, 7), Wall(5, 0, 5, 4, 0.3f), Wall(5, 4, 0, 4, 0.2f), Wall(0, 4, 0, 0, 0.3f))),
                Origin(-10, -20), Chunk(0x1A0000, Bytes(w => { w.Write(new byte[8]); w.Write(1); w.Write(RoomLabel(1, 7, 2, 1, "Living")); })),
                Records(0x60000, Guide(1, 1, 2, 1, 6)), Records(0x90000, Label(1, 2, 3, "Kitchen")),
                Records(0x120000, Post(1, 4, 4, 0.25f)), Records(0x130000, Post(1, 1, 4, 0.5f)), Bearer(1, 0, 5, 4, 5.2f, 0.4f),
                Records(0x150000, Ceiling(1, 0, 0, 4, 0, 4, 3, 0, 3)), Records(0x160000, Hole(1, 1, 1, 2, 1, 2, 2, 1, 2)),
                Records(0x140000, Door(1, 2.5f, 0, 0.9f, 2f), Window(1, 1, 0, 1.2f, 1.4f, 0.9f), Window(1, 2, 0.8f, 0.8f, 1f, 0, true)), Records(0x100000, Stair(1, 0, 1, 0, 4, 0.9, 2.5)),
                Records(0x110000, Roof(1, 45, 0, 0, 4, 0, 4, 3, 0, 3)), Records(0x290000, Dormer(1, 2, 0.5f, 3, 0.5f)));
            // Every dialog is accepted, so all stories are built with the defaults.
            Import(file, form => DialogResult.OK);

            BStory story = Building("House").Stories[0];
            // Bearers are filtered out of the wall query, so the first wall is the one written
            // first, which the door and the window sit in.
            BaseWall wall = story.CurrentFoil.BaseObjectList.OfType<BaseWall>().First(w => !(w is BaseBearer));
            // The first wall runs from (0, 0) to (5, 0); adding the origin gives (-10, -20) to
            // (-5, -20).
            Assert.Equal("(-10, -20, 0) (-5, -20, 0)", Line(wall.CenterLine.p1, wall.CenterLine.p2));
            Assert.Equal(0.3, wall.Thickness, 6);
            // Each wall keeps its own thickness in its properties.
            Assert.Equal(new[] { 0.3, 0.3, 0.2, 0.3 }, story.CurrentFoil.BaseObjectList.OfType<BaseWall>().Where(w => !(w is BaseBearer)).Select(w => Math.Round(w.Props.Thickness, 6)));
            BaseDoor door = wall.BaseObjectList.OfType<BaseDoor>().Single();
            // The door written at (2.5, 0) lands at 2.5 − 10 = -7.5 and 0 − 20 = -20.
            Assert.Equal("(-7.5, -20)", Line(new Brivelin.CyMath.Vector2(door.Transformation.ExtractTranslate())));
            Assert.Equal(0.9, door.OpeningObjectProps.Width, 6);
            BaseWindow window = wall.BaseObjectList.OfType<BaseWindow>().Single();
            // The window written at (1, 0) lands at (1 − 10, 0 − 20) = (-9, -20).
            Assert.Equal("(-9, -20)", Line(new Brivelin.CyMath.Vector2(window.Transformation.ExtractTranslate())));
            Assert.Equal(1.2, window.OpeningObjectProps.Width, 6);
            BaseStair stair = story.CurrentFoil.BaseObjectList.OfType<BaseStair>().Single();
            var stairProps = (Brivelin.CyAEC.Elements.Stair.BaseStairProperties)stair.Properties.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Stair.BaseStairProperties));
            // The stair runs from (0, 1) to (0, 4), which becomes (-10, -19) to (-10, -16). Width
            // and top were written in centimetres as 90 and 250 and are read back in metres as 0.9
            // and 2.5.
            Assert.Equal("(-10, -19, 0) (-10, -16, 0)", Line(stairProps.InputPolygon.Points.ToArray()));
            Assert.Equal(0.9, stairProps.StairWidth, 6);
            Assert.Equal(2.5, stairProps.LevelEnd, 6);
            BaseRoofShape roof = story.CurrentFoil.BaseObjectList.OfType<BaseRoofShape>().Single();
            BaseRoofSection[] sections = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToArray();
            // The roof's outline (0,0), (4,0), (4,3), (0,3) gives one section per edge, and each
            // section's reference edge starts at a shifted corner.
            Assert.Equal("(-10, -20, 0) (-6, -20, 0) (-6, -17, 0) (-10, -17, 0)", Line(sections.Select(s => (Brivelin.CyMath.Vector3)s.SectionProperties.Data.ReferenceEdge.p1).ToArray()));
            // The pitch was written as 45 degrees and is stored in radians: 45 · π/180 = π/4.
            Assert.All(sections, s => Assert.Equal(Math.PI / 4, s.SectionProperties.Data.RoofCreases[0].Pitch, 6));
            BaseRoofWindow roofWindow = Objects(roof).OfType<BaseRoofWindow>().Single();
            // The window flagged for the roof, written at (2, 0.8), becomes a roof window at (-8,
            // -19.2) somewhere under the roof shape, which Objects searches recursively.
            Assert.Equal("(-8, -19.2)", Line(new Brivelin.CyMath.Vector2(roofWindow.Transformation.ExtractTranslate())));
            BaseDormerShape dormer = Objects(roof).OfType<BaseDormerShape>().Single();
            // The dormer hangs on the roof's first section and is as wide as the distance from (2,
            // 0.5) to (3, 0.5), which is 1.
            Assert.Same(sections[0].SectionProperties.Data, dormer.DormerProperties.ParentSection);
            Assert.Equal(1, dormer.DormerProperties.Width, 6);
            BRoom room = story.Rooms.Cast<BRoom>().Single();
            Assert.Equal("Living", room.Props.ObjectName);
            // The room label's offset (2, 1) places the room's text at (-8, -19). The room takes
            // the label's name "Living".
            Assert.Equal("(-8, -19)", Line(new Brivelin.CyMath.Vector2(room.FindChildText().Transformation.ExtractTranslate())));
            BGuide guide = story.CurrentFoil.BaseObjectList.OfType<BGuide>().Single();
            // The guide from (1, 2) to (1, 6) becomes (-9, -18) to (-9, -14).
            Assert.Equal("(-9, -18, 0) (-9, -14, 0)", Line(guide.P1, guide.P2));
            BText text = story.CurrentFoil.BaseObjectList.OfType<BText>().Single();
            Assert.Equal("Kitchen", ((Brivelin.CyCore.Text.TextProperties)text.Properties.GetTypedObject(typeof(Brivelin.CyCore.Text.TextProperties))).Text);
            // The text written at (2, 3) is placed at (-8, -17).
            Assert.Equal("(-8, -17, 0)", Line(text.Position));
            BaseSupport support = story.CurrentFoil.BaseObjectList.OfType<BaseSupport>().Single();
            // The post at (4, 4) comes back as the support at (-6, -16) with its 0.25 width, and
            // the post at (1, 4) comes back as the chimney at (-9, -16) on the story.
            Assert.Equal("(-6, -16, 0)", Line(support.Position));
            Assert.Equal(0.25, ((Brivelin.CyAEC.Elements.Support.BaseSupportProperties)support.Properties[0]).Width, 6);
            BaseChimney chimney = story.CurrentFoil.BaseObjectList.OfType<BaseChimney>().Single();
            Assert.Equal("(-9, -16, 0)", Line(chimney.Position));
            Assert.Same(story, chimney.Story);
            BaseBearer bearer = story.CurrentFoil.BaseObjectList.OfType<BaseBearer>().Single();
            // The bearer's rectangle spans y from 5 to 5.2, so its centre line lies at 5.1 − 20 =
            // -14.9 and runs from x = -10 to -6. The height written, 0.4, is kept.
            Assert.Equal("(-10, -14.9, 0) (-6, -14.9, 0)", Line(bearer.CenterLine.p1, bearer.CenterLine.p2));
            Assert.Equal(0.4, (double)bearer.Height, 6);
            BaseCeiling ceiling = story.CurrentFoil.BaseObjectList.OfType<BaseCeiling>().Single();
            Assert.Equal("(-10, -20) (-6, -20) (-6, -17) (-10, -17)", string.Join(" ", ceiling.Contour.Points.Select(Line)));
            BaseHole hole = ceiling.BaseObjectList.OfType<BaseHole>().Single();
            // The hole's outline (1,1) to (2,2) has its centre at (1.5, 1.5), giving (-8.5, -18.5)
            // and a bounding-box width of 1.
            Assert.Equal("(-8.5, -18.5)", Line(new Brivelin.CyMath.Vector2(hole.Transformation.ExtractTranslate())));
            Assert.Equal(1, hole.Contour.GetBBox().Width, 6);
        }

        [Fact]
        public void ImportedDoorsAndWindowsKeepTheirSizesAndTheDoorToolItsDefault()
        {
            // The door tool's default width is read before the import, so the end of the test can
            // show that importing left it unchanged.
            double defaultWidth = ((Brivelin.CyAEC.Elements.Openings.BaseDoorProperties)Application.BaseProps.FindBaseProperties(typeof(BaseDoor), 0, typeof(Brivelin.CyAEC.Elements.Openings.BaseDoorProperties))).Width;
            // A 12-long wall carries doors at x = 1 and 3 and windows at x = 5 and 7, each with a
            // different size.
            string file = Write("openings.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f, Wall(0, 0, 12, 0, 0.3f))),
                Records(0x140000, Door(1, 1, 0, 0.9f, 2f), Door(1, 3, 0, 1.1f, 2.2f), Window(1, 5, 0, 1.2f, 1.4f, 0.9f), Window(1, 7, 0, 0.6f, 0.8f, 1f)));
            Import(file, form => DialogResult.OK);

            BaseWall wall = Building("House").Stories[0].CurrentFoil.BaseObjectList.OfType<BaseWall>().Single();
            // Formats each opening as "width x height" in list order, so both the sizes and the
            // order are compared.
            Func<IEnumerable<BaseOpening>, string> sizes = openings => string.Join(" ", openings.Select(o => o.OpeningObjectProps.Width + "x" + o.OpeningObjectProps.Height));
            Assert.Equal("0.9x2 1.1x2.2", sizes(wall.BaseObjectList.OfType<BaseDoor>()));
            Assert.Equal("1.2x1.4 0.6x0.8", sizes(wall.BaseObjectList.OfType<BaseWindow>()));
            // The lone wall's sides are outside: the doors take the extended outside door's data.
            Assert.All(wall.BaseObjectList.OfType<BaseDoor>(), d => Assert.EndsWith(ResourceHelper.GetString("filDefaultDoorOutside"), ((Brivelin.CyAEC.Elements.Openings.BaseDoorProperties)d.OpeningObjectProps).ObjectFile));

            // The default door tool is clicked and a door is placed by hand at (10, 0) on the same
            // wall. Its width must equal the default read before the import.
            _program.Click(Brivelin.PlugIns.ConstructionalParts.ResourceHelper.GetGuid("DoorToolDefault").ToString());
            _program.HandPoint(10, 0);
            Assert.Equal(defaultWidth, wall.BaseObjectList.OfType<BaseDoor>().Last().OpeningObjectProps.Width);
        }

        [Fact]
        public void ADoorOffEveryWallIsSkippedAndTheNextOpeningIsStillRead()
        {
            // The door carries 100 bytes of additional data after its record (their size is the int at 94).
            byte[] door = Door(1, 5, 6, 0.9f, 2f).Concat(new byte[100]).ToArray();
            // The size 100 is written into the door's trailing zero bytes at offset 94. The door
            // bytes are 12 + 90 = 102 long, so offset 94 lies in its final ten bytes.
            BitConverter.GetBytes(100).CopyTo(door, 94);
            // The door at (5, 6) is off the wall, which runs along y = 0 from x = 0 to 12. The
            // window at (5, 0) is on it.
            string file = Write("offwall.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f, Wall(0, 0, 12, 0, 0.3f))),
                Records(0x140000, door, Window(1, 5, 0, 1.2f, 1.4f, 0.9f)));
            Import(file, form => DialogResult.OK);

            BaseWall wall = Building("House").Stories[0].CurrentFoil.BaseObjectList.OfType<BaseWall>().Single();
            // No door is built, yet the window still is, which shows the reader skipped the door's
            // extra 100 bytes before reading the next opening.
            Assert.Empty(wall.BaseObjectList.OfType<BaseDoor>());
            Assert.Equal(1.2, wall.BaseObjectList.OfType<BaseWindow>().Single().OpeningObjectProps.Width, 6);
        }

        [Fact]
        public void PostProcessingSetsTheNorthArrowFromTheCompass()
        {
            // The document's north arrow (a template brings it).
            var northArrow = new BNorthArrow(_document);
            // The arrow is inserted without undo, directly under the environment, before the
            // import runs.
            _document.Insert(northArrow, AECManager.GetEnvironment(_document), Document.UndoMode.WithoutUndo);
            string file = Write("north.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)), Origin(-10, -20), Compass(3, 4, 0.5f));
            Import(file, form => DialogResult.OK);

            // The compass at (3, 4) plus the origin (-10, -20) gives (-7, -16), and the bearing
            // 0.5 becomes the arrow's Rotation unchanged.
            Assert.Equal("(-7, -16)", Line(northArrow.Props.Position));
            Assert.Equal(0.5, northArrow.Props.Rotation, 6);
        }

        [Fact]
        public void MissingTextureIsListedAndReplacedByTheFileChosenForIt()
        {
            // oak.png is written to disk, while pine.png is only a path, so the texture the file
            // names is missing.
            string oak = Png("oak.png");
            string pine = Path.Combine(_folder, "pine.png");
            string file = Write("textures.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)), Textures(7, pine));
            var listed = new List<string>();
            Import(file, form =>
            {
                ListBox list = All(form).OfType<ListBox>().SingleOrDefault();
                if (form is ReplaceTexturesDialog)
                {
                    // The dialog first lists the missing path, then the replacement chosen for it.
                    listed.Add(((IReplaceableItem)list.Items[0]).Text);
                    list.SelectedIndex = 0;
                    // Clicking the list, through its OnClick method invoked by the fixture, opens
                    // a file dialog that is answered with the oak file.
                    Dialogs.Answer(() => ProgramFixture.Invoke(list, "OnClick", EventArgs.Empty), Dialogs.FileName(oak));
                    listed.Add(((IReplaceableItem)list.Items[0]).Text);
                    // The search paths (the older program's folders, none here) are searched and every texture checked again.
                    All(form).OfType<Button>().Single(b => b.Name == "btnSearchPaths").PerformClick();
                    // After the search the replaced texture must count as found, because the oak
                    // file exists.
                    listed.Add(((IReplaceableItem)list.Items[0]).IsMissing ? "missing" : "found");
                }
                return DialogResult.OK;
            });

            Assert.Equal(new[] { pine, oak, "found" }, listed);
        }

        [Fact]
        public void MissingObjectIsListedAndReplacedByTheFileChosenForIt()
        {
            string table = Path.Combine(_folder, "table.cyg");
            // Only table.cyg is written, so chair.cyg, which the project names, is missing.
            Assert.True(SceneManager.WriteSceneNode(new GeometryNode(), table));
            string chair = Path.Combine(_folder, "chair.cyg");
            string file = Write("missing.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)), Object(chair));
            var listed = new List<string>();
            Import(file, form =>
            {
                ListBox list = All(form).OfType<ListBox>().SingleOrDefault();
                if (form is ReplaceObjectsDialog)
                {
                    listed.Add(((IReplaceableItem)list.Items[0]).Text);
                    list.SelectedIndex = 0;
                    // Clicking the entry opens a file dialog answered with the table file, and the
                    // search then finds the replacement on disk.
                    Dialogs.Answer(() => ProgramFixture.Invoke(list, "OnClick", EventArgs.Empty), Dialogs.FileName(table));
                    All(form).OfType<Button>().Single(b => b.Name == "btnSearchPaths").PerformClick();
                    listed.Add(((IReplaceableItem)list.Items[0]).Text + (((IReplaceableItem)list.Items[0]).IsMissing ? " missing" : " found"));
                }
                return DialogResult.OK;
            });

            Assert.Equal(new[] { chair, table + " found" }, listed);
            // The single mesh object in the document takes the replacement's file name.
            Assert.Equal(table, _document.GetAllObjects(_document.DocumentGroup).OfType<BMeshObject>().Single().FileName);
        }

        [Fact]
        public void PostProcessingLoadsTheObjectsAndTheirTexturesAndPlacesThem()
        {
            string chair = Path.Combine(_folder, "chair.cyg");
            // The chair file carries its own 1×1 texture, while the project's texture 7 is the 2×2
            // oak.png.
            Assert.True(SceneManager.WriteSceneNode(new GeometryNode { Material = new Material { BaseTexture = new Texture(new Bitmap(1, 1)) } }, chair));
            string file = Write("objects.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)), Origin(-10, -20), Textures(7, Png("oak.png")),
                Object(chair));
            Import(file, form => DialogResult.OK);

            BMeshObject mesh = _document.GetAllObjects(_document.DocumentGroup).OfType<BMeshObject>().Single();
            Assert.Equal(chair, mesh.FileName);
            // The object written at (2, 3) is placed at (2 − 10, 3 − 20, 0) = (-8, -17, 0).
            Assert.Equal("(-8, -17, 0)", Line(mesh.Position));
            // A width of 2 shows the mesh material took the project's texture 7, not the 1-pixel
            // texture stored in the chair file.
            Assert.Equal(2, mesh.VisualizationMaterials[0].BaseTexture.Image.Width);
        }

        /// <summary>
        /// Yields every descendant of the object depth-first, so elements nested under the roof's
        /// sections are found too.
        /// </summary>
        private static IEnumerable<IBaseObject> Objects(IBaseObject parent)
        {
            foreach (IBaseObject child in parent.BaseObjectList)
            {
                yield return child;
                foreach (IBaseObject grandChild in Objects(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void ExtendedDoorPagesEditTheDoorDataKeptAsDefaults()
        {
            string file = Write("doors.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)));
            var seen = new List<string>();
            // The same file is imported twice. Each time the extended-data dialog is opened, every
            // door page's frame width is recorded and set to 0.09 and the dialog confirmed, and
            // then the import itself is cancelled.
            for (int i = 0; i < 2; i++)
                Import(file, form =>
                {
                    Button extended = All(form).OfType<Button>().Single(b => b.Name == "btnExtendedData");
                    Dialogs.Answer(() => extended.PerformClick(), dialog =>
                    {
                        foreach (AcpExtendedDoorPage page in All(dialog).OfType<AcpExtendedDoorPage>())
                        {
                            var width = (Brivelin.CyGUI.Controls.NumericEditor)All(page).Single(c => c.Name == "numFrameWidth");
                            // Each entry holds the page's caption and frame width, marked when the
                            // width editor is disabled.
                            seen.Add(page.Text + " " + width.Value + (width.Enabled ? "" : " (no frame)"));
                            width.Value = 0.09;
                        }
                        return DialogResult.OK;
                    });
                    return DialogResult.Cancel;
                });

            // The inside door has its enclosing frame, the outside one none; the values confirmed are the next import's defaults.
            Assert.Equal(new[] { "strDoorInside 0.06", "strDoorOutside 0.06 (no frame)", "strDoorInside 0.09", "strDoorOutside 0.09 (no frame)" }, seen);
        }

        [Fact]
        public void WarningsReportListsWhatCouldNotBeImported()
        {
            // An opening record starts with 12, 0 and its type, as Door (type 2) and Window (type
            // 3) show. This record has type 9.
            string file = Write("warnings.acp", Levels("House"), Stories(0, Story(1, "Ground", 0, 2.5f)),
                Records(0x140000, Bytes(w => { w.Write(12); w.Write(0); w.Write(9); })));
            string report = null;
            Import(file, form =>
            {
                if (form is WarningsDialog)
                    report = All(form).OfType<TextBox>().Single().Text;
                return DialogResult.OK;
            });

            // The warnings text names the unknown opening type 9, and the building is still
            // created despite the warning.
            Assert.Contains("strWarningUnknownOpening 9", report);
            Assert.NotNull(Building("House"));
        }

        [Fact]
        public void FileWithoutTheHeaderIsRefusedAndBuildsNothing()
        {
            string file = Path.Combine(_folder, "other.acp");
            // 400 zero bytes lack the header signature, so the import must refuse the file.
            File.WriteAllBytes(file, new byte[400]);
            int buildings = AECManager.GetEnvironment(_document).Buildings.Count;

            List<string> shown = Import(file, form => DialogResult.OK);

            // A message box appears, the import dialog never does, and the number of buildings
            // stays the same.
            Assert.Contains(shown, s => s.StartsWith("MessageBoxForm"));
            Assert.DoesNotContain(shown, s => s.StartsWith("AcpImportDialog"));
            Assert.Equal(buildings, AECManager.GetEnvironment(_document).Buildings.Count);
        }

        private static string Line(params Brivelin.CyMath.Vector3[] points)
        {
            // Formats each point as "(x, y, z)" with the default number formatting and separates
            // points by spaces, which is the form the assertions compare against.
            return string.Join(" ", points.Select(p => string.Format("({0}, {1}, {2})", p.x, p.y, p.z)));
        }

        private static string Line(Brivelin.CyMath.Vector2 point)
        {
            return string.Format("({0}, {1})", point.x, point.y);
        }

        /// <summary>
        /// Yields every control under the parent depth-first, so controls inside panels and tab
        /// pages are found.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in All(control))
                    yield return child;
            }
        }

        /// <summary>
        /// Walks a TreeView's nodes depth-first, each node before its children.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        // ---- A project file as the importer reads it: a header, the chunk table, the chunks' data (a combined
        // ---- chunk holds the table of its sub-chunks), each chunk with the CRC of its data.

        private string Write(string name, params Tuple<uint, byte[][]>[] chunks)
        {
            // The header is a 16-byte ASCII signature ending in a NUL, two ushorts (0 and 1) and
            // eight zero bytes, which brings the chunk count to offset 28. Zero bytes are then
            // reserved until the table ends: 32 + 68 = 100 is where the table starts, followed by
            // 16 bytes per chunk.
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            w.Write(Encoding.ASCII.GetBytes("ArCon - Projekt\0"));
            w.Write((ushort)0);
            w.Write((ushort)1);
            w.Write(new byte[8]);
            w.Write(chunks.Length);
            w.Write(new byte[68 + 16 * chunks.Length]);
            for (int i = 0; i < chunks.Length; i++)
            {
                uint id = chunks[i].Item1;
                byte[][] data = chunks[i].Item2;
                // Ids from 0x40000 to 0x40090 are the per-building story chunks that Stories
                // produces for buildings 0 to 9. Such a chunk stores a sub-chunk count and a
                // 16-byte entry per sub-chunk, while any other chunk stores only its first data
                // array.
                bool combined = id >= 0x40000 && id <= 0x40090;
                byte[] table = combined ? Bytes(t => { t.Write(data.Length); t.Write(new byte[16 * data.Length]); }) : data[0];
                long at = Append(stream, table);
                // Entry i is written at 100 + 16·i into the space reserved above. Sub-chunk j's
                // entry sits at the chunk's address + 4 + 16·j, just after the count, with id 0.
                Header(stream, 100 + 16 * i, id, at, table);
                for (int j = 0; combined && j < data.Length; j++)
                    Header(stream, at + 4 + 16 * j, 0, Append(stream, data[j]), data[j]);
            }
            string file = Path.Combine(_folder, name);
            File.WriteAllBytes(file, stream.ToArray());
            return file;
        }

        private static long Append(MemoryStream stream, byte[] data)
        {
            // Data is always appended at the current end, because Header moves Position back into
            // the reserved space.
            long at = stream.Length;
            stream.Position = at;
            stream.Write(data, 0, data.Length);
            return at;
        }

        private static void Header(MemoryStream stream, long position, uint id, long address, byte[] data)
        {
            // Writes an entry's id, address, length and the CRC-32 of the data over the reserved
            // zeros. The address and length are truncated to 32 bits.
            stream.Position = position;
            var w = new BinaryWriter(stream);
            w.Write(id);
            w.Write((uint)address);
            w.Write((uint)data.Length);
            w.Write(Crc32.Encode(data, (uint)data.Length));
        }

        private static byte[] Bytes(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            // Collects whatever the callback writes into a new byte array.
            write(new BinaryWriter(stream));
            return stream.ToArray();
        }

        private static Tuple<uint, byte[][]> Chunk(uint id, params byte[][] data)
        {
            return Tuple.Create(id, data);
        }

        private static void Text(BinaryWriter w, string text, int length)
        {
            // Pads with NUL to the given length. PadRight never truncates, so a longer text writes
            // all its characters.
            w.Write(Encoding.ASCII.GetBytes(text.PadRight(length, '\0')));
        }

        private static Tuple<uint, byte[][]> Preview()
        {
            // A 4×3 bitmap is saved as PNG. The chunk stores it twice, each copy preceded by its
            // length.
            byte[] image = Bytes(w =>
            {
                using (var bitmap = new Bitmap(4, 3))
                {
                    var png = new MemoryStream();
                    bitmap.Save(png, ImageFormat.Png);
                    w.Write(png.ToArray());
                }
            });
            return Chunk(0x390001, Bytes(w =>
            {
                w.Write(new byte[16]);
                w.Write(0);
                w.Write(image.Length);
                w.Write(image.Length);
                w.Write(image);
                w.Write(image);
            }));
        }

        /// <summary>The buildings ("levels"): a count, then a record of 28 bytes and the name each.</summary>
        private static Tuple<uint, byte[][]> Levels(params string[] names)
        {
            return Chunk(0x1C0000, Bytes(w =>
            {
                w.Write(new byte[8]);
                w.Write(names.Length);
                w.Write(new byte[4 + 4 * names.Length]);
                foreach (string name in names)
                {
                    // Each building record starts with its size, 28: four ints (16 bytes) plus 12
                    // zero bytes. The name follows with its length given in the third int.
                    w.Write(28);
                    w.Write(0);
                    w.Write(name.Length);
                    w.Write(0);
                    w.Write(new byte[12]);
                    Text(w, name, name.Length);
                }
            }));
        }

        private static Tuple<uint, byte[][]> Stories(int building, params byte[][] stories)
        {
            // Each building gets its own id 16 apart: building 0 → 0x40000, building 1 → 0x40010.
            return Chunk(0x40000u + (uint)(building * 16), stories);
        }

        /// <summary>A story: its id, levels and name (at 424), then its walls.</summary>
        private static byte[] Story(byte id, string name, float level, float top, params byte[][] walls)
        {
            return Bytes(w =>
            {
                // The first int, 456, is where the name ends. The fields take 4+4+1+1+4+4 = 18
                // bytes, padding to 424 puts the name at 424, and its 32 bytes end at 456.
                w.Write(456);
                w.Write(0);
                w.Write((byte)0);
                w.Write(id);
                w.Write(level);
                w.Write(top);
                w.Write(new byte[424 - 18]);
                Text(w, name, 32);
                // A 12-byte block follows the name, holding the number of walls, and the wall
                // records come after it.
                w.Write(12);
                w.Write(0);
                w.Write(walls.Length);
                foreach (byte[] wall in walls)
                    w.Write(wall);
            });
        }

        /// <summary>A wall record from its two points; with a room id, a texture segment of each face (sides 0 and 2) bound to that room.</summary>
        private static byte[] Wall(float x1, float y1, float x2, float y2, float thickness, int room = 0)
        {
            return Bytes(w =>
            {
                // 159 is the record's length before its texture segments: 36 bytes of fields, 51
                // zero bytes, four counts (16) and 56 zero bytes. With a room id, each of the two
                // faces adds a 205-byte segment whose third int is the room.
                w.Write(159);
                w.Write(0);
                foreach (float value in new[] { x1, y1, x2, y2 })
                    w.Write(value);
                w.Write(0);
                w.Write(1);
                w.Write(thickness);
                w.Write(new byte[47 + 4]);
                foreach (int count in room == 0 ? new[] { 0, 0, 0, 0 } : new[] { 1, 0, 1, 0 })
                    w.Write(count);
                w.Write(new byte[4 + 24 + 4 + 24]);
                for (int side = 0; room != 0 && side < 2; side++)
                {
                    w.Write(205);
                    w.Write(0);
                    w.Write(room);
                    w.Write(new byte[205 - 12]);
                }
            });
        }

        /// <summary>A room label record: its story, room, the label's offset and the room's name after the 200 bytes of its header.</summary>
        private static byte[] RoomLabel(int story, int room, float x, float y, string name)
        {
            return Bytes(w =>
            {
                // Six ints (24 bytes) and 72 zero bytes put the label offset at 96. The remaining
                // 88 bytes complete the 200-byte header, and the name follows.
                foreach (int value in new[] { 200, 0, story, name.Length, 0, room })
                    w.Write(value);
                w.Write(new byte[20 + 8 + 32 + 4 + 4 + 4]);
                w.Write(x);
                w.Write(y);
                w.Write(new byte[200 - 24 - 72 - 8]);
                Text(w, name, name.Length);
            });
        }

        /// <summary>A chunk of records of a building: a count at 8, then the records.</summary>
        private static Tuple<uint, byte[][]> Records(uint id, params byte[][] records)
        {
            return Chunk(id, Bytes(w =>
            {
                // The record count sits at offset 8, after eight zero bytes, and the records
                // follow back to back.
                w.Write(new byte[8]);
                w.Write(records.Length);
                foreach (byte[] record in records)
                    w.Write(record);
            }));
        }

        /// <summary>A support or chimney record (96 bytes): its story, position, kind and a square section of the width.</summary>
        private static byte[] Post(int story, float x, float y, float width)
        {
            return Bytes(w =>
            {
                // Nine 4-byte fields take 36 bytes, and 60 zero bytes complete the 96 given first.
                // The width is written twice, making the section square.
                w.Write(96);
                w.Write(0);
                w.Write(story);
                w.Write(x);
                w.Write(y);
                w.Write(0);
                w.Write(width);
                w.Write(width);
                w.Write(2f);
                w.Write(new byte[96 - 36]);
            });
        }

        /// <summary>The bearers' chunk with one upstand bearer over a rectangle (its corners, texture and side records empty).</summary>
        private static Tuple<uint, byte[][]> Bearer(int story, float x1, float y1, float x2, float y2, float height)
        {
            return Chunk(0x280000, Bytes(w =>
            {
                w.Write(0);
                w.Write(1);
                w.Write(0);
                // Counted from its own size field, the record is 4+4+4 = 12 bytes, plus 32 for the
                // four corners, 323 zero bytes, 12 for the extent and height, and 1 for the flag:
                // 380 in all. The extent is the rectangle's width and depth, for example (4, 0.2)
                // in the element test.
                w.Write(380);
                w.Write(0);
                w.Write(story);
                foreach (float value in new[] { x1, y1, x2, y1, x2, y2, x1, y2 })
                    w.Write(value);
                w.Write(new byte[8 + 47 + 4 * 63 + 16]);
                w.Write(x2 - x1);
                w.Write(y2 - y1);
                w.Write(height);
                w.Write(true);
            }));
        }

        /// <summary>A ceiling record (213 bytes, its texture records empty) followed by its outline.</summary>
        private static byte[] Ceiling(int story, params float[] xy)
        {
            return Bytes(w =>
            {
                w.Write(213);
                w.Write(0);
                w.Write(story);
                w.Write(0);
                w.Write(0);
                // The sixth int is the outline's size, 20 + 4 per coordinate. Six ints plus 189
                // zero bytes make the 213-byte record, and the outline then starts with its own
                // 20-byte header and point count.
                w.Write(20 + 4 * xy.Length);
                w.Write(new byte[213 - 24]);
                w.Write(20);
                w.Write(new byte[12]);
                w.Write(xy.Length / 2);
                foreach (float value in xy)
                    w.Write(value);
            });
        }

        private string Png(string name)
        {
            string file = Path.Combine(_folder, name);
            // Saves a 2×2 PNG, so a loaded texture can be recognised by its width of 2.
            using (var bitmap = new Bitmap(2, 2))
                bitmap.Save(file, ImageFormat.Png);
            return file;
        }

        /// <summary>The objects' chunk with one object of the file at (2, 3), given the texture of id 7.</summary>
        private static Tuple<uint, byte[][]> Object(string file)
        {
            return Chunk(0x30000, Bytes(w =>
            {
                w.Write(new byte[57]);
                w.Write(1);
                w.Write(new byte[20]);
                w.Write(4096);
                w.Write(new byte[8]);
                // Of these floats, the fifth and sixth, 2 and 3, are the position the object test
                // expects shifted to (-8, -17).
                foreach (float value in new[] { 1f, 1f, 1f, 0f, 2f, 3f, 0f })
                    w.Write(value);
                w.Write(new byte[17]);
                w.Write(file.Length);
                w.Write(new byte[24]);
                Text(w, file, file.Length);
                w.Write(new byte[8]);
                // After the file name, a count of 1 and then the texture id 7, which the Textures
                // helper registers.
                w.Write(1);
                w.Write(7);
            }));
        }

        /// <summary>The textures' chunk with one texture file under its id.</summary>
        private static Tuple<uint, byte[][]> Textures(short id, string file)
        {
            return Chunk(0xA0000, Bytes(w =>
            {
                w.Write(new byte[8]);
                w.Write(1);
                // The record size counts 4 bytes for itself, 2 for the short id and 10 zero bytes
                // (16 in all), plus the file name.
                w.Write(16 + file.Length);
                w.Write(id);
                w.Write(new byte[10]);
                Text(w, file, file.Length);
            }));
        }

        /// <summary>An opening record of a door (type 2) and the door's record (90 bytes): story, position, size.</summary>
        private static byte[] Door(int story, float x, float y, float width, float height)
        {
            return Bytes(w =>
            {
                // The first 12 bytes are the opening header with type 2. The door's own record
                // follows: three ints, the position, 52 zero bytes, the size and 10 zero bytes,
                // which is 12+8+52+8+10 = 90 bytes.
                w.Write(12);
                w.Write(0);
                w.Write(2);
                w.Write(90);
                w.Write(0);
                w.Write(story);
                w.Write(x);
                w.Write(y);
                w.Write(new byte[52]);
                w.Write(width);
                w.Write(height);
                w.Write(new byte[10]);
            });
        }

        /// <summary>An opening record of a window (type 3) in a wall or a roof: its record (story, position, size, no symbol) and an empty texture list.</summary>
        private static byte[] Window(int story, float x, float y, float width, float height, float parapet, bool roof = false)
        {
            // A wall window's record is 20+12+8+40+12+12 = 104 bytes. A roof window replaces the
            // last 12 bytes with 4 and adds 20 before the size, giving 116.
            byte[] record = Bytes(w =>
            {
                w.Write(new byte[20]);
                foreach (int value in new[] { 12, 0, story })
                    w.Write(value);
                w.Write(x);
                w.Write(y);
                foreach (int value in new[] { 0, 65278, 0, 1, roof ? 1 : 0, 0, 0, 0, 0, 0 })
                    w.Write(value);
                if (roof)
                    w.Write(new byte[4 + 16]);
                foreach (float value in new[] { width, height, parapet })
                    w.Write(value);
                w.Write(new byte[roof ? 4 : 12]);
            });
            return Bytes(w =>
            {
                // The opening header's fourth int is the record's size plus its own 4 bytes. An
                // empty 12-byte texture list follows the record.
                foreach (int value in new[] { 12, 0, 3, 4 + record.Length })
                    w.Write(value);
                w.Write(record);
                w.Write(new byte[12]);
            });
        }

        /// <summary>A straight stair record (161 bytes) between two points, its empty texture list and its parameters (width and levels in cm).</summary>
        private static byte[] Stair(int story, float x1, float y1, float x2, float y2, double width, double top)
        {
            return Bytes(w =>
            {
                foreach (int value in new[] { 161, 0, story, 0, 12 + 1152, 0, 0 })
                    w.Write(value);
                foreach (float value in new[] { x1, y1, x2, y2, x2, y2 })
                    w.Write(value);
                w.Write(new byte[5 + 4 + 68 + 8]);
                w.Write(1);
                w.Write(new byte[20 + 12]);
                // The parameter block is nine doubles (72 bytes) padded to 1152, the size named in
                // the record's fifth int. The width and the top are stored in centimetres, for
                // example 0.9 → 90.
                foreach (double value in new[] { 0, 0, 100 * width, 0, 0, 0, 0, 100 * top, 0 })
                    w.Write(value);
                w.Write(new byte[1152 - 72]);
            });
        }

        /// <summary>A roof record over an outline: its empty texture list, the outline and the roof's info (a section of one crease of the pitch, in degrees, per edge).</summary>
        private static byte[] Roof(int story, double pitch, params float[] xy)
        {
            byte[] info = Bytes(w =>
            {
                w.Write(new byte[12 + 8 + 48]);
                w.Write(24.0);
                w.Write(8.0);
                w.Write(new byte[8 * 23 + 464 + 4 + 400 + 4]);
                // The edge count sits inside the info block, and one section per edge follows,
                // each holding a single crease whose pitch is in degrees.
                w.Write(xy.Length / 2);
                w.Write(new byte[84]);
                for (int i = 0; i < xy.Length / 2; i++)
                {
                    w.Write(new byte[16]);
                    w.Write(1);
                    w.Write(new byte[4 + 32 + 56]);
                    w.Write(pitch);
                    w.Write(new byte[8 + 8 + 72]);
                }
            });
            return Bytes(w =>
            {
                // Fifteen ints make 60 bytes, the value written first. The sixth int is the point
                // count and the seventh the info block's length. Twelve zero bytes, the outline
                // and the info follow.
                foreach (int value in new[] { 60, 0, story, 0, 0, xy.Length / 2, info.Length, 0, 0, 0, 0, 0, 0, 0, 0 })
                    w.Write(value);
                w.Write(new byte[12]);
                foreach (float value in xy)
                    w.Write(value);
                w.Write(info);
            });
        }

        /// <summary>A dormer record (160 bytes, and as many after it: the reader wants the record's and its extension's size from its start) of the symmetric gable type at a point, as wide as its distance to the second.</summary>
        private static byte[] Dormer(int story, params float[] xy)
        {
            return Bytes(w =>
            {
                foreach (int value in new[] { 160, 160, story, 0, 1, 0, xy.Length / 2 })
                    w.Write(value);
                foreach (float value in xy)
                    w.Write(value);
                // The padding makes the record and its extension 160 bytes each. With four
                // coordinates this is 28 + 16 + 116 + 160 = 320 bytes in all.
                w.Write(new byte[160 - 28 - 4 * xy.Length + 160]);
            });
        }

        /// <summary>A hole record (20 bytes) followed by its outline.</summary>
        private static byte[] Hole(int story, params float[] xy)
        {
            return Bytes(w =>
            {
                // The record has the same shape as the ceiling's tail: five ints (20 bytes) giving
                // the outline's size 20 + 4 per coordinate, then the outline's 20-byte header, its
                // point count and its coordinates.
                w.Write(20);
                w.Write(0);
                w.Write(story);
                w.Write(20 + 4 * xy.Length);
                w.Write(0);
                w.Write(20);
                w.Write(new byte[12]);
                w.Write(xy.Length / 2);
                foreach (float value in xy)
                    w.Write(value);
            });
        }

        /// <summary>A guide line between two points on the story.</summary>
        private static byte[] Guide(byte story, float x1, float y1, float x2, float y2)
        {
            return Bytes(w =>
            {
                // The fields add up to 32 bytes: 4 + 1 + 16 for the points, then 2 + 4 + 1 (the
                // story) + 4.
                w.Write(32);
                w.Write(false);
                foreach (float value in new[] { x1, y1, x2, y2 })
                    w.Write(value);
                w.Write((short)0);
                w.Write(new byte[4]);
                w.Write(story);
                w.Write(0);
            });
        }

        /// <summary>A text at a point of the story: its font record, position and characters.</summary>
        private static byte[] Label(byte story, float x, float y, string text)
        {
            return Bytes(w =>
            {
                // 97 is the length of everything before the text: 4+4+12+4+8+32 bytes of font
                // data, 8 zero bytes, 8 for the position, 1 for the story and 4+4+8 more. The text
                // is written with one trailing NUL.
                w.Write(97);
                w.Write(-16);
                w.Write(new byte[12]);
                w.Write(400);
                w.Write(new byte[8]);
                Text(w, "Arial", 32);
                w.Write(new byte[8]);
                w.Write(x);
                w.Write(y);
                w.Write(story);
                w.Write(0);
                w.Write(text.Length);
                w.Write(new byte[8]);
                Text(w, text, text.Length + 1);
            });
        }

        /// <summary>The project's origin (stored negated) and scale.</summary>
        private static Tuple<uint, byte[][]> Origin(float x, float y)
        {
            return Chunk(0x10000, Bytes(w =>
            {
                w.Write(new byte[29]);
                // The origin is stored negated, so (-10, -20) is written as (10, 20). The importer
                // adds (-10, -20) to every imported position.
                w.Write(-x);
                w.Write(-y);
                w.Write(0f);
                w.Write((byte)1);
                w.Write((byte)0);
            }));
        }

        /// <summary>The compass: the north arrow's position and bearing.</summary>
        private static Tuple<uint, byte[][]> Compass(float x, float y, float bearing)
        {
            return Chunk(0x180000, Bytes(w =>
            {
                w.Write(0x24);
                w.Write(new byte[16]);
                // The arrow's position and bearing follow the first int and 16 zero bytes, in the
                // order the north-arrow test checks.
                w.Write(x);
                w.Write(y);
                w.Write(bearing);
                w.Write(0);
            }));
        }
    }
}
