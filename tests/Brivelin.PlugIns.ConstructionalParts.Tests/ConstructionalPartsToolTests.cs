/*
 * Drives the plug-in's tools through the running program and checks the elements they leave in the
 * document. Each test clicks a tool's entry by the guid of its resource key, then hands points,
 * double clicks or keys to the view, or to a 3D view. Dialogs shown along the way are answered by
 * callbacks through Dialogs.Answer, with OK or Cancel. All tests in the collection share one
 * ProgramFixture, so tests that change a program-wide property template set it back afterwards,
 * most of them in a finally block. Each test gets its own document, closed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Tests
{
    /// <summary>
    /// The name ties ProgramFixture to xUnit's collection fixture, so one instance is built for
    /// every test class marked with this name, and tests in the collection do not run in parallel
    /// with each other.
    /// </summary>
    [CollectionDefinition("Constructional parts program")]
    public class ConstructionalPartsProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>The plug-in's tools from their entries in the main window, points, keys and double clicks handed through the view.</summary>
    [Collection("Constructional parts program")]
    public class ConstructionalPartsToolTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the collection, so any state changed through it outlives the
        /// test.
        /// </summary>
        private readonly ProgramFixture m_program;
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test gets a new document
        /// from the constructor.
        /// </summary>
        private readonly Document m_document;

        /// <summary>
        /// Runs before each test: the window is ensured first, and the document is created after
        /// it.
        /// </summary>
        public ConstructionalPartsToolTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        /// <summary>
        /// Runs after each test, so elements drawn in one test never appear in the next test's
        /// Elements.
        /// </summary>
        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        /// <summary>
        /// Read again on each use rather than stored, so it follows whichever view is active when
        /// it is called.
        /// </summary>
        private ViewMap View
        {
            get { return (ViewMap)Application.ActiveView.ViewMap; }
        }

        /// <summary>Clicks the entry of the key in the main window and then the points in the view; the dialogs shown are answered with OK.</summary>
        private List<string> Use(string key, params double[] xy)
        {
            // Returns the list that Dialogs.Answer gives back of the dialogs shown during the
            // action; one test compares it with "MessageBoxForm: <text> OK". Every dialog is
            // answered with OK.
            return Dialogs.Answer(() =>
            {
                // A null key sends the points to the tool that is already running, after its
                // options were set or its mode was toggled.
                if (key != null)
                {
                    m_program.Click(ResourceHelper.GetGuid(key).ToString());
                }
                // Coordinates are taken in pairs at z = 0, and a trailing odd value is dropped:
                // with 0, 5, 6, 5 it hands (0,5,0) and then (6,5,0).
                for (int i = 0; i + 1 < xy.Length; i += 2)
                {
                    View.HandPoint(new Vector3(xy[i], xy[i + 1], 0));
                }
            }, f => DialogResult.OK);
        }

        private List<T> Elements<T>()
        {
            // Looks in both the document group and the foil shell and keeps only the objects of
            // type T. Tests that index walls[0] and walls[1] depend on the order in which
            // GetAllObjects returns them.
            return new IBaseObject[] { m_document.DocumentGroup, m_document.FoilShell }.SelectMany(m_document.GetAllObjects).OfType<T>().ToList();
        }

        [Fact]
        public void ASupportIsPlacedAtTheClickAndTheToolStaysForTheNext()
        {
            // A single click places the support. The check on the stack's top shows that the
            // one-point tool is still running for another support.
            Use("SupportRectTool", 3, 3);
            Assert.Single(Elements<BaseSupport>());
            Assert.IsType<Support.SupportRectToolOnePoint>(m_document.ToolStack.Peek());
        }

        [Fact]
        public void ADivideRoomWallRunsBetweenItsTwoPoints()
        {
            // The two points are taken as the start and end of the centre line, in that order.
            Use("WallDivideRoom", 0, 5, 6, 5);
            Line3 axis = (Line3)Elements<DivideRoomWall>().Single().CenterLine;
            Assert.True(axis.p1.NearEqual(new Vector3(0, 5, 0)) && axis.p2.NearEqual(new Vector3(6, 5, 0)));
        }

        [Fact]
        public void LeftInputPutsThePickedLineOnAFaceOfTheOuterWall()
        {
            Use("WallOuter");
            Use("WallHow2");
            ((Wall.WallTool)m_document.ToolStack.Peek()).ToggleInputMode();
            // The picked line runs from (0,0) to (4,0). With left input, the centre line is moved
            // to the side of the picked line rather than lying on it.
            Use(null, 0, 0, 4, 0);
            BaseWall wall = Elements<BaseWall>().Single();
            Line3 axis = (Line3)wall.CenterLine;
            // Half the default thickness of 0.24 to the side of the picked line.
            Assert.True(axis.p1.NearEqual(new Vector3(0, -0.12, 0)) && axis.p2.NearEqual(new Vector3(4, -0.12, 0)));
            // Clicking WallOuter before the how-entry makes the wall an outer wall.
            Assert.Equal(WallType.WallOuter, ((Brivelin.CyAEC.Elements.Wall.BaseWallProperties)wall.Props).WallType);
        }

        [Fact]
        public void AWallIsSplitWhereItIsClicked()
        {
            // The 6 m wall is clicked at 3 m, so the split should give two walls of 3 m each.
            // Rounding to six places allows for floating error in the lengths.
            Use("WallHow2", 0, 0, 6, 0);
            Use("EditWallHow4", 3, 0);
            Assert.Equal(new[] { 3.0, 3.0 }, Elements<BaseWall>().Select(w => Math.Round(w.Length, 6)));
        }

        [Fact]
        public void CeilingsAreDrawnByRectangleAndByAPolygonEndedWithADoubleClick()
        {
            // The rectangle is given by two opposite corners. The polygon gets three points, and
            // the double click handed outside Use ends it.
            Use("CeilingHowRect", 0, 0, 6, 4);
            Use("CeilingHowPolygon", 0, 10, 4, 10, 4, 14);
            View.HandDoubleClick(new Vector3(0, 14, 0));
            Assert.Equal(2, Elements<BaseCeiling>().Count);
        }

        [Fact]
        public void BothCeilingToolsTakeTheirPointsOneCeilingThicknessBelowTheStoreyHeight()
        {
            // The template is program-wide and is shared with the other tests, so its thickness is
            // saved here and restored in the finally block.
            var ceiling = (Brivelin.CyAEC.Elements.Ceiling.BaseCeilingProperties)Application.BaseProps.FindBaseProperties(typeof(BaseCeiling), 0, typeof(Brivelin.CyAEC.Elements.Ceiling.BaseCeilingProperties));
            double thickness = ceiling.Thickness;
            ceiling.Thickness = 0.2;
            try
            {
                double storeyHeight = Brivelin.CyAEC.AECManager.GetEnvironment(m_document).Buildings[0].Stories[0].Height;
                // Both entries should give the same working-plane offset: with a storey height of
                // 2.5 the offset would be 2.3. AbortAllTools clears the stack, so the second entry
                // starts its tool fresh.
                foreach (string entry in new[] { "CeilingHowRect", "CeilingHowPolygon" })
                {
                    Use(entry);
                    Assert.Equal(storeyHeight - 0.2, m_document.ToolStack.Peek().WorkingPlaneOffset, 9);
                    m_document.ToolStack.AbortAllTools();
                }
            }
            finally
            {
                ceiling.Thickness = thickness;
            }
        }

        [Fact]
        public void AStripFoundationIsLaidOutAsTheStripFoundationsLayoutDefaultsSay()
        {
            // Changes the first layer of the strip foundations' layout template and restores it in
            // the finally block. The strip's LayoutProps.Thickness is expected to equal that
            // layer's width.
            var layout = (Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties)Application.BaseProps.FindBaseProperties(typeof(BaseStripFoundation), 10, typeof(Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties));
            double width = layout.Layers[0].Width;
            layout.Layers[0].Width = 0.5;
            try
            {
                Use("FoundationToolSingleStrip", 0, 0, 4, 0);
                Assert.Equal(0.5, Elements<BaseStripFoundation>().Single().LayoutProps.Thickness, 9);
            }
            finally
            {
                layout.Layers[0].Width = width;
            }
        }

        /// <summary>A square drawn with the rectangle entry and a triangle with the polygon entry, at x: two foundations.</summary>
        private void DrawsTwoFoundations(string rectangle, string polygon, double x)
        {
            // With x = 10, the square runs from (10,0) to (12,2). The triangle's points are
            // (10,5), (12,5) and (12,7), and it is closed by clicking its first point again.
            Use(rectangle, x, 0, x + 2, 2);
            Use(polygon, x, 5, x + 2, 5, x + 2, 7, x, 5);
            Assert.Equal(2, Elements<BaseFoundation>().Count);
        }

        [Fact]
        public void FoundationsAreDrawnByRectangleAndByPolygon()
        {
            DrawsTwoFoundations("FoundationToolRect", "FoundationToolPoly", 10);
        }

        [Fact]
        public void BasePlatesAreDrawnByRectangleAndByPolygon()
        {
            DrawsTwoFoundations("FoundationToolPlateRect", "FoundationToolPlatePoly", 20);
        }

        [Fact]
        public void AnOpeningToolFindsTheWallUnderThePointAndStaysWhenClickedBesideIt()
        {
            Use("WallHow2", 0, 0, 6, 0);
            Use("DoorToolDefault", 2, 0);
            // After a click on the wall, the running door tool holds the wall it would insert
            // into. A click 3 m beside the wall clears that reference, but the tool keeps running.
            var tool = (Openings.DoorTool)m_document.ToolStack.Peek();
            Assert.Same(Elements<BaseWall>().Single(), tool.InsertionWall);
            View.HandPoint(new Vector3(2, 3, 0));
            Assert.Null(tool.InsertionWall);
            Assert.Same(tool, m_document.ToolStack.Peek());
        }

        [Fact]
        public void ADoorAndAWindowArePlacedInAWallDrawnBefore()
        {
            // The 8 m wall gets a door at 2 m and a window at 6 m. Both openings are found among
            // the wall's children, not as loose elements.
            Use("WallHow2", 0, 0, 8, 0);
            Use("DoorToolDefault", 2, 0);
            Use("WindowToolConstruction", 6, 0);
            List<IAECElement> openings = Elements<BaseWall>().Single().Children;
            // The door takes the default size: 1 m by 2 m.
            BaseDoor door = openings.OfType<BaseDoor>().Single();
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { door.Width, door.Height });
            Assert.Single(openings.OfType<BaseWindowConstruction>());
        }

        [Fact]
        public void ARightClickOnTheWindowToolsEntrySizesTheWindowsItPlaces()
        {
            // The window tool's entry in its drop-down of the What bar, right-clicked: the window template's pages, sized.
            var bars = (Infragistics.Win.UltraWinToolbars.UltraToolbarsManager)ProgramFixture.Field(m_program.Window, "utmMDIParentManagerBasis");
            // Finds the window tool's drop-down in the What toolbar by the guid of its key, then
            // the construction window's entry inside it by the guid of that key.
            var dropDown = (ToolStripDropDownItem)bars.Toolbars["What"].ToolStrip.Items[ResourceHelper.GetGuid("WindowTool").ToString()];
            ToolStripItem entry = dropDown.DropDownItems[ResourceHelper.GetGuid("WindowToolConstruction").ToString()];
            var template = (Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties)Application.BaseProps
                .FindBaseProperties(typeof(BaseWindowConstruction), 0, typeof(Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties));
            // The template is shared with later tests, so its width and height are saved here and
            // restored in finally.
            double[] kept = { template.Width, template.Height };
            try
            {
                // The right mouse-up is invoked on the entry through ProgramFixture.Invoke. The
                // callback sets edtWidth to 1.25 and edtHeight to 1.5 on the numeric editors of
                // the window pages, leaves every other editor unchanged, and answers OK.
                Dialogs.Answer(() => ProgramFixture.Invoke(entry, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)), form =>
                {
                    foreach (var editor in All(form).OfType<OpeningConstruction.WindowConstructionPropertiesPage>().SelectMany(All).OfType<Brivelin.CyGUI.Controls.NumericEditor>())
                        editor.Value = editor.Name == "edtWidth" ? 1.25 : editor.Name == "edtHeight" ? 1.5 : editor.Value;
                    return DialogResult.OK;
                });
                // A window placed after that change takes 1.25 by 1.5 from the template.
                Use("WallHow2", 0, 0, 8, 0);
                Use("WindowToolConstruction", 4, 0);
                BaseWindowConstruction window = Elements<BaseWall>().Single().Children.OfType<BaseWindowConstruction>().Single();
                Assert.Equal(new[] { 1.25, 1.5 }, new[] { window.Width, window.Height });
            }
            finally
            {
                template.Width = kept[0];
                template.Height = kept[1];
            }
        }

        [Fact]
        public void HolesArePlacedInAWallAndInACeiling()
        {
            // The hole kind is picked first (wall or ceiling), then the how-entry. The point has
            // to lie on the element: (4,0) is on the wall, and (3,12) is inside the ceiling, which
            // spans 0 to 6 and 10 to 14.
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleWallTool");
            Use("HoleHowFree", 4, 0);
            Use("CeilingHowRect", 0, 10, 6, 14);
            Use("HoleCeilingTool");
            Use("HoleHowFree", 3, 12);
            // Free holes take the default size: 1 m by 1 m.
            BaseHole hole = Elements<BaseWall>().Single().Children.OfType<BaseHole>().Single();
            Assert.Equal(new[] { 1.0, 1.0 }, new[] { hole.Width, hole.Height });
            Assert.Single(Elements<BaseCeiling>().Single().Children.OfType<BaseHole>());
        }

        [Fact]
        public void AWallHoleTakesTheSizeSetInTheToolsOptions()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleWallTool");
            Use("HoleHowFree");
            // The editors are filled through the running tool's options before the point is
            // handed, so the first hole already takes 0.8 by 0.6.
            SetInToolProperties("edtWidth", 0.8, "edtHeight", 0.6);
            Use(null, 4, 0);
            BaseHole hole = Elements<BaseWall>().Single().Children.OfType<BaseHole>().Single();
            Assert.Equal(new[] { 0.8, 0.6 }, new[] { hole.Width, hole.Height });
            // The tool's template is the program's: set back for the other tests.
            SetInToolProperties("edtWidth", 1.0, "edtHeight", 1.0);
        }

        [Fact]
        public void ARectangularWallHoleIsDrawnFromA3DView()
        {
            Use("WallHow2", 0, 0, 8, 0);
            // Opens a 3D view, which becomes the active view. The corners are then clicked there
            // as pixels, not handed as world points.
            m_program.Click("New3DView");
            var view = (ViewMap3D)Application.ActiveView.ViewMap;
            Use("HoleWallTool");
            Use("HoleHowRect");
            // Two corners clicked where the view shows them in the wall: 1 m wide and high, from 0.5 m up.
            foreach (Vector3 corner in new[] { new Vector3(3, 0, 0.5), new Vector3(4, 0, 1.5) })
            {
                // Converts the world corner to a view pixel. The left click at that pixel lands
                // back near the corner, to within a pixel.
                System.Drawing.Point pixel = view.WCtoDC(corner);
                view.OnViewClick(view.ViewControl, new MouseEventArgs(MouseButtons.Left, 1, pixel.X, pixel.Y, 0));
            }
            BaseHole hole = Elements<BaseWall>().Single().Children.OfType<BaseHole>().Single();
            Brivelin.CyMath.Geo2D.BBox2 size = hole.Contour.GetBBox();
            // The hole's translation sits at the middle of the two corners: x = (3+4)/2 = 3.5, z =
            // (0.5+1.5)/2 = 1.0, y = 0. The contour is 4−3 = 1 wide and 1.5−0.5 = 1 high.
            Vector3 place = hole.Transformation.ExtractTranslate();
            // Up to a pixel of the view.
            Assert.Equal(new[] { 1.0, 1.0, 3.5, 0.0, 1.0 }, new[] { size.Width, size.Height, place.x, place.y, place.z }.Select(v => Math.Round(v, 1)));
        }

        [Fact]
        public void CircleHolesAreDrawnInAWallAndInACeilingAndAFoundationCircleByItsRadius()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleWallTool");
            // A circle is given by its centre and a point on its rim. Here the radius is 0.5, so
            // the bounding box is 1.0 wide; in the ceiling the radius is 0.4, giving a width of
            // 0.8.
            Use("HoleHowCircle", 4, 0, 4.5, 0);
            Use("CeilingHowRect", 0, 10, 6, 14);
            Use("HoleCeilingTool");
            Use("HoleHowCircle", 3, 12, 3.4, 12);
            // A foundation circle of radius 1 has an area of π, checked to one decimal place.
            Use("FoundationCircleTwoPointsRadius", 20, 0, 21, 0);
            Assert.Equal(1.0, Elements<BaseWall>().Single().Children.OfType<BaseHole>().Single().Contour.GetBBox().Width, 9);
            Assert.Equal(0.8, Elements<BaseCeiling>().Single().Children.OfType<BaseHole>().Single().Contour.GetBBox().Width, 9);
            Assert.Equal(Math.PI, Elements<BaseFoundation>().Single().Contour.Area, 1);
        }

        [Fact]
        public void ADoorClickedInThePlanShowsItsPropertiesAndAWallAndACeilingTheirPages()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("DoorToolDefault");
            // The door's size is set through the tool's options before it is placed. AbortAllTools
            // then empties the stack, so later clicks select objects instead of placing doors.
            SetInToolProperties("edtWidth", 1.0, "edtHeight", 2.1);
            Use(null, 2, 0);
            m_document.ToolStack.AbortAllTools();
            // A click on the door selects the door, one on the wall beside it the wall; Edit > Properties shows their pages.
            View.HandPoint(new Vector3(2.2, 0.05, 0));
            Assert.IsType<BaseDoor>(m_document.SelectedObjects.Cast<object>().Single());
            Assert.Contains(typeof(Openings.DoorPropertiesPage), PagesOfEditProperties());
            View.HandPoint(new Vector3(6, 0.05, 0));
            Assert.IsType<BaseWall>(m_document.SelectedObjects.Cast<object>().Single());
            // Intersect keeps the order of the first sequence. The check therefore also requires
            // the wall page to come before the layout page in the dialog.
            Assert.Equal(new[] { typeof(Wall.WallPropertiesPage), typeof(Layer.LayoutPropertiesPage) }, PagesOfEditProperties().Intersect(new[] { typeof(Wall.WallPropertiesPage), typeof(Layer.LayoutPropertiesPage) }));
            Use("CeilingHowRect", 0, 10, 6, 14);
            m_document.ToolStack.AbortAllTools();
            View.HandPoint(new Vector3(3, 12, 0));
            Assert.IsType<BaseCeiling>(m_document.SelectedObjects.Cast<object>().Single());
            Assert.Contains(typeof(Ceiling.CeilingPropertiesPage), PagesOfEditProperties());
        }

        [Fact]
        public void ABearerOfEachKindIsDrawn()
        {
            // The kind entry sets the type of the next bearer, and the how-entry draws it between
            // two points. The expected names are the WallType values in the order the bearers are
            // found.
            Use("BearerUnderBeam");
            Use("BearerHow2", 0, 0, 4, 0);
            Use("BearerUpstandBeam");
            Use("BearerHow2", 0, 2, 4, 2);
            Assert.Equal(new[] { "BearerUnderBeam", "BearerUpstandBeam" },
                         Elements<BaseBearer>().Select(b => ((Brivelin.CyAEC.Elements.Wall.BaseWallProperties)b.Props).WallType.ToString()));
        }

        /// <summary>The types of the pages that Edit > Properties shows for the selection (answered with Cancel).</summary>
        private List<Type> PagesOfEditProperties()
        {
            // Collects the type of every dialog page found anywhere in the form, then answers
            // Cancel so the selection is left unchanged.
            var pages = new List<Type>();
            Dialogs.Answer(() => m_program.Click("EditProperties"), form =>
            {
                pages.AddRange(All(form).OfType<Brivelin.CyGUI.Base.CyDialogPage>().Select(p => p.GetType()));
                return DialogResult.Cancel;
            });
            return pages;
        }

        /// <summary>Clicks Properties in the running tool's options window and types the values (editor name, value) into the editors of those names on its pages; answers OK.</summary>
        private void SetInToolProperties(params object[] values)
        {
            // Single throws unless exactly one visible options control belongs to the running
            // tool, and unless that control holds exactly one button.
            Button properties = OptionsWindowControls().OfType<Brivelin.CyCore.Tools.ToolOptionsControl>()
                .Single(c => c.ParentTool == m_document.ToolStack.Peek()).Controls.OfType<Button>().Single();
            Dialogs.Answer(properties.PerformClick, form =>
            {
                // Values come in (name, value) pairs. Each value is unboxed with a cast to double,
                // so it must be passed as a double: 1 instead of 1.0 would throw
                // InvalidCastException.
                for (int i = 0; i + 1 < values.Length; i += 2)
                    foreach (var editor in All(form).OfType<Brivelin.CyGUI.Controls.NumericEditor>().Where(e => e.Name == (string)values[i]))
                        editor.Value = (double)values[i + 1];
                return DialogResult.OK;
            });
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Walks depth first and lists each child before its descendants. For example, a form
            // with a panel that holds an editor yields the panel and then the editor.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void ACutOutIsPlacedInAWallDrawnBefore()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("CutOutTool");
            Use("CutOutHowFree", 4, 0);
            Assert.Single(Elements<BaseWall>().Single().Children.OfType<BaseCutOut>());
        }

        [Fact]
        public void AWallIsExtendedToAPointAndTrimmedAtTheWallItMeets()
        {
            Use("WallHow2", 0, 0, 4, 0);
            // Extend: the wall picked near its end, then the new end.
            Use("EditWallHow1", 3.9, 0, 6, 0);
            BaseWall wall = Elements<BaseWall>().Single();
            Assert.Equal(6.0, wall.Length, 9);
            // Trim: the wall picked on the part that stays, then the wall it meets.
            Use("WallHow2", 5, -2, 5, 2);
            // (1,0) lies on the part of the wall that stays. (5,1) picks the crossing wall at x =
            // 5, so the wall's end moves back from 6 to 5.
            Use("EditWallHow2", 1, 0, 5, 1);
            Assert.True(wall.CenterLine.p1.NearEqual(new Vector3(0, 0, 0)) && wall.CenterLine.p2.NearEqual(new Vector3(5, 0, 0)));
        }

        [Fact]
        public void TheCounterWallToolEndedThroughItsNumericInputKeepsItsWalls()
        {
            Use("WallOuter");
            // After the first double click, the numeric-input tool sits on the stack above the
            // wall tool. Each double click ends only the top tool.
            Use("WallHow3", 0, 0, 6, 0);
            View.HandDoubleClick(new Vector3(6, 4, 0));
            // The numeric input runs on top of the wall tool; a double click ends it and the wall tool runs again.
            Assert.IsType<Wall.NumInputWallTool>(m_document.ToolStack.Peek());
            View.HandDoubleClick(new Vector3(6, 4, 0));
            Assert.IsType<Wall.WallTool>(m_document.ToolStack.Peek());
            m_document.ToolStack.AbortAllTools();
            Assert.Equal(0, m_document.ToolStack.Count);
            // Interim walls are left out of the count: once all tools are aborted, two finished
            // walls should remain.
            Assert.Equal(2, Elements<BaseWall>().Count(w => !w.IsInterim));
        }

        /// <summary>
        /// Direction matters: the start must match the first pair and the end the second, so a
        /// reversed wall does not count as a match.
        /// </summary>
        private static bool Runs(BaseWall wall, double x1, double y1, double x2, double y2)
        {
            return wall.CenterLine.p1.NearEqual(new Vector3(x1, y1, 0)) && wall.CenterLine.p2.NearEqual(new Vector3(x2, y2, 0));
        }

        [Fact]
        public void AWallIsMovedAndRotatedByTheEditTools()
        {
            Use("WallHow2", 0, 0, 4, 0);
            BaseWall wall = Elements<BaseWall>().Single();
            // A door in it follows the wall.
            Use("DoorToolDefault", 1, 0);
            Transform3D door = wall.Children.OfType<BaseDoor>().Single().Transformation;
            Vector3 at = door.ExtractTranslate();
            // Select, then a click on the wall, puts the wall in the selection that MoveSelection
            // acts on.
            m_program.Click("Select");
            View.HandPoint(new Vector3(3, 0, 0));
            m_program.Click("MoveSelection");
            // Moving from (0,0) to (1,2) shifts everything by (1,2), so the wall runs from (1,2)
            // to (5,2).
            Use(null, 0, 0, 1, 2);
            Assert.True(Runs(wall, 1, 2, 5, 2));
            Assert.True(door.ExtractTranslate().NearEqual(at + new Vector3(1, 2, 0)));
            // A quarter turn about the wall's start.
            m_program.Click("RotateSelectionViewPlane");
            // The turn is about (1,2), from (2,2) to (1,3). The end (5,2), at an offset of (4,0),
            // goes to an offset of (0,4), which is (1,6). The door's offset (at.x, at.y) from the
            // moved start becomes (−at.y, at.x).
            Use(null, 1, 2, 2, 2, 1, 3);
            Assert.True(Runs(wall, 1, 2, 1, 6));
            Assert.True(door.ExtractTranslate().NearEqual(new Vector3(1 - at.y, 2 + at.x, at.z)));
            // Select hid the door tool's How entries, which the edit tools' then left ticked: the door tool places a second door.
            Use("DoorToolDefault", 1, 5);
            Assert.Equal(2, wall.Children.OfType<BaseDoor>().Count());
        }

        [Fact]
        public void AParallelWallIsRefusedAndTwoWallsAreJoinedWhereTheirAxesMeet()
        {
            Use("WallHow2", 0, 0, 4, 0);
            Use("WallHow2", 6, 1, 6, 5);
            Use("WallHow2", 0, 3, 4, 3);
            List<BaseWall> walls = Elements<BaseWall>();
            // The first two picks, (2,0) and (2,3), are on parallel walls, so a message is shown
            // and answered with OK. The later pick at (6,3) is the wall at x = 6, and both walls
            // stretch to where their axes meet at (6,0).
            List<string> shown = Use("EditWallHow5", 2, 0, 2, 3);
            Assert.Equal(new[] { "MessageBoxForm: " + ResourceHelper.GetString("strWallFixedIntersection") + " OK" }, shown);
            Use(null, 6, 3);
            Assert.True(Runs(walls[0], 0, 0, 6, 0) && Runs(walls[1], 6, 0, 6, 5));
            Assert.True(walls[0].HasFixedIntersection(walls[1]));
        }

        [Fact]
        public void AWallsDirectionIsTurned()
        {
            Use("WallHow2", 0, 0, 4, 0);
            // A single click on the wall swaps its start and its end.
            Use("EditWallHow3", 1, 0);
            Assert.True(Runs(Elements<BaseWall>().Single(), 4, 0, 0, 0));
        }

        [Fact]
        public void ABuildingIsExtendedMovedCopiedRotatedAndMirrored()
        {
            Use("WallHow2", 0, 0, 4, 0);
            Use("WallHow2", 4, 1, 4, 3);
            List<BaseWall> walls = Elements<BaseWall>();
            // The Modification bar's building category shows its tools.
            m_program.Click(ResourceHelper.GetString("strEditBuildingToolName"));
            // Extended: a rectangle round the second wall and the first one's end, then 2 to the right.
            Use("EditBuildingHow1", 3, -1, 5, -1, 5, 4, 4, 0, 6, 0);
            Assert.True(Runs(walls[0], 0, 0, 6, 0) && Runs(walls[1], 6, 1, 6, 3));
            // Moves the building by (1,1).
            Use("EditBuildingHow7", 0, 0, 1, 1);
            Assert.True(Runs(walls[0], 1, 1, 7, 1) && Runs(walls[1], 7, 2, 7, 4));
            // Rotated a quarter turn about the first wall's start.
            Use("EditBuildingHow5", 1, 1, 1, 5);
            // The quarter turn takes the second wall's ends, at offsets (6,1) and (6,3) from
            // (1,1), to offsets (−1,6) and (−3,6).
            Assert.True(Runs(walls[0], 1, 1, 1, 7) && Runs(walls[1], 0, 7, -2, 7));
            // Mirrored on the line x = 1.
            Use("EditBuildingHow6", 1, 0, 1, 10);
            // Mirroring in x = 1 sends x to 2 − x, so the second wall's ends at 0 and −2 go to 2
            // and 4.
            Assert.True(Runs(walls[0], 1, 1, 1, 7) && Runs(walls[1], 2, 7, 4, 7));
            // Copied from the centre of the building's bounds (2.44, 4.06: the walls are 0.24 thick) to the point, 10 to the right.
            Use("EditBuildingHow8", 12.44, 4.06);
            List<BaseWall> copies = Elements<BaseWall>().Where(w => !walls.Contains(w)).ToList();
            Assert.Equal(2, copies.Count);
            Assert.True(Runs(copies[0], 11, 1, 11, 7) && Runs(copies[1], 12, 7, 14, 7));
        }

        [Fact]
        public void TheMoveAndCopyToolsStartOnAnEmptyBuildingAndTheExtensionStretchesADivideRoomWall()
        {
            m_program.Click(ResourceHelper.GetString("strEditBuildingToolName"));
            // With no walls in the document yet, both tools still start and remain on top of the
            // stack.
            Use("EditBuildingHow7", 1, 1);
            Assert.IsType<Building.MoveBuildingTool>(m_document.ToolStack.Peek());
            Use("EditBuildingHow8");
            Assert.IsType<Building.CopyBuildingTool>(m_document.ToolStack.Peek());
            m_document.ToolStack.AbortAllTools();
            // A divide-room wall is a kind of wall: its end in the rectangle goes 2 to the right.
            Use("WallDivideRoom", 0, 0, 4, 0);
            // The rectangle holds only the end (4,0), so the divide-room wall stretches to (6,0)
            // and its start stays.
            Use("EditBuildingHow1", 3, -1, 5, -1, 5, 1, 4, 0, 6, 0);
            Assert.True(Runs(Elements<DivideRoomWall>().Single(), 0, 0, 6, 0));
        }

        [Fact]
        public void AHoleKeepsTheElementOfItsFirstPointWhenALaterPointIsBesideIt()
        {
            Use("WallHow2", 0, 0, 8, 0);
            Use("HoleWallTool");
            // The rim point is 0.5 above the centre, which gives a 1.0 wide hole in the wall.
            Use("HoleHowCircle", 4, 0, 4, 0.5);
            Use("CeilingHowRect", 0, 10, 6, 14);
            Use("HoleCeilingTool");
            // The second corner, (7,15), lies outside the ceiling, which spans 0 to 6 and 10 to
            // 14. No dialog is shown, and the hole still goes into the ceiling of the first
            // corner.
            Assert.Empty(Use("HoleHowRect", 5, 13, 7, 15));
            Assert.Equal(1.0, Elements<BaseWall>().Single().Children.OfType<BaseHole>().Single().Contour.GetBBox().Width, 9);
            Assert.Single(Elements<BaseCeiling>().Single().Children.OfType<BaseHole>());
        }

        /// <summary>The tool options windows open in the main window.</summary>
        private static List<Control> OptionsWindowControls()
        {
            // Lists the direct child controls of every visible tool-options window among the
            // application's open forms.
            return System.Windows.Forms.Application.OpenForms.OfType<Brivelin.CyCore.Tools.ToolOptionsWindow>().Where(w => w.Visible).SelectMany(w => w.Controls.Cast<Control>()).ToList();
        }

        [Fact]
        public void TheWallToolStartedFromItsEntryShowsItsOptionsWindow()
        {
            Use("WallOuter");
            Use("WallHow2");
            // Starting the wall tool from its entry should leave exactly one visible options
            // control, bound to that tool.
            Control options = OptionsWindowControls().Single();
            Assert.Same(m_document.ToolStack.Peek(), ((Brivelin.CyCore.Tools.ToolOptionsControl)options).ParentTool);
            Assert.IsType<Wall.WallTool>(m_document.ToolStack.Peek());
        }

        [Fact]
        public void AWallLengthTypedInTheNumericInputIsTheWallsLength()
        {
            Use("WallOuter");
            Use("WallHow3", 0, 0, 4, 0);
            View.HandDoubleClick(new Vector3(4, 3, 0));
            // The numeric input's txtLength shows the length of the wall just drawn, 4.
            var input = OptionsWindowControls().OfType<Brivelin.CyCore.Controls.ToolNumericInputControl>().Single();
            var length = input.Controls.OfType<TextBox>().Single(t => t.Name == "txtLength");
            Assert.Equal(4.0, double.Parse(length.Text), 9);
            // The text and double.Parse both use the current culture, so 6.5 reads back the same.
            // The protected OnKeyDown is invoked by reflection so the Enter key reaches the box.
            length.Text = 6.5.ToString();
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(length, new object[] { new KeyEventArgs(Keys.Enter) });
            View.HandDoubleClick(new Vector3(6.5, 3, 0));
            m_document.ToolStack.AbortAllTools();
            BaseWall first = Elements<BaseWall>().Single(w => ((Line3)w.CenterLine).p1.NearEqual(new Vector3(0, 0, 0)));
            Assert.Equal(6.5, first.Length, 9);
            Assert.True(((Line3)first.CenterLine).p2.NearEqual(new Vector3(6.5, 0, 0)));
        }
    }
}
