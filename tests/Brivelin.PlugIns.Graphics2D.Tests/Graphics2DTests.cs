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
    }
}
