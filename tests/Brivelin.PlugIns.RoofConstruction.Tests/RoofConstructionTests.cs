/*
 * Integration tests that drive the running program's main window through the roof construction
 * plug-in and its neighbours. Each test gets its own document from the shared ProgramFixture,
 * starts tools by clicking category and tool entries as a user does, hands model points to the
 * active view, and then inspects the objects the document holds. Modal dialogs are answered by
 * Answer, which arms a polling timer; it must be armed before the step that shows the dialog, and
 * Dispose drops any timer still waiting. Helpers read private fields of the window through
 * ProgramFixture.Field to reach tool data and menus. Contents turns objects into sorted strings,
 * so that a saved and reopened document, or originals and their copies, can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.PlugIns.RoofConstruction.Openings;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.RoofConstruction.Tests
{
    /// <summary>
    /// Tests in the "Program" collection share one ProgramFixture, and xUnit runs a collection's
    /// tests one after another, which the shared window and the static timer list rely on.
    /// </summary>
    [Collection("Program")]
    public class RoofConstructionTests : IDisposable
    {
        /// <summary>
        /// Timers armed by Answer that have not yet found their dialog. The list is static because
        /// Answer is static, and it is emptied by ForgetAnswers.
        /// </summary>
        private static readonly List<Timer> s_answers = new List<Timer>();
        private readonly ProgramFixture m_program;
        private readonly Document _document;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts on a fresh document. The
        /// window is ensured first because NewDocument and every click go through it.
        /// </summary>
        public RoofConstructionTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            _document = m_program.NewDocument();
        }

        /// <summary>The plug-in's category in the main window.</summary>
        private CategoryToolsData Category
        {
            get
            {
                // The category table is a private field of the window, read by reflection. Single
                // fails the test if no category, or more than one, belongs to a RoofConstruction
                // plug-in. The lookup runs again on every access.
                return ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn is RoofConstruction);
            }
        }

        public void Dispose()
        {
            // Stray timers are disposed before the document closes, so an answer that a test armed
            // but never used cannot act on a dialog shown later.
            ForgetAnswers();
            Application.DocManager.CloseDocument(_document);
        }

        /// <summary>A dialog a test waited for and did not get is not answered later.</summary>
        private static void ForgetAnswers()
        {
            // Disposing a timer stops its ticks. Clearing the list keeps it from growing from one
            // test to the next.
            foreach (Timer timer in s_answers)
                timer.Dispose();
            s_answers.Clear();
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsToolsTypesPropertiesAndTimberListEntry()
        {
            Assert.Contains(Application.PlugIns, p => p is RoofConstruction);
            CategoryToolsData category = Category;
            // The roof category holds 004's four tools first; the solar plug-in (013) adds its tools after them.
            Assert.Equal(new[] { "Dachkonstruktion", "Gauben", "Dachfenster", "Solarmodul" }, category.CategoryTools.Take(4).Select(t => t.ToolName));
            // The first tool's first sub tool holds three how-tools. StartHowTool(0, 0, 0), (0, 0,
            // 1) and (0, 0, 2) reach them below as the rectangle, polygon and one-point roof
            // tools.
            Assert.Equal(3, category.CategoryTools[0].SubOrHowTools[0].SubOrHowTools.Count);
            // The dormer tool lists seven sub tools. The tests below use indices 0 (gable), 1
            // (shed) and 2 (hip).
            Assert.Equal(7, category.CategoryTools[1].SubOrHowTools.Count);
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BaseRoofShape));
            Assert.Contains(Application.BaseObjectTypes, t => t.ObjectType == typeof(BaseDormerShape));
            Assert.IsType<RoofShapeProperties>(Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape)));
            // The dormer properties are registered under the dormer type with the shape's enum
            // value as index, so looking up Hip must return properties typed Hip.
            Assert.Equal(eDormerTypes.Hip, ((DormerShapeProperties)Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), (int)eDormerTypes.Hip, typeof(DormerShapeProperties))).Typ);
            Assert.Equal("Holzliste", TimberListItem().Text);
            // The toggle is found through its resource GUID, which is the same id the cladding
            // test clicks.
            Assert.NotNull(m_program.Window.FindToolByID(ResourceHelper.GetGuid("CladdingOnOff").ToString()));
        }

        [Fact]
        public void RectangleRoofIsInsertedOverTheTwoCornersAfterItsDialog()
        {
            string title = null;
            StoryOfActiveView();
            StartHowTool(0, 0, 0);
            Assert.IsType<RoofToolRect>(_document.ToolStack.Peek());
            // The answer is armed after the tool starts and before the corners are handed, so the
            // roof's dialog is answered while the points go in. A title that is no longer null
            // shows that the dialog appeared.
            Answer(DialogResult.OK, dialog => title = dialog.Text);

            Click(new Vector3(0, 0, 0));
            Click(new Vector3(10, 6, 0));

            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            Assert.NotNull(title);
            // Each side of the rectangle is one section, so a 10 × 6 outline gives four.
            Assert.Equal(4, roof.FindChildren(typeof(BaseRoofSection), false).Count);
        }

        [Fact]
        public void RectangleRoofHasFourSurfacesOverItsOutlineAtItsPitch()
        {
            PitchedRectangleRoof();

            // The surfaces of the creases (a crease's wind zone is a roof surface too).
            List<BaseRoofSurface> surfaces = Objects<BaseRoofShape>().Single().FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            Assert.Equal(4, surfaces.Count);
            // A plane surface at pitch α covers its true area times cos α in plan. The four
            // surfaces together cover the 10 × 6 = 60 m² outline, so their true areas sum to 60 /
            // cos α.
            Assert.Equal(60.0 / Math.Cos(Pitch), surfaces.Sum(s => s.RoofSurface.Area), 6);
            // Each surface rises from its eaves (type 1) to the ridge or its hips, its neighbours across them.
            Assert.All(surfaces, s => Assert.NotNull(s.RoofSurface.FindEdge(1)));
            // The hips meet at equal pitch 3 m in from each short side, which leaves a ridge of 10
            // − 6 = 4 m. Only the two long-side surfaces reach it; the two end triangles close in
            // a point.
            Assert.Equal(2, surfaces.Count(s => s.RoofSurface.FindEdge(2) != null));
            // Every type 4 edge, a hip, must know the surface on its other side.
            Assert.All(surfaces.SelectMany(s => s.RoofSurface.GetEdgeList(false)).Where(e => e.Info.TypeID == 4), e => Assert.NotNull(e.Info.NeighbourSurface));
        }

        [Fact]
        public void AutomaticRoofIsBuiltOverTheOuterFacesOfTheWallsRoundTheClick()
        {
            // Four outer walls drawn by 016's wall tool along their centre lines (0.24 thick, their layout's default).
            ToolsData outer = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().SelectMany(c => c.CategoryTools).SelectMany(t => t.SubOrHowTools ?? new ToolsDataList()).First(t => t.ToolName == "strWallOuter");
            // The outer wall tool is searched by name across every category's tools, because it
            // belongs to a different plug-in than the roof.
            ToolsData twoPoints = outer.SubOrHowTools.Single(t => t.ToolName == "strTwoPoints");
            var corners = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 6, 0), new Vector3(0, 6, 0) };
            // Wall i runs from corner i to corner (i + 1) % 4, so the fourth wall runs from (0,6)
            // back to (0,0) and closes the loop.
            for (int i = 0; i < 4; i++)
            {
                // The handler is called directly with the wall tool's id as its parent, which is
                // how the window starts a how-tool.
                twoPoints.ToolClickHandler(Application.ActiveView, outer.ToolID);
                Click(corners[i]);
                Click(corners[(i + 1) % 4]);
                // Aborting ends the wall tool, so the next two points start a new wall instead of
                // continuing this one.
                _document.ToolStack.AbortAllTools();
            }

            StartHowTool(0, 0, 2);
            Assert.IsType<RoofToolOnePoint>(_document.ToolStack.Peek());
            // A click far outside the walls inserts no roof. The answer is armed only afterwards,
            // for the dialog that the click inside the walls brings up.
            Click(new Vector3(20, 20, 0));
            Assert.Empty(Objects<BaseRoofShape>());
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(5, 3, 0));

            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            List<Vector3> edges = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Select(s => (Vector3)s.SectionProperties.Data.ReferenceEdge.p1).ToList();
            Assert.Equal(4, edges.Count);
            // The 0.24 m walls are drawn on their centre lines, so their outer faces lie 0.12 m
            // outside. The corners (0,0) and (10,6) therefore become (−0.12,−0.12) and
            // (10.12,6.12).
            Assert.Contains(edges, p => p.NearEqual(new Vector3(-0.12, -0.12, 0)));
            Assert.Contains(edges, p => p.NearEqual(new Vector3(10.12, 6.12, 0)));
        }

        [Fact]
        public void PolygonRoofClosesOnItsFirstPointWithOneSurfaceASectionAndCancelInsertsNothing()
        {
            StoryOfActiveView();
            StartHowTool(0, 0, 1);
            Assert.IsType<RoofToolPoly>(_document.ToolStack.Peek());
            // Cancelling the dialog must leave the document empty even though the triangle
            // (0,0)-(8,0)-(8,5) was closed by clicking its first point again.
            Answer(DialogResult.Cancel, dialog => { });
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(8, 0, 0), new Vector3(8, 5, 0), new Vector3(0, 0, 0) })
                Click(p);
            Assert.Empty(Objects<BaseRoofShape>());

            StartHowTool(0, 0, 1);
            Answer(DialogResult.OK, dialog => { });
            // The outline is closed by repeating (0,0), which does not count as a fifth corner, so
            // four sections are expected.
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(8, 0, 0), new Vector3(8, 5, 0), new Vector3(3, 7, 0), new Vector3(0, 0, 0) })
                Click(p);
            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            Assert.Equal(4, roof.FindChildren(typeof(BaseRoofSection), false).Count);
            // One surface a section, together the outline's 40.5 m² over the cosine of the pitch.
            List<BaseRoofSurface> surfaces = roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            Assert.Equal(4, surfaces.Count);
            // Shoelace over (0,0), (8,0), (8,5), (3,7): the terms 0, 40, 56 − 15 = 41 and 0 sum to
            // 81, and half of that is 40.5 m².
            Assert.Equal(40.5 / Math.Cos(Pitch), surfaces.Sum(s => s.RoofSurface.Area), 6);
        }

        [Fact]
        public void DormerHowToolsStartTheDormerToolOfTheClickedShape()
        {
            // Tool 1 is the dormer tool. Its sub tool 1 with how-tool 0 is the one-point tool for
            // a shed dormer.
            StartHowTool(1, 1, 0);
            var onePoint = Assert.IsType<ToolDormerShapeOnePoint>(_document.ToolStack.Peek());
            Assert.Equal(eDormerTypes.Shed, onePoint.DormerProps.Typ);

            // Sub tool 2 with how-tool 1 is the two-point tool for a hip dormer.
            StartHowTool(1, 2, 1);
            var twoPoints = Assert.IsAssignableFrom<DormerToolBase>(_document.ToolStack.Peek());
            Assert.Equal("DormerToolTwoPoint", twoPoints.GetType().Name);
            Assert.Equal(eDormerTypes.Hip, twoPoints.DormerProps.Typ);
            // The tool works on copies of the registered properties: the dormer's, its walls' and their layouts'.
            Assert.All(twoPoints.Properties.OfType<DormerShapeProperties>(), p => Assert.Equal(eDormerTypes.Hip, p.Typ));
            Assert.Contains(twoPoints.Properties, p => p is Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties);
            // The properties the tool holds are not the registered instance, so editing them in
            // the tool leaves the registered defaults as they were.
            Assert.NotSame(Application.BaseProps.FindBaseProperties(typeof(BaseDormerShape), (int)eDormerTypes.Hip, typeof(DormerShapeProperties)), twoPoints.DormerProps);
        }

        [Fact]
        public void PastedDormerIsPlacedAgainByTheWallAwareDormerToolWithItsProperties()
        {
            StoryOfActiveView();
            StartHowTool(0, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(10, 6, 0));
            // The dormer is built on the last of the roof's sections, with its position and width
            // set directly instead of by a tool.
            BaseRoofSection eaves = Objects<BaseRoofShape>().Single().FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Last();
            var props = new DormerShapeProperties(eDormerTypes.Gable) { LocalPosition = new Vector2(2, 0), Width = 3.0 };
            var dormer = new BaseDormerShape(_document, eaves.SectionProperties.Data, false, new[] { props });
            dormer.InsertIntoRoof(eaves);
            _document.Select(dormer, false);
            // The copy is taken of the selected dormer only, so pasting gives a dormer without a
            // roof.
            _document.CopySelection();

            // Pasting a dormer does not insert it at once. The wall-aware dormer tool is pushed
            // with the copied properties and waits for a place, so the document still holds just
            // the original.
            _document.Paste(Application.ActiveView, false);

            Tool tool = _document.ToolStack.Peek();
            Assert.Equal("ToolDormerShapeWallAware", tool.GetType().Name);
            Assert.Equal(eDormerTypes.Gable, ((DormerToolBase)tool).DormerProps.Typ);
            Assert.Equal(1, Objects<BaseDormerShape>().Count());
        }

        [Fact]
        public void GableDormerIsPlacedOnTheRoofSurfaceUnderOnePointAfterItsDialog()
        {
            PitchedRectangleRoof();
            // The dormer tools look for the roof's surfaces among the foil's objects.
            Assert.Equal(4, Application.ActiveView.ActiveFoil.BaseObjectList.OfType<BaseRoofSurface>().Count(s => !(s is RoofWindZoneElement)));
            StartHowTool(1, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            // (5,1) lies over the south surface, near the middle of its eaves.
            Click(new Vector3(5, 1, 0));

            BaseDormerShape dormer = Objects<BaseDormerShape>().Single();
            Assert.Equal(eDormerTypes.Gable, ((DormerShapeProperties)dormer.DormerProperties).Typ);
            // A dormer placed by the tool hangs somewhere under the roof, not loose in the
            // document.
            Assert.NotNull(dormer.FindParent(typeof(BaseRoofShape)));
        }

        [Fact]
        public void GableDormerIsPlacedBetweenTwoPointsOnTheRoofSurfaceWithTheirDistanceAsItsWidth()
        {
            PitchedRectangleRoof();
            StartHowTool(1, 0, 1);
            // The first point is taken before the answer is armed; the dialog comes before or with
            // the second point.
            Click(new Vector3(3, 1, 0));
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(6, 1, 0));

            BaseDormerShape dormer = Objects<BaseDormerShape>().Single();
            // The width is the distance between the two points along the eaves: 6 − 3 = 3 m.
            Assert.Equal(3.0, dormer.DormerProperties.Width, 6);
        }

        [Fact]
        public void RoofWindowToolStartsOnlyFromTheRoofWindowToolWithTheRegisteredWindowAsItsCursor()
        {
            CategoryToolsData category = Category;
            ToolsData free = category.CategoryTools[2].SubOrHowTools[0];
            int before = _document.ToolStack.Count;
            // Called with the solar panel tool's id as parent, the roof window's how-tool pushes
            // nothing. It only starts when its own tool is the parent.
            free.ToolClickHandler(Application.ActiveView, category.CategoryTools[3].ToolID);
            Assert.Equal(before, _document.ToolStack.Count);

            free.ToolClickHandler(Application.ActiveView, category.CategoryTools[2].ToolID);
            var tool = Assert.IsType<RoofWindowTool>(_document.ToolStack.Peek());
            Assert.IsType<RoofWindowCursor>(tool.Cursor);
            var props = (BaseRoofWindowProperties)Application.BaseProps.FindBaseProperties(typeof(BaseRoofWindow), 0, typeof(BaseRoofWindowProperties));
            // The cursor shows the window's outline: width by height round its centre.
            Assert.Equal(props.Width * props.Height, Poly3Area(new BaseRoofWindow(_document, null, null, new Vector3(), new[] { props }, true).GetOpeningPolys()[0].Contours[0]), 9);
        }

        [Fact]
        public void RoofWindowIsPlacedIntoTheRoofOnTheSurfaceUnderTheClick()
        {
            PitchedRectangleRoof();
            CategoryToolsData category = Category;
            category.CategoryTools[2].SubOrHowTools[0].ToolClickHandler(Application.ActiveView, category.CategoryTools[2].ToolID);
            var tool = Assert.IsType<RoofWindowTool>(_document.ToolStack.Peek());

            // A click outside the roof places no window.
            Click(new Vector3(20, 20, 0));
            Assert.Empty(Objects<BaseRoofWindow>());
            Click(new Vector3(5, 1, 0));
            BaseRoofWindow window = Objects<BaseRoofWindow>().Single();
            Assert.Contains(window, Objects<BaseRoofShape>().Single().FindChildren(typeof(BaseRoofWindow), false).Cast<BaseRoofWindow>());
            // The crease found is the south eaves' (the surface from y = 0 up the slope).
            Assert.Contains(tool.InsertionRoofCreaseSurface.Points, p => p.NearEqual(new Vector3(0, 0, 0)) || p.NearEqual(new Vector3(10, 0, 0)));
        }

        [Fact]
        public void SolarPanelIsPlacedIntoTheRoofOnTheCreaseUnderTheClick()
        {
            PitchedRectangleRoof();
            CategoryToolsData category = Category;
            // Sub tool 1 of the solar tool places single panels; sub tool 0 is the panel matrix.
            category.CategoryTools[3].SubOrHowTools[1].ToolClickHandler(Application.ActiveView, category.CategoryTools[3].ToolID);
            Assert.IsType<RoofPanels.SolarPanelTool>(_document.ToolStack.Peek());

            Click(new Vector3(20, 20, 0));
            Assert.Empty(Objects<Brivelin.CyAEC.Elements.RoofPanels.BaseSolarPanel>());
            // (5,5) lies over the north surface. The panel must hang directly under the roof, not
            // under a surface or crease.
            Click(new Vector3(5, 5, 0));
            var panel = Objects<Brivelin.CyAEC.Elements.RoofPanels.BaseSolarPanel>().Single();
            Assert.Same(Objects<BaseRoofShape>().Single(), panel.Parent);
        }

        [Fact]
        public void PanelMatrixFillsTheRectangleOfTwoCornersOnTheCreaseWithWholePanels()
        {
            PitchedRectangleRoof();
            CategoryToolsData category = Category;
            // Here the entries are clicked in the window (category, tool, sub tool) instead of
            // calling the handler.
            foreach (Guid id in new[] { category.CategoryID, category.CategoryTools[3].ToolID, category.CategoryTools[3].SubOrHowTools[0].ToolID })
                m_program.Click(id.ToString());
            Assert.IsType<RoofPanels.PanelMatrixTool>(_document.ToolStack.Peek());

            // The two corners span x 2 to 6.5 and y 0.1 to 2.9 in plan.
            Click(new Vector3(2, 0.1, 0));
            Click(new Vector3(6.5, 2.9, 0));

            // 4.5 m along the eaves holds four panels 1 m wide; 2.8 m in plan up the slope two 1.6 m high (1.31 m in plan).
            var panels = Objects<Brivelin.CyAEC.Elements.RoofPanels.BaseSolarPanel>().ToList();
            Assert.Equal(8, panels.Count);
            Assert.All(panels, p => Assert.Same(Objects<BaseRoofShape>().Single(), p.Parent));
            List<Vector3> centres = panels.Select(p => p.Transformation.Matrix.MultPoint(new Vector3())).ToList();
            // Whole 1 m panels from x = 2 fit four into 4.5 m, centred at 2.5 to 5.5; the last 0.5
            // m stays empty.
            Assert.Equal(new[] { 2.5, 3.5, 4.5, 5.5 }, centres.Select(c => Math.Round(c.x, 6)).Distinct().OrderBy(x => x));
            // Up the slope a panel's centre lies 0.8 and then 2.4 m from the first corner. In plan
            // these distances shrink by cos α, and they are measured from y = 0.1.
            Assert.Equal(new[] { 0.1 + 0.8 * Math.Cos(Pitch), 0.1 + 2.4 * Math.Cos(Pitch) }.Select(y => Math.Round(y, 6)), centres.Select(c => Math.Round(c.y, 6)).Distinct().OrderBy(y => y));
        }

        [Fact]
        public void RoofEdgeListOfARectangleRoofHasItsEavesRidgeAndHipLengthsOnce()
        {
            PitchedRectangleRoof();
            // The edge list takes a collection of roofs. Here it holds just the one roof, so there
            // is a single result with a single entry.
            var roofs = new Brivelin.CyCore.Collections.BaseObjectCollList();
            roofs.Add(Objects<BaseRoofShape>().Single());
            // No entry of the program writes the edge list (024's report is not registered): its elements are read as the report does.
            var values = new FenviVan.MelvaTix.IxreTia.RoofEdgeListElements(roofs).GetRoofEdgeList().Single().objects.Single();
            // The eaves once: a crease's wind zone (a roof surface of the crease too) is not counted.
            Assert.Equal(32.0, values.eaves, 6);
            // The hips meet 3 m in from each end, leaving a ridge of 10 − 2 × 3 = 4 m.
            Assert.Equal(4.0, values.ridge, 6);
            // Each hip runs in plan from a corner 3 m along and 3 m across, which is √18 m. It
            // rises the 3 m run times tan α, so its length is √(18 + 9 tan²α), and there are four
            // hips.
            Assert.Equal(4 * Math.Sqrt(18 + 9 * Math.Tan(Pitch) * Math.Tan(Pitch)), values.angle, 6);
        }

        [Fact]
        public void TimberListOfLooseBeamsIsWrittenAfterItsDialog()
        {
            // A fresh GUID in the name keeps runs from reading each other's file. The file is
            // deleted after it is read.
            string file = Path.Combine(Path.GetTempPath(), "Timber" + Guid.NewGuid().ToString("N") + ".csv");
            // The document's timber list data names the file that the list is written to; the test
            // reads that file.
            _document.DataObjects.Add(new TimberListData { FileName = file });
            BStory story = StoryOfActiveView();
            Insert(new BeamPurlin(), 4.2, 0.1, 0.2, story);
            Insert(new BeamPurlin(), 4.2, 0.1, 0.2, story);
            Insert(new BeamPurlin(), 6.0, 0.1, 0.2, story);
            bool shown = false;
            // The answer must be armed before the click, because the dialog is modal and the click
            // does not return until it closes.
            Answer(DialogResult.OK, dialog => shown = true);

            TimberListItem().PerformClick();

            Assert.True(shown);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // Loose beams under no roof come under this heading, which the roof-only test expects
            // to be absent.
            Assert.Equal("Allgemein;", lines[0]);
            // The "C24" material given by Insert heads the group of beams in that material.
            Assert.Equal("C24;", lines[2].Trim().Substring(0, 4));
            // The two purlins of the same size are one row of two; the 5 mm allowance is added to each length.
            // The row names the purlins' type as registered (002's RoofConsEx registers a name for it when loaded).
            string purlin = Application.GetRegisteredBaseObjectName(typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin)) ?? "BeamPurlin";
            // Fields: name; running number; count; width and height in cm; length plus 5 mm; total
            // length. For example 4.2 + 0.005 = 4.205 m, and two of them give 8.41 m.
            Assert.Contains(lines, l => l.Trim().StartsWith(purlin + ";1;2;10;20;4.205;8.41;"));
            Assert.Contains(lines, l => l.Trim().StartsWith(purlin + ";2;1;10;20;6.005;6.005;"));
        }

        [Fact]
        public void TimberListMadeAgainListsEachBeamOnce()
        {
            string file = Path.Combine(Path.GetTempPath(), "Timber" + Guid.NewGuid().ToString("N") + ".csv");
            _document.DataObjects.Add(new TimberListData { FileName = file });
            BStory story = StoryOfActiveView();
            Insert(new BeamPurlin(), 4.2, 0.1, 0.2, story);
            Insert(new BeamPurlin(), 4.2, 0.1, 0.2, story);
            // The document keeps its timber list: the second run lists the same two purlins, not four.
            for (int i = 0; i < 2; i++)
            {
                Answer(DialogResult.OK, dialog => { });
                TimberListItem().PerformClick();
            }

            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            string purlin = Application.GetRegisteredBaseObjectName(typeof(FenviVan.MelvaTix.Elements.Beams.BeamPurlin)) ?? "BeamPurlin";
            Assert.Contains(lines, l => l.Trim().StartsWith(purlin + ";1;2;10;20;4.205;8.41;"));
        }

        [Fact]
        public void TimberListIsNotShownForAnEmptyDocumentAndListsARoofsRaftersUnderItsStoryWithTheirCountsAndLengths()
        {
            bool shown = false;
            // The answer is armed, and DoEvents lets its timer tick. With nothing to list, no
            // dialog opens and shown stays false.
            Answer(DialogResult.OK, dialog => shown = true);
            TimberListItem().PerformClick();
            System.Windows.Forms.Application.DoEvents();
            Assert.False(shown);
            // Without this, the still-armed answer would take the roof's dialog below and its look
            // would set shown to true, making the later check meaningless.
            ForgetAnswers();

            string file = Path.Combine(Path.GetTempPath(), "Timber" + Guid.NewGuid().ToString("N") + ".csv");
            _document.DataObjects.Add(new TimberListData { FileName = file });
            BStory story = StoryOfActiveView();
            StartHowTool(0, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(10, 6, 0));
            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            Answer(DialogResult.OK, dialog => shown = true);
            var rafter = new BeamRafter();
            // A rafter added by hand with a 5 m length. It lies under the roof but on no node of
            // its structure, so the rows must not count it.
            rafter.Properties.Add(new BaseNcBeamProperties(typeof(BeamRafter), eNcBeamTypes.FreeTimber, false) { Length = 5.0 });
            roof.AddChildElement(rafter, false);

            TimberListItem().PerformClick();

            Assert.True(shown);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // The first line is the story, the second the roof's list under it, indented by two
            // spaces.
            Assert.Equal(new[] { story.DialogTitle + ";", "  Dachholzliste 1;" + story.DialogTitle + ";" }, lines.Take(2));
            Assert.DoesNotContain("Allgemein;", lines);
            // The rafters the roof's automatic structure laid are its rows: a row a length, with their count (the
            // rafter added by hand hangs on no node of the roof's structure).
            List<BeamRafter> rafters = roof.FindChildren(typeof(BeamRafter), true).Cast<BeamRafter>().Where(r => r.Bough != null).ToList();
            // Rows are picked by their first field, the rafters' dialog title.
            List<string[]> rows = lines.Select(l => l.Trim().Split(';')).Where(f => f[0] == rafters[0].DialogTitle).ToList();
            Assert.NotEmpty(rows);
            // Field 2 holds the count, so the counts of all rafter rows add up to the number of
            // structural rafters.
            Assert.Equal(rafters.Count, rows.Sum(f => int.Parse(f[2])));
            // A row's count must equal the number of rafters whose length plus the 5 mm allowance
            // matches its field 5 within 1e-6.
            Assert.All(rows, f => Assert.Equal(int.Parse(f[2]), rafters.Count(r => Math.Abs(r.BeamProperties.Length + 0.005 - double.Parse(f[5], System.Globalization.CultureInfo.InvariantCulture)) < 1e-6)));
            // Their section is the crease's rafter template (in cm).
            var template = ((BaseRoofCrease)rafters[0].FindParent(typeof(BaseRoofCrease))).CreaseProperties.Data.Rafter;
            Assert.All(rows, f => Assert.Equal(new[] { template.Width * 100, template.Height * 100 }, new[] { double.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture), double.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture) }));
        }

        [Fact]
        public void CladdingToggleHidesStructureAndDetailsOfRoofsAndShowsThemAgain()
        {
            string toggle = ResourceHelper.GetGuid("CladdingOnOff").ToString();
            var visibilities = Application.ActiveViewMap.ViewMan.ViewVisibilities;
            // The roof is built but never inserted; it serves only as an object to ask the
            // visibilities about.
            var roof = new BaseRoofShape(_document, null, new RoofShapeProperties());

            m_program.Click(toggle);
            // A true flag marks a subtype as hidden: subtype 0 is hidden and subtype 1 stays
            // shown. Roof surfaces are hidden as a whole type.
            Assert.Equal(new[] { true, false, true }, visibilities.ExcludedSubTypes.Single(v => v.BaseObjectType == typeof(BaseRoofShape)).Flags);
            Assert.False(visibilities.IsObjectSubTypeVisible(roof, 0));
            Assert.True(visibilities.IsObjectSubTypeVisible(roof, 1));
            Assert.Contains(typeof(BaseRoofSurface), visibilities.ExcludedBaseObjectTypes);

            // A second click removes the roof's entry again, which makes the toggle its own
            // inverse.
            m_program.Click(toggle);
            Assert.DoesNotContain(visibilities.ExcludedSubTypes, v => v.BaseObjectType == typeof(BaseRoofShape));
            Assert.True(visibilities.IsObjectSubTypeVisible(roof, 0));
        }

        /// <summary>A roof over (0,0)-(10,6) by 004's rectangle tool, its creases at the pitch a new roof gets.</summary>
        private void PitchedRectangleRoof()
        {
            StoryOfActiveView();
            StartHowTool(0, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(10, 6, 0));
        }

        [Fact]
        public void RoofOfTheRectangleToolGetsItsWindZonesFromItsSurfaces()
        {
            PitchedRectangleRoof();

            // 002's RoofConsEx answers the roof tool's request: the roof is the extended one, which makes the wind zones.
            BaseRoofShapeEx roof = Assert.IsType<BaseRoofShapeEx>(Objects<BaseRoofShape>().Single());
            List<RoofWindZoneElement> zones = roof.FindChildren(typeof(RoofWindZoneElement), true).Cast<RoofWindZoneElement>().ToList();
            Assert.Equal(4, zones.Count);
            // The south zone is the one whose surface holds both eaves corners (0,0) and (10,0).
            RoofWindZoneElement front = zones.Single(z => z.RoofSurface.Points.Any(p => p.NearEqual(new Vector3(10, 0, 0))) && z.RoofSurface.Points.Any(p => p.NearEqual(new Vector3(0, 0, 0))));
            // e = min(2h, b): twice the roof's height (3 m up at the pitch) against the 10 m eaves.
            Assert.Equal(6 * Math.Tan(Pitch), front.WindProperties.EffectWidth_0, 6);
            Assert.NotEmpty(front.AreaF);
            Assert.NotEmpty(front.AreaG);
        }

        [Fact]
        public void RoofOfTheRectangleToolGetsRafterAreasOnItsSurfaces()
        {
            PitchedRectangleRoof();

            // The extended roof's automatic structure: a rafter area on each crease's surface, its rafters every 0.8 m
            // (a new crease's rafter distance) over the eaves widened by half a rafter at each end.
            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            List<BaseRoofSurface> surfaces = roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            // Each surface carries exactly one rafter area directly among its children.
            Assert.All(surfaces, s => Assert.Single(s.Children.OfType<BaseBeamArea>()));
            BaseRoofSurface front = surfaces.Single(s => s.RoofSurface.Points.Any(p => p.NearEqual(new Vector3(10, 0, 0))) && s.RoofSurface.Points.Any(p => p.NearEqual(new Vector3(0, 0, 0))));
            BaseBeamArea rafters = front.Children.OfType<BaseBeamArea>().Single();
            ParamFieldDivider divider = rafters.DivideProperties.Divider;
            // With a 0.1 m wide rafter, half a rafter beyond each end of the 10 m eaves gives
            // −0.05 to 10.05, with 0.8 as the step.
            Assert.Equal(new[] { -0.05, 10.05, 0.8 }, new[] { divider.mStartPos, divider.mEndPos, divider.AxisMeasure }.Select(v => Math.Round(v, 6)));
            // The 10.1 m span holds twelve whole 0.8 m steps (12.625 in all), so thirteen rafters.
            Assert.Equal(13, rafters.FindChildren(typeof(BeamRafter), true).Count);
            // The roof holds the materials its beams take by index (up to the ninth, ridge purlins); each rafter has one.
            Assert.InRange(roof.RoofProps.Materials.Count, 9, int.MaxValue);
            Assert.All(rafters.FindChildren(typeof(BeamRafter), true).Cast<BeamRafter>(), r => Assert.NotNull(r.Material));
        }

        [Fact]
        public void PropertiesOfASelectedRoofSurfaceAreRoutedToItsRoofsDialog()
        {
            // 004 hooks every new document (also after a new start of the core, as each test project's fixture makes):
            // the properties of a roof surface (selected in the document's tree, say) show its roof's dialog.
            PitchedRectangleRoof();
            _document.ToolStack.AbortAllTools();
            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            // The exact type BaseRoofSurface is required, which leaves out wind zones and any
            // other subclass of the surface.
            _document.Select(roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().First(s => s.GetType() == typeof(BaseRoofSurface)), false);
            object shown = null;
            // The dialog is cancelled, so nothing changes. The look only records which data its
            // common page edits.
            Answer(DialogResult.Cancel, dialog => shown = RoofPage(dialog).Data);
            _document.PropertiesDialog(Application.ActiveViewMap);
            Assert.IsType<RoofShapeProperties>(shown);
        }

        [Fact]
        public void HallPurlinsTickedInTheRoofsPropertiesDialogAreLaidOnEachSurfaceByTheAutomaticStructure()
        {
            PitchedRectangleRoof();
            _document.ToolStack.AbortAllTools();
            Click(new Vector3(5, 1, 0));
            // The look edits each section's first crease within the dialog's data. OK then applies
            // those edits to the roof, which rebuilds its structure.
            Answer(DialogResult.OK, dialog =>
            {
                // Hall purlins 10 x 20, the first 0.5 from the eaves, then about every metre (the creases of the roof's
                // properties that its pages edit; 002's hall construction page shows them).
                foreach (RoofSection section in ((RoofShapeProperties)RoofPage(dialog).Data).RoofSections)
                    HallPurlins(((FenviVan.MelvaTix.IxreTia.Crease)section.RoofCreases[0]).HallPurlins);
            });
            _document.PropertiesDialog(Application.ActiveViewMap);

            // The extended roof's automatic structure: rafters and, across them, the hall purlins of each crease.
            BaseRoofShape roof = Objects<BaseRoofShape>().Single();
            List<BaseRoofSurface> surfaces = roof.FindChildren(typeof(BaseRoofSurface), true).Cast<BaseRoofSurface>().Where(s => !(s is RoofWindZoneElement)).ToList();
            Assert.Equal(4, surfaces.Count);
            // Every crease of the roof, not just the dialog's copy, must now have hall purlins
            // switched on.
            Assert.All(roof.FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>(), c => Assert.True(c.CreaseProperties.Data.HallPurlins.CreateHallPurlin));
            Assert.All(surfaces, s => Assert.NotEmpty(s.FindChildren(typeof(BeamCouplingPurlin), true)));
            Assert.All(surfaces, s => Assert.NotEmpty(s.FindChildren(typeof(BeamRafter), true)));
        }

        /// <summary>Hall purlins 10 x 20, the first 0.5 from the eaves, then about every metre.</summary>
        private static void HallPurlins(FenviVan.MelvaTix.IxreTia.HallPurlins purlins)
        {
            purlins.CreateHallPurlin = true;
            purlins.PurlinWidth = 0.1;
            purlins.PurlinHeight = 0.2;
            purlins.FirstPurlinDistance = 0.5;
            purlins.PurlinDistance = 1.0;
        }

        /// <summary>The roof's common page in its properties dialog.</summary>
        private static Brivelin.CyGUI.Base.CyDialogPage RoofPage(Control dialog)
        {
            foreach (Control control in dialog.Controls)
            {
                if (control is CommonPage)
                    return (CommonPage)control;
                Brivelin.CyGUI.Base.CyDialogPage page = RoofPage(control);
                if (page != null)
                    return page;
            }
            return null;
        }

        [Fact]
        public void ARoofWithItsDormerRoofWindowSolarPanelAndWallsIsSavedAndOpenedAgainWhole()
        {
            PitchedRectangleRoof();
            // Its creases clad with trapezoidal sheets (002's page) and given hall purlins in its dialog, battens and a bar (002).
            _document.ToolStack.AbortAllTools();
            Click(new Vector3(5, 1, 0));
            Answer(DialogResult.OK, dialog =>
            {
                // The trapezoidal cladding page has a single check box, which switches the
                // cladding on.
                All(dialog).OfType<RoofConsEx.Pages.TrapezProfileCladdingPage>().Single().Controls.OfType<CheckBox>().Single().Checked = true;
                foreach (RoofSection section in ((RoofShapeProperties)RoofPage(dialog).Data).RoofSections)
                    HallPurlins(((FenviVan.MelvaTix.IxreTia.Crease)section.RoofCreases[0]).HallPurlins);
            });
            _document.PropertiesDialog(Application.ActiveViewMap);
            // The battens tool's dialog is the battens form. Ticking its create box makes battens
            // on every surface once the click lands on the roof.
            StartRoofConsEx("strBattensAllSurfaces");
            Answer(DialogResult.OK, dialog => ((RoofConsEx.RoofProfile.RoofBattensForm)dialog).chkCreate.Checked = true);
            Click(new Vector3(3, 0.5, 0));
            // The two-point bar tool takes three clicks; the third point lies 0.5 m up.
            StartRoofConsEx("howBarEle2P");
            Click(new Vector3(2, 2, 0));
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(8, 1, 0.5));
            StartHowTool(1, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(5, 1, 0));
            CategoryToolsData category = Category;
            // Roof window and single solar panel, started through their handlers, at the north
            // side (2,5) and (7,5).
            category.CategoryTools[2].SubOrHowTools[0].ToolClickHandler(Application.ActiveView, category.CategoryTools[2].ToolID);
            Click(new Vector3(2, 5, 0));
            category.CategoryTools[3].SubOrHowTools[1].ToolClickHandler(Application.ActiveView, category.CategoryTools[3].ToolID);
            Click(new Vector3(7, 5, 0));
            // A wall of each type (outer, inner carrying, not carrying, light weight, moveable, dividing a room) by two points.
            ToolsData walls = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().SelectMany(c => c.CategoryTools).First(t => t.SubOrHowTools != null && t.SubOrHowTools.Any(s => s.ToolName == "strWallOuter"));
            // One wall per sub tool of the wall tool, each 10 m long and 3 m south of the one
            // before it.
            for (int i = 0; i < walls.SubOrHowTools.Count; i++)
            {
                walls.SubOrHowTools[i].SubOrHowTools.Single(t => t.ToolName == "strTwoPoints").ToolClickHandler(Application.ActiveView, walls.SubOrHowTools[i].ToolID);
                Click(new Vector3(0, -3 * i, 0));
                Click(new Vector3(10, -3 * i, 0));
            }
            // A wall with a door, a window, a hole and a cut-out, a ceiling, a foundation (016), a stair (005), a line (018).
            Use(ConstructionalParts.ResourceHelper.GetGuid("WallHow2"), 0, 20, 12, 20);
            Use(ConstructionalParts.ResourceHelper.GetGuid("DoorToolDefault"), 2, 20);
            Use(ConstructionalParts.ResourceHelper.GetGuid("WindowToolConstruction"), 6, 20);
            Use(ConstructionalParts.ResourceHelper.GetGuid("HoleWallTool"));
            Use(ConstructionalParts.ResourceHelper.GetGuid("HoleHowCircle"), 4, 20, 4.5, 20);
            Use(ConstructionalParts.ResourceHelper.GetGuid("CutOutTool"));
            Use(ConstructionalParts.ResourceHelper.GetGuid("CutOutHowFree"), 10, 20);
            Use(ConstructionalParts.ResourceHelper.GetGuid("CeilingHowRect"), 20, 20, 26, 24);
            Use(ConstructionalParts.ResourceHelper.GetGuid("FoundationCircleTwoPointsRadius"), 30, 20, 31, 20);
            Use(StairConstruction.ResourceHelper.GetGuid("StairConObjectHow2"), 30, 0);
            // The stair's second point is a double click, which ends the stair tool; its dialog is
            // answered with OK.
            Dialogs.Answer(() => ((ViewMap)Application.ActiveViewMap).HandDoubleClick(new Vector3(33, 0, 0)), f => DialogResult.OK);
            Use(Graphics2D.ResourceHelper.GetGuid("LineHow1"), 40, 0, 42, 0);
            _document.ToolStack.AbortAllTools();
            // Walls round a room (with its floor), a strip foundation, a chimney and a bearer (016).
            Use(ConstructionalParts.ResourceHelper.GetGuid("WallHow1"), 50, 0, 56, 0, 56, 4, 50, 4, 50, 0);
            _document.ToolStack.AbortAllTools();
            Use(ConstructionalParts.ResourceHelper.GetGuid("FoundationToolSingleStrip"), 60, 0, 64, 0);
            Use(ConstructionalParts.ResourceHelper.GetGuid("Chimney1"), 62, 10);
            Use(ConstructionalParts.ResourceHelper.GetGuid("BearerUnderBeam"));
            Use(ConstructionalParts.ResourceHelper.GetGuid("BearerHow2"), 70, 0, 74, 0);
            _document.ToolStack.AbortAllTools();
            // The timber list, the window list (006) and the room book's quantities (007) as their entries write them (the
            // room book gives each room its area properties: the contents after it).
            var outputs = (Brivelin.CyCore.Collections.StringObjectDictionary)ProgramFixture.Field(m_program.Window, "_outputMenuPlugInEntries");
            // The room book is the Quantities plug-in's entry with index 1. It is started through
            // its event handler, as a menu click does.
            var roomBook = outputs.Select(p => p.Value).OfType<PlugInMenuEntry>().Single(e => e.PlugIn.GetType().Name == "Quantities" && e.PlugInIndex == 1);
            Action[] entries = { TimberListItem().PerformClick, PlugInMenuItem("Model").PerformClick, () => roomBook.EventHandler(Application.ActiveView, roomBook.Key) };
            // Each entry is run once with every tree node ticked. The reports are kept so they can
            // be compared after reopening.
            List<string> lists = entries.Select(Report).ToList();
            Assert.All(lists, Assert.NotEmpty);
            // Taken after the reports, so the room book's area properties are part of what must
            // survive the save.
            List<string> saved = Contents(_document);
            foreach (string kind in new[] { "BaseDoor", "BaseWindowConstruction", "BaseHole", "BaseCutOut", "BaseCeiling", "BaseFoundation", "BaseStair", "BaseLine", "BaseDormerShape", "BaseRoofWindow", "BaseSolarPanel",
                "BeamCouplingPurlin", "BeamBattens", "SheetCladdingAreaElement", "BarBaseElement", "BRoom", "BaseFloor", "BaseStripFoundation", "BaseChimney", "BaseBearer", "DivideRoomWall" })
                Assert.True(saved.Any(c => c.StartsWith(kind + " ")), kind);

            // Its views (a plan view and a 3D view) and their foils.
            m_program.Click("New3DView");
            Func<Document, string> views = d => string.Join(",", d.Views.Cast<object>().Concat(d.FoilShell.BaseObjectList.OfType<BView>()).Select(v => v.GetType().Name));
            string viewsSaved = views(_document);
            string fileName = Path.Combine(Path.GetTempPath(), "Roof" + Guid.NewGuid().ToString("N") + ".cyc");
            // The Save As dialog is given the file name. The texts of the dialogs shown are used
            // as the failure message if no file appears.
            List<string> shown = Dialogs.Answer(() => m_program.Click("SaveAs"), Dialogs.FileName(fileName));
            Assert.True(File.Exists(fileName), string.Join(";", shown));
            m_program.Click("Close");
            Dialogs.Answer(() => m_program.Click("Open"), Dialogs.FileName(fileName));
            // The reopened document is found by its file name among the open documents.
            Document opened = Application.DocList.Single(d => d.DocumentFileName == fileName);
            Assert.Equal(saved, Contents(opened));
            Assert.Equal(viewsSaved, views(opened));
            // The same three reports run again and must write the same text as before saving.
            Assert.Equal(lists, entries.Select(Report));
            Application.DocManager.CloseDocument(opened);
        }

        [Fact]
        public void ARoofASupportAndAStairAreCopiedWholeAndTheirMoveIsUndoneAndRedone()
        {
            PitchedRectangleRoof();
            StartHowTool(1, 0, 0);
            Answer(DialogResult.OK, dialog => { });
            Click(new Vector3(5, 1, 0));
            // Each tool's dialog, and the stair's after its double click, is answered with OK
            // within one Answer.
            Dialogs.Answer(() =>
            {
                m_program.Click(ConstructionalParts.ResourceHelper.GetGuid("SupportRectTool").ToString());
                Click(new Vector3(20, 3, 0));
                m_program.Click(StairConstruction.ResourceHelper.GetGuid("StairConObjectHow2").ToString());
                Click(new Vector3(30, 0, 0));
                ((ViewMap)Application.ActiveViewMap).HandDoubleClick(new Vector3(33, 0, 0));
            }, f => DialogResult.OK);
            _document.ToolStack.AbortAllTools();
            var originals = new BaseObject[] { Objects<BaseRoofShape>().Single(), Objects<BaseSupport>().Single(), Objects<BaseStair>().Single() };

            // Copy and Paste (in place), then Move with its copy option: each copy is whole, with its own properties.
            foreach (BaseObject original in originals)
                _document.Select(original, original != originals[0]);
            m_program.Click("Copy");
            m_program.Click("Paste");
            // The pasted copies lie in place, so their strings, including their place and plan
            // distance, equal the originals'.
            Assert.Equal(Contents(originals), Contents(_document.SelectedObjects.Cast<BaseObject>()));
            _document.Select(Objects<BaseSupport>().First(), false);
            // The multi-copy tool copies the support from (20,3) to (20,8), and aborting ends it
            // after one copy.
            m_program.Click("MultiCopySelection");
            Click(new Vector3(20, 3, 0));
            Click(new Vector3(20, 8, 0));
            _document.ToolStack.AbortAllTools();
            List<BaseSupport> supports = Objects<BaseSupport>().ToList();
            // The supports are the original and the pasted copy at y = 3, plus the multi-copy at y
            // = 8.
            Assert.Equal(new[] { 3.0, 3.0, 8.0 }, supports.Select(p => Math.Round(p.Position.y, 6)).OrderBy(y => y));
            // Each support has its own first properties object, so editing one cannot change
            // another.
            Assert.Equal(3, supports.Select(p => p.Properties.Cast<BaseProperties>().First()).Distinct().Count());
            List<BaseRoofShape> roofs = Objects<BaseRoofShape>().ToList();
            Assert.NotSame(roofs[0].RoofProps, roofs[1].RoofProps);
            // The two roofs share no child at any depth.
            Assert.Empty(roofs[0].FindChildren(typeof(IBaseObject), true).Intersect(roofs[1].FindChildren(typeof(IBaseObject), true)));

            // The pasted roof (with its dormer) and a support moved 10 m, a click at the roof's new place picks it; then Undo and Redo (the undo steps put kept copies in their place).
            var ids = new[] { roofs[1].ObjectGuid, supports[0].ObjectGuid };
            // Each call looks the objects up again by GUID, so after Undo and Redo the objects now
            // in the document are the ones compared.
            Func<List<string>> place = () => Contents(ids.Select(_document.FindObject));
            List<string> before = place();
            _document.Select(roofs[1], false);
            _document.Select(supports[0], true);
            m_program.Click("MoveSelection");
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(0, 10, 0));
            List<string> moved = place();
            // Moved 10 m north, the roof covers y = 10 to 16, so (5,13) picks it.
            Assert.Contains(((ViewMap2D)Application.ActiveViewMap).ObjectsAtPoint(new Vector3(5, 13, 0)), s => s.BaseObject.ObjectGuid == ids[0]);
            Assert.NotEqual(before, moved);
            m_program.Click("Undo");
            Assert.Equal(before, place());
            m_program.Click("Redo");
            Assert.Equal(moved, place());
        }

        /// <summary>Clicks a tool's entry and hands the points to the view; dialogs are answered with OK.</summary>
        private void Use(Guid tool, params double[] xy)
        {
            Dialogs.Answer(() =>
            {
                m_program.Click(tool.ToString());
                for (int i = 0; i + 1 < xy.Length; i += 2)
                    Click(new Vector3(xy[i], xy[i + 1], 0));
            }, f => DialogResult.OK);
        }

        /// <summary>What a list's entry writes for the active document: its dialog answered with a file, each row of its tree ticked.</summary>
        private static string Report(Action entry)
        {
            string file = Path.Combine(Path.GetTempPath(), "List" + Guid.NewGuid().ToString("N") + ".csv");
            Dialogs.Answer(entry, form =>
            {
                foreach (TreeView tree in All(form).OfType<TreeView>())
                    Nodes(tree.Nodes).ForEach(n => n.Checked = true);
                foreach (Brivelin.CyCore.Export.ReportDataControl control in All(form).OfType<Brivelin.CyCore.Export.ReportDataControl>())
                    control.Controls["fileName"].Text = file;
                return DialogResult.OK;
            });
            string text = File.ReadAllText(file);
            File.Delete(file);
            return text;
        }

        /// <summary>
        /// Flattens a tree view's nodes in pre-order, each node before its children.
        /// </summary>
        private static List<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))).ToList();
        }

        /// <summary>
        /// Every descendant of the control in pre-order, without the control itself.
        /// </summary>
        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Starts 002's tool of that name in the roof construction category, as its entry does.</summary>
        private void StartRoofConsEx(string name)
        {
            // This category is picked by its fixed GUID instead of by its plug-in's type.
            var category = ((System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryID == new Guid("{3f85afbc-7ff9-45c3-8b01-71a14d08c6e4}"));
            // Of the tools, in pre-order, that have a child of that name, the last one is taken,
            // and within it the last such child.
            ToolsData parent = Flat(category.CategoryTools).Last(t => t.SubOrHowTools != null && t.SubOrHowTools.Cast<ToolsData>().Any(s => s.ToolName == name));
            parent.SubOrHowTools.Cast<ToolsData>().Last(s => s.ToolName == name).ToolClickHandler(Application.ActiveView, parent.ToolID);
        }

        /// <summary>
        /// Pre-order list of every tool and the sub tools beneath it.
        /// </summary>
        private static IEnumerable<ToolsData> Flat(ToolsDataList tools)
        {
            return tools.Cast<ToolsData>().SelectMany(t => new[] { t }.Concat(t.SubOrHowTools == null ? new ToolsData[0] : Flat(t.SubOrHowTools)));
        }

        /// <summary>Each object of the document (its type, its place, its properties' values), in a fixed order.</summary>
        private static List<string> Contents(Document document)
        {
            // Views are left out here because they are compared on their own by type name.
            return Contents(new IBaseObject[] { document.DocumentGroup, document.FoilShell }.SelectMany(document.GetAllObjects).OfType<BaseObject>().Where(o => !(o is BView)));
        }

        /// <summary>The objects and their children (type, place, distance in plan from a point, properties' values), in a fixed order.</summary>
        private static List<string> Contents(IEnumerable<BaseObject> objects)
        {
            // One string per object: type name, origin of its transformation, plan distance from
            // (−7,3) to six places, and its plain property values. Distinct drops objects reached
            // twice, and sorting makes the order of traversal irrelevant.
            return objects.SelectMany(Tree).Distinct().Select(o => o.GetType().Name + " " + o.Transformation.Matrix.MultPoint(new Vector3()) + " " + Math.Round(ViewMap2D.GetPlanDistance(o, new Vector2(-7, 3)), 6) + " " + string.Join(",", o.Properties.Cast<BaseProperties>().SelectMany(Values)))
                .OrderBy(c => c).ToList();
        }

        private static IEnumerable<BaseObject> Tree(BaseObject baseObject)
        {
            // A room's floor is its own object, not among its children.
            BaseObject floor = baseObject is BRoom ? ((BRoom)baseObject).Floor : null;
            // Depth-first: the object, its room's floor if there is one, then every child's tree.
            return new[] { baseObject, floor }.Where(o => o != null).Concat(baseObject.BaseObjectList.OfType<BaseObject>().SelectMany(Tree));
        }

        private static IEnumerable<string> Values(object data)
        {
            // Only readable, non-indexed properties of primitive type or string are taken;
            // decimals, enums and structs are left out.
            return data.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (p.PropertyType.IsPrimitive || p.PropertyType == typeof(string)))
                .Select(p => p.Name + "=" + p.GetValue(data));
        }

        /// <summary>The pitch of a new roof's creases (radians).</summary>
        private static double Pitch
        {
            // A new Crease gives the pitch that the rectangle tool's creases get by default.
            get { return new FenviVan.MelvaTix.IxreTia.Crease().Pitch; }
        }

        /// <summary>
        /// Signed shoelace area in x and y, ignoring z, positive when the points run anticlockwise.
        /// For example, the unit square (0,0), (1,0), (1,1), (0,1) gives 1.
        /// </summary>
        private static double Poly3Area(Poly3 poly)
        {
            double area = 0.0;
            for (int i = 0; i < poly.Points.Count; i++)
            {
                Vector3 a = poly.Points[i], b = poly.Points[(i + 1) % poly.Points.Count];
                area += a.x * b.y - b.x * a.y;
            }
            return area / 2.0;
        }

        private void Insert(BaseNcBeam beam, double length, double width, double height, BStory story)
        {
            // Free timber properties with the dimensions in metres. The "C24" material is what the
            // timber list groups these beams by.
            var props = new BaseNcBeamProperties(beam.GetType(), eNcBeamTypes.FreeTimber, false) { Length = length, Width = width, Height = height };
            props.Material = new Brivelin.CyAEC.Materials.AECMaterial { Name = "C24" };
            beam.Properties.Add(props);
            // The beam goes onto the story's current foil, loose and under no roof.
            _document.Insert(beam, story.CurrentFoil);
        }

        /// <summary>The story of the active view's foil.</summary>
        private static BStory StoryOfActiveView()
        {
            // The story is found from the active view's foil.
            return Brivelin.CyAEC.AECManager.GetStoryFromFoil(Application.ActiveView.ActiveFoil);
        }

        /// <summary>Starts a how-tool of the category as a user does: category, tool, sub tool (the one checked in the
        /// tool's popup) and how-tool clicked in the window.</summary>
        private void StartHowTool(int tool, int subTool, int howTool)
        {
            // For example, (0, 0, 0) clicks the roof category, the roof tool, its first sub tool
            // and that sub tool's first how-tool: the rectangle roof.
            CategoryToolsData category = Category;
            ToolsData parent = category.CategoryTools[tool].SubOrHowTools[subTool];
            ToolsData how = parent.SubOrHowTools[howTool];
            foreach (Guid id in new[] { category.CategoryID, category.CategoryTools[tool].ToolID, parent.ToolID, how.ToolID })
                m_program.Click(id.ToString());
        }

        /// <summary>The timber list's entry: the Statistics menu of the plug-in menu bar.</summary>
        private ToolStripItem TimberListItem()
        {
            // The Statistics menu must hold exactly this one entry.
            return PlugInMenuItem("Statistics");
        }

        /// <summary>The one entry of that menu of the plug-in menu bar.</summary>
        private ToolStripItem PlugInMenuItem(string name)
        {
            // The toolbar manager is a private field of the window. Its plug-in menu bar is
            // searched by menu text, and Single fails the test if that menu holds more or fewer
            // than one item.
            var manager = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            var menu = (ToolStripDropDownItem)manager.Toolbars["PlugInMenubar"].ToolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == name);
            return menu.DropDownItems.Cast<ToolStripItem>().Single();
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }

        private IEnumerable<T> Objects<T>()
        {
            // Objects are reached from both the document group and the foil shell. Distinct
            // removes any object found through both.
            return new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<T>().Distinct();
        }

        /// <summary>Answers the next modal dialog with the result, after looking at it.</summary>
        private static void Answer(DialogResult result, Action<Form> look)
        {
            // A Windows Forms timer ticks on the UI thread, and it keeps ticking while a modal
            // dialog runs its own message loop. Every 50 ms it looks for that dialog.
            var timer = new Timer { Interval = 50 };
            s_answers.Add(timer);
            timer.Tick += (s, e) =>
            {
                // The most recently opened form that is modal and visible is taken as the dialog
                // to answer.
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // With no dialog open yet, the timer keeps polling.
                if (dialog == null)
                    return;
                // Disposed before the look runs, so each Answer acts on one dialog only.
                timer.Dispose();
                look(dialog);
                // Setting DialogResult on a modal form closes it and returns that result to the
                // code that showed it.
                dialog.DialogResult = result;
            };
            timer.Start();
        }
    }
}
