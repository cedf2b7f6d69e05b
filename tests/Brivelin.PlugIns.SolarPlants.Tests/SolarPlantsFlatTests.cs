using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.PlugIns.SolarPlants.Flat;
using Brivelin.PlugIns.SolarPlants.Flat.Flex;
using Brivelin.PlugIns.SolarPlants.Flat.GenericFlatStandard;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.SolarPlants.Tests
{
    /// <summary>The flat-roof jobs: areas, their holes, module rows and the grid origin, from the plug-in's entries in the main window.</summary>
    [Collection("Program")]
    public class SolarPlantsFlatTests : IDisposable
    {
        private readonly ProgramFixture m_program;
        private readonly Document m_document;

        public SolarPlantsFlatTests(ProgramFixture program)
        {
            m_program = program;
            m_program.EnsureWindow();
            m_document = m_program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(m_document);
        }

        /// <summary>
        /// Starts the how-tool whose handler has the name, from the entry of the plug-in in the roof category of the
        /// main window: the window hands a how-tool the id of the tool it belongs to, as the plug-in expects.
        /// </summary>
        private void Start(string handler)
        {
            var categories = (System.Collections.IDictionary)ProgramFixture.Field(m_program.Window, "cx");
            foreach (CategoryToolsData category in categories.Values.OfType<CategoryToolsData>())
                foreach (ToolsData tool in category.CategoryTools)
                    foreach (ToolsData how in new[] { tool }.Concat(tool.SubOrHowTools ?? new ToolsDataList()))
                        if (how.ToolClickHandler != null && how.ToolClickHandler.Method.Name == handler)
                        {
                            how.ToolClickHandler(Application.ActiveView, tool.ToolID);
                            System.Windows.Forms.Application.DoEvents();
                            return;
                        }
            throw new InvalidOperationException("No entry " + handler);
        }

        /// <summary>Clicks the points in the view; the dialogs shown are answered with OK.</summary>
        private void Points(params double[] xy)
        {
            Dialogs.Answer(() =>
            {
                for (int i = 0; i + 1 < xy.Length; i += 2)
                    m_program.HandPoint(xy[i], xy[i + 1]);
            }, f => DialogResult.OK);
        }

        private List<BaseSolarArea> Areas()
        {
            return new IBaseObject[] { m_document.DocumentGroup, m_document.FoilShell }.SelectMany(m_document.GetAllObjects).OfType<BaseSolarArea>().Distinct().ToList();
        }

        /// <summary>A 10 x 6 area drawn by rectangle on the plane chosen by the first click.</summary>
        private BaseSolarArea RectangleArea()
        {
            Start("ToolAreaRectangleClick");
            Points(0, 0, 0, 0, 10, 6);
            return Areas().Single();
        }

        [Fact]
        public void AreaIsDrawnByRectangleAndTakesAHoleDrawnAsPolygon()
        {
            BaseSolarArea area = RectangleArea();
            Assert.Equal(60.0, Math.Abs(area.Props.Contour[0].Area), 6);

            Start("ToolAreaHolePolyClick");
            Points(5, 3, 2, 2, 4, 2, 4, 4, 2, 4, 2, 2);

            Assert.Equal(2, area.Props.Contour.ContourCount);
            Assert.Equal(4.0, Math.Abs(area.Props.Contour[1].Area), 6);
        }

        [Fact]
        public void AreaIsFilledWithModuleRowsAndOpensItsProperties()
        {
            BaseSolarArea area = RectangleArea();

            Start("ToolModuleClick");
            Points(5, 3, 0, 0);
            m_document.Select(area, false);
            Dialogs.Answer(() => m_program.Click("EditProperties"), f => DialogResult.OK);

            area.Rebuild(true);
            Assert.IsType<GenericFlatGrid>(area.Props.Grid);
            Assert.True(area.Props.Grid.ModuleCntCommon > 0);
            Assert.NotEmpty(area.FindChildren(typeof(SolarModulRowElement), false));
        }

        [Fact]
        public void GridOriginIsSetAtTheClickedPoint()
        {
            BaseSolarArea area = RectangleArea();

            Start("PlantOriginSetIconClick");
            Points(5, 3, 2, 1);

            Assert.Equal(2.0, area.Props.Grid.Pos.x, 6);
            Assert.Equal(1.0, area.Props.Grid.Pos.y, 6);
        }
    }
}
