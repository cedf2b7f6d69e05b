/*
 * Drives the 2D graphics plug-in through the running program. Each test opens a new document and
 * starts a tool, either by clicking its button id (a GUID from ResourceHelper) or through its
 * registered edit-tool entry. It then feeds model points to the view's ViewMap as clicks and
 * checks the objects left in the active foil. All tests of the Graphics2D collection share the
 * fixture's program and window, so each test closes its own document at the end. The usual order
 * is to draw with Draw or TwoCrossingLines, start an edit tool with StartEditTool, click, and then
 * compare the line strings from Lines.
 */
using System;
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.PlugIns.Graphics2D;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Graphics2D.Tests
{
    /// <summary>
    /// Tests in the Graphics2D collection share one Graphics2DFixture and do not run in parallel
    /// with each other, since they all act on the same program window.
    /// </summary>
    [Collection("Graphics2D")]
    public class Graphics2DTests
    {
        /// <summary>
        /// The running program from the fixture; every test of the class works on this one instance
        /// and its active document.
        /// </summary>
        private readonly ProgramFixture m_program;

        /// <summary>
        /// xUnit builds the class once per test, so EnsureWindow runs before every test and each
        /// test starts with the main window present.
        /// </summary>
        public Graphics2DTests(Graphics2DFixture fixture)
        {
            m_program = fixture.Program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void ThePlugInLoadsAndRegistersItsToolsPropertiesAndEditTools()
        {
            Assert.Contains(Application.PlugIns, p => p is Graphics2D);
            // The category button and the line how-tool button are looked up by the string form of
            // their resource GUIDs, the same ids the Click calls use.
            Assert.NotNull(m_program.Window.FindToolByID(ResourceHelper.GetGuid("Graphics2D").ToString()));
            Assert.NotNull(m_program.Window.FindToolByID(ResourceHelper.GetGuid("LineHow1").ToString()));
            // Line2DProperties must be the base properties registered for BaseLine at index 0.
            Assert.IsType<Line2DProperties>(Application.BaseProps.FindBaseProperties(typeof(BaseLine), 0));
            // A unit line from (0,0,0) to (1,0,0) is built here only to check that the trim tool's
            // type filter accepts lines.
            Assert.Contains(Application.EditTools, t => t.ToolID == ResourceHelper.GetGuid("ToolTrimLines") && t.TypeFilter.Matches(new BaseLine(null, false, new Vector3(), new Vector3(1, 0, 0), null, false)));
        }

        [Fact]
        public void TheLineToolFromItsButtonDrawsALineThroughTwoPointsOfTheView()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            // Clicking the how-tool button must push a LineTool onto the document's tool stack.
            m_program.Click(ResourceHelper.GetGuid("LineHow1").ToString());
            Assert.IsType<LineTool>(document.ToolStack.Peek());

            var viewMap = (ViewMap)view.ViewMap;
            viewMap.HandPoint(new Vector3(1, 2, 0));
            viewMap.HandPoint(new Vector3(4, 6, 0));

            // The line goes into the foil the view draws into.
            BaseLine line = view.ActiveFoil.BaseObjectList.OfType<BaseLine>().Single();
            // From (1,2) to (4,6) the offsets are 3 and 4, so the expected length is sqrt(9 + 16)
            // = 5, checked to six decimals.
            Assert.Equal(5.0, line.Length, 6);
            Assert.True(line.StartPoint.NearEqual(new Vector3(1, 2, 0)) && line.EndPoint.NearEqual(new Vector3(4, 6, 0)));
            // The tool stays on the stack after a finished line, ready for the next one.
            Assert.IsType<LineTool>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AClickBesideALineInThePlanPicksIt()
        {
            Document document = Application.DocManager.NewDocument();
            // The plan view's map is a ViewMap2D, which offers the world-to-device conversions
            // used below.
            var viewMap = (ViewMap2D)Application.DocManager.ActiveView.ViewMap;
            m_program.Click(ResourceHelper.GetGuid("LineHow1").ToString());
            viewMap.HandPoint(new Vector3(0, 0, 0));
            viewMap.HandPoint(new Vector3(4, 0, 0));
            // Ends every tool on the stack, so no tool is active during the selection calls.
            document.ToolStack.AbortAllTools();
            BaseLine line = viewMap.ActiveFoil.BaseObjectList.OfType<BaseLine>().Single();

            // Two pixels beside the line hits it; a metre away nothing is hit.
            System.Drawing.Point pixel = viewMap.WCtoDC(new Vector3(2, 0, 0));
            // WCtoDC turns the midpoint (2,0) into a pixel; moving it two pixels down and back
            // through DCtoWC gives a model point just off the line, which must select the line
            // into the list.
            var picked = new SelectionList();
            Assert.True(viewMap.SelectByPoint(viewMap.DCtoWC(new System.Drawing.Point(pixel.X, pixel.Y + 2)), picked));
            Assert.Same(line, picked.Single().BaseObject);
            // (2,1) lies one unit off the line, so nothing is added and false comes back.
            Assert.False(viewMap.SelectByPoint(new Vector3(2, 1, 0), new SelectionList()));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ShapeToolsFollowTheirRules()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            var viewMap = (ViewMap)view.ViewMap;

            // A polygon is complete when a point meets its first one; it is stored closed.
            m_program.Click(ResourceHelper.GetGuid("PolygonHow1").ToString());
            // The fourth point repeats (0,0,0) and completes the polygon; the repeat is not
            // stored, so three points remain with Closed set.
            foreach (var point in new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 3, 0), new Vector3(0, 0, 0) })
            {
                viewMap.HandPoint(point);
            }
            BasePoly poly = view.ActiveFoil.BaseObjectList.OfType<BasePoly>().Single();
            Assert.True(poly.Polygon.Closed);
            Assert.Equal(3, poly.Polygon.PointCount);

            // A rectangle from two opposite corners has the corners between them; a rectangle
            // without extent is refused with a message and nothing is inserted.
            m_program.Click(ResourceHelper.GetGuid("RectHow1").ToString());
            // Opposite corners (1,1) and (3,2) make the rectangle 2 wide and 1 high.
            viewMap.HandPoint(new Vector3(1, 1, 0));
            viewMap.HandPoint(new Vector3(3, 2, 0));
            BaseRect rect = view.ActiveFoil.BaseObjectList.OfType<BaseRect>().Single();
            // Corners 0 and 3 are 2 apart along x and corners 0 and 1 are 1 apart along y, which
            // fixes the expected corner order.
            Assert.Equal(2.0, rect.Corners[0].GetDistanceTo(rect.Corners[3]), 6);
            Assert.Equal(1.0, rect.Corners[0].GetDistanceTo(rect.Corners[1]), 6);
            // Dialogs.Answer runs the clicks, answers each dialog shown with OK and returns the
            // dialogs it saw; (5,5) and (5,7) share x, so this rectangle has no width.
            var shown = Dialogs.Answer(() =>
            {
                viewMap.HandPoint(new Vector3(5, 5, 0));
                viewMap.HandPoint(new Vector3(5, 7, 0));
            }, f => System.Windows.Forms.DialogResult.OK);
            // Exactly one message is shown, and the first rectangle is still the only one.
            Assert.Single(shown);
            Assert.Single(view.ActiveFoil.BaseObjectList.OfType<BaseRect>());
            Application.DocManager.CloseDocument(document);
        }

        /// <summary>Starts a how-tool from its button and clicks the points in the view.</summary>
        private void Draw(string howTool, params Vector3[] points)
        {
            // Clicking the button on every call starts a fresh tool, so the points of one call
            // never continue a shape from the call before.
            m_program.Click(ResourceHelper.GetGuid(howTool).ToString());
            var viewMap = (ViewMap)Application.DocManager.ActiveView.ViewMap;
            foreach (Vector3 point in points)
            {
                viewMap.HandPoint(point);
            }
        }

        [Fact]
        public void EachCircleToolDrawsItsCircleAndStaysForTheNext()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            // CircleHow1 with centre (0,0) through (3,4) expects radius 5; CircleHow2 with (0,0)
            // and (6,0) expects 3, half their distance; CircleHow3 through (-2,0), (0,2) and (2,0)
            // expects 2 about the origin.
            Draw("CircleHow1", new Vector3(0, 0, 0), new Vector3(3, 4, 0));
            Draw("CircleHow2", new Vector3(0, 0, 0), new Vector3(6, 0, 0));
            Draw("CircleHow3", new Vector3(-2, 0, 0), new Vector3(0, 2, 0), new Vector3(2, 0, 0));
            // Radii are rounded to six places to absorb floating error; the comparison relies on
            // the foil listing the circles in the order they were drawn.
            Assert.Equal(new[] { 5.0, 3.0, 2.0 }, view.ActiveFoil.BaseObjectList.OfType<BaseCircle>().Select(c => Math.Round(c.Circle.Radius, 6)));
            Assert.True(view.ActiveFoil.BaseObjectList.OfType<BaseCircle>().Last().Circle.Center.NearEqual(new Vector3(0, 0, 0)));
            // The circle tool must still be on top of the stack after three circles.
            Assert.IsType<CircleTool>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void EachArcToolDrawsItsArc()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            // All three points of ArcHow1 and of ArcHow3 lie on the circle of radius 2 about
            // (2,0); ArcHow2 expects radius 3, the distance from (0,0) to both (3,0) and (0,3).
            Draw("ArcHow1", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(2, 2, 0));
            Draw("ArcHow2", new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(0, 3, 0));
            Draw("ArcHow3", new Vector3(0, 0, 0), new Vector3(2, 2, 0), new Vector3(4, 0, 0));
            BaseArc[] arcs = view.ActiveFoil.BaseObjectList.OfType<BaseArc>().ToArray();
            Assert.Equal(new[] { 2.0, 3.0, 2.0 }, arcs.Select(a => Math.Round(a.Arc.RadiusX, 6)));
            Assert.True(arcs[2].Arc.Center.NearEqual(new Vector3(2, 0, 0)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void EachEllipseToolDrawsItsEllipse()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            // EllipseHow1 from (0,0) to (3,2) expects radii 3 and 2; EllipseHow2 from (0,0) to
            // (4,2) expects its centre halfway, at (2,1).
            Draw("EllipseHow1", new Vector3(0, 0, 0), new Vector3(3, 2, 0));
            Draw("EllipseHow2", new Vector3(0, 0, 0), new Vector3(4, 2, 0));
            Draw("EllipseHow3", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(2, 1, 0));
            BaseEllipse[] ellipses = view.ActiveFoil.BaseObjectList.OfType<BaseEllipse>().ToArray();
            Assert.Equal(3, ellipses.Length);
            Assert.Equal(new[] { 3.0, 2.0 }, new[] { ellipses[0].Ellipse.RadiusX, ellipses[0].Ellipse.RadiusY }.Select(r => Math.Round(r, 6)));
            Assert.True(ellipses[1].Ellipse.Center.NearEqual(new Vector3(2, 1, 0)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheThreePointEllipseTakesItsMinorRadiusAcrossTheMajorAxis()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            // (0,0) and (4,0) give a major axis of length 4, so RadiusX is 2 about (2,0); the
            // third point (3,1) lies 1 from that axis, so RadiusY is 1 even though the point is
            // not above the centre.
            Draw("EllipseHow3", new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(3, 1, 0));
            BaseEllipse ellipse = view.ActiveFoil.BaseObjectList.OfType<BaseEllipse>().Single();
            Assert.Equal(new[] { 2.0, 1.0 }, new[] { ellipse.Ellipse.RadiusX, ellipse.Ellipse.RadiusY }.Select(r => Math.Round(r, 6)));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TheParallelPolygonToolStartsItsNextPolygonWithoutTheLastOnesPoints()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            var viewMap = (ViewMap)view.ViewMap;
            // Two points, then a double click at (4,3), close the first polygon with three points.
            Draw("PolygonHow3", new Vector3(0, 0, 0), new Vector3(4, 0, 0));
            viewMap.HandDoubleClick(new Vector3(4, 3, 0));
            // The tool carries on with a new polygon; its points (10,0), (14,0) and (14,3) must
            // not be added to the first three, so both polygons report 3.
            viewMap.HandPoint(new Vector3(10, 0, 0));
            viewMap.HandPoint(new Vector3(14, 0, 0));
            viewMap.HandDoubleClick(new Vector3(14, 3, 0));
            Assert.Equal(new[] { 3, 3 }, view.ActiveFoil.BaseObjectList.OfType<BasePoly>().Select(p => p.Polygon.PointCount));
            Application.DocManager.CloseDocument(document);
        }

        /// <summary>Two lines crossing at (2, 0): from (0, 0) to (4, 0) and from (2, -2) to (2, 2).</summary>
        private ViewMap TwoCrossingLines()
        {
            // The first line is horizontal along y = 0 and the second vertical along x = 2, so
            // they cross at (2,0).
            Draw("LineHow1", new Vector3(0, 0, 0), new Vector3(4, 0, 0));
            Draw("LineHow1", new Vector3(2, -2, 0), new Vector3(2, 2, 0));
            return (ViewMap)Application.DocManager.ActiveView.ViewMap;
        }

        /// <summary>Starts an edit tool from its registered entry, as the modify toolbar does (with the tool's own id).</summary>
        private static void StartEditTool(string key)
        {
            Guid id = ResourceHelper.GetGuid(key);
            // The first edit tool registered under the GUID is handed the active view and that
            // same GUID as the clicked tool id.
            Application.EditTools.First(t => t.ToolID == id).ToolClickHandler(Application.DocManager.ActiveView, id);
        }

        private static string[] Lines(IView view)
        {
            // Each line becomes "sx,sy-ex,ey" with default double formatting, so (0,-0.2) to
            // (4,-0.2) reads "0,-0.2-4,-0.2"; the order follows the foil's list.
            return view.ActiveFoil.BaseObjectList.OfType<BaseLine>().Select(l => l.StartPoint.x + "," + l.StartPoint.y + "-" + l.EndPoint.x + "," + l.EndPoint.y).ToArray();
        }

        [Fact]
        public void CopyParallelCopiesThePickedLineWhenTheToolIsEndedWithADoubleClick()
        {
            Document document = Application.DocManager.NewDocument();
            ViewMap viewMap = TwoCrossingLines();
            StartEditTool("ToolCopyParallel");
            // Picks the horizontal line at (1,0); the double click at (1,1) ends the tool.
            viewMap.HandPoint(new Vector3(1, 0, 0));
            viewMap.HandDoubleClick(new Vector3(1, 1, 0));
            // The two original lines stay, and the expected copy runs from x = 0 to 4 at y = -0.2.
            Assert.Equal(new[] { "0,0-4,0", "2,-2-2,2", "0,-0.2-4,-0.2" }, Lines(Application.DocManager.ActiveView));
            // Once the edit tool ends, the LineTool used for drawing is on top of the stack again.
            Assert.IsType<LineTool>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TrimCutsOffThePickedLineBeyondTheLineClickedOnTheClickedSide()
        {
            Document document = Application.DocManager.NewDocument();
            ViewMap viewMap = TwoCrossingLines();
            StartEditTool("ToolTrimLines");
            // The first click picks the horizontal line and the second picks the vertical line it
            // is cut against; the third, at (3,1), marks the side x > 2, whose part from 2 to 4 is
            // removed.
            viewMap.HandPoint(new Vector3(1, 0, 0));
            viewMap.HandPoint(new Vector3(2, 1, 0));
            viewMap.HandPoint(new Vector3(3, 1, 0));
            Assert.Equal(new[] { "0,0-2,0", "2,-2-2,2" }, Lines(Application.DocManager.ActiveView));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TrimTwoLinesCutsOffBothPickedLinesOnTheClickedSideOfTheirCrossing()
        {
            Document document = Application.DocManager.NewDocument();
            ViewMap viewMap = TwoCrossingLines();
            StartEditTool("ToolTrimTwoLines");
            // The clicks pick the horizontal and vertical lines, then (1,1) marks the quadrant x <
            // 2, y > 0; each line loses its part inside it, leaving 2 to 4 on the horizontal and
            // -2 to 0 on the vertical.
            viewMap.HandPoint(new Vector3(1, 0, 0));
            viewMap.HandPoint(new Vector3(2, 1, 0));
            viewMap.HandPoint(new Vector3(1, 1, 0));
            Assert.Equal(new[] { "2,0-4,0", "2,-2-2,0" }, Lines(Application.DocManager.ActiveView));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void TrimTwoLinesLeavesTwoParallelLinesAsTheyAre()
        {
            Document document = Application.DocManager.NewDocument();
            Draw("LineHow1", new Vector3(0, 0, 0), new Vector3(4, 0, 0));
            Draw("LineHow1", new Vector3(0, 1, 0), new Vector3(4, 1, 0));
            ViewMap viewMap = (ViewMap)Application.DocManager.ActiveView.ViewMap;
            StartEditTool("ToolTrimTwoLines");
            // Lines y = 0 and y = 1 never cross, so there is no point to cut at and both must stay
            // unchanged.
            viewMap.HandPoint(new Vector3(1, 0, 0));
            viewMap.HandPoint(new Vector3(1, 1, 0));
            viewMap.HandPoint(new Vector3(2, 0.5, 0));
            Assert.Equal(new[] { "0,0-4,0", "0,1-4,1" }, Lines(Application.DocManager.ActiveView));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void SplitLinesRemovesTheClickedPieceOfThePickedLine()
        {
            Document document = Application.DocManager.NewDocument();
            ViewMap viewMap = TwoCrossingLines();
            StartEditTool("ToolSplitLines");
            // After the horizontal line is picked, (3,0) marks the piece between the crossing at x
            // = 2 and the end at 4, and that piece is removed.
            viewMap.HandPoint(new Vector3(1, 0, 0));
            viewMap.HandPoint(new Vector3(3, 0, 0));
            Assert.Equal(new[] { "0,0-2,0", "2,-2-2,2" }, Lines(Application.DocManager.ActiveView));
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void ContourJoinsThePickedLineAndTheLinesMeetingItIntoOnePolyline()
        {
            Document document = Application.DocManager.NewDocument();
            // The two lines meet end to start at (2,0).
            Draw("LineHow1", new Vector3(0, 0, 0), new Vector3(2, 0, 0));
            Draw("LineHow1", new Vector3(2, 0, 0), new Vector3(2, 2, 0));
            StartEditTool("ToolCreateContour");
            ((ViewMap)Application.DocManager.ActiveView.ViewMap).HandPoint(new Vector3(1, 0, 0));
            IView view = Application.DocManager.ActiveView;
            // Both lines are consumed; the polyline keeps the shared point once, (0,0), (2,0),
            // (2,2), giving three points.
            Assert.Empty(Lines(view));
            Assert.Equal(3, view.ActiveFoil.BaseObjectList.OfType<BasePoly>().Single().Polygon.PointCount);
            Application.DocManager.CloseDocument(document);
        }
    }
}
