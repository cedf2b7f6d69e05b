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
    [Collection("Graphics2D")]
    public class Graphics2DTests
    {
        private readonly ProgramFixture m_program;

        public Graphics2DTests(Graphics2DFixture fixture)
        {
            m_program = fixture.Program;
            m_program.EnsureWindow();
        }

        [Fact]
        public void ThePlugInLoadsAndRegistersItsToolsPropertiesAndEditTools()
        {
            Assert.Contains(Application.PlugIns, p => p is Graphics2D);
            Assert.NotNull(m_program.Window.FindToolByID(ResourceHelper.GetGuid("Graphics2D").ToString()));
            Assert.NotNull(m_program.Window.FindToolByID(ResourceHelper.GetGuid("LineHow1").ToString()));
            Assert.IsType<Line2DProperties>(Application.BaseProps.FindBaseProperties(typeof(BaseLine), 0));
            Assert.Contains(Application.EditTools, t => t.ToolID == ResourceHelper.GetGuid("ToolTrimLines") && t.TypeFilter.Matches(new BaseLine(null, false, new Vector3(), new Vector3(1, 0, 0), null, false)));
        }

        [Fact]
        public void TheLineToolFromItsButtonDrawsALineThroughTwoPointsOfTheView()
        {
            Document document = Application.DocManager.NewDocument();
            IView view = Application.DocManager.ActiveView;
            m_program.Click(ResourceHelper.GetGuid("LineHow1").ToString());
            Assert.IsType<LineTool>(document.ToolStack.Peek());

            var viewMap = (ViewMap)view.ViewMap;
            viewMap.HandPoint(new Vector3(1, 2, 0));
            viewMap.HandPoint(new Vector3(4, 6, 0));

            // The line goes into the foil the view draws into.
            BaseLine line = view.ActiveFoil.BaseObjectList.OfType<BaseLine>().Single();
            Assert.Equal(5.0, line.Length, 6);
            Assert.True(line.StartPoint.NearEqual(new Vector3(1, 2, 0)) && line.EndPoint.NearEqual(new Vector3(4, 6, 0)));
            Assert.IsType<LineTool>(document.ToolStack.Peek());
            Application.DocManager.CloseDocument(document);
        }

        [Fact]
        public void AClickBesideALineInThePlanPicksIt()
        {
            Document document = Application.DocManager.NewDocument();
            var viewMap = (ViewMap2D)Application.DocManager.ActiveView.ViewMap;
            m_program.Click(ResourceHelper.GetGuid("LineHow1").ToString());
            viewMap.HandPoint(new Vector3(0, 0, 0));
            viewMap.HandPoint(new Vector3(4, 0, 0));
            document.ToolStack.AbortAllTools();
            BaseLine line = viewMap.ActiveFoil.BaseObjectList.OfType<BaseLine>().Single();

            // Two pixels beside the line hits it; a metre away nothing is hit.
            System.Drawing.Point pixel = viewMap.WCtoDC(new Vector3(2, 0, 0));
            var picked = new SelectionList();
            Assert.True(viewMap.SelectByPoint(viewMap.DCtoWC(new System.Drawing.Point(pixel.X, pixel.Y + 2)), picked));
            Assert.Same(line, picked.Single().BaseObject);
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
            viewMap.HandPoint(new Vector3(1, 1, 0));
            viewMap.HandPoint(new Vector3(3, 2, 0));
            BaseRect rect = view.ActiveFoil.BaseObjectList.OfType<BaseRect>().Single();
            Assert.Equal(2.0, rect.Corners[0].GetDistanceTo(rect.Corners[3]), 6);
            Assert.Equal(1.0, rect.Corners[0].GetDistanceTo(rect.Corners[1]), 6);
            var shown = Dialogs.Answer(() =>
            {
                viewMap.HandPoint(new Vector3(5, 5, 0));
                viewMap.HandPoint(new Vector3(5, 7, 0));
            }, f => System.Windows.Forms.DialogResult.OK);
            Assert.Single(shown);
            Assert.Single(view.ActiveFoil.BaseObjectList.OfType<BaseRect>());
            Application.DocManager.CloseDocument(document);
        }
    }
}
