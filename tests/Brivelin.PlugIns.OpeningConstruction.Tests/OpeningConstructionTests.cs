/*
 * Exercises the opening construction plug-in through the main window. A tool starts with clicks on
 * the plug-in's category, a tool and optionally one of its how-tools, each found through the
 * window's category data. Model points then go to the active ViewMap as clicks. xUnit makes a new
 * instance per test, so every test gets its own document from the constructor, which Dispose
 * closes again. Answer arms a WinForms timer before the clicks that raise a dialog, because that
 * modal dialog blocks the test until it is answered.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.OpeningConstruction.Tests
{
    /// <summary>The window construction as the program loaded it, behind the licence check.</summary>
    [Collection("Program")]
    public class OpeningConstructionTests : IDisposable
    {
        private readonly ProgramFixture _program;
        private readonly Document _document;

        public OpeningConstructionTests(ProgramFixture program)
        {
            _program = program;
            _program.EnsureWindow();
            _document = _program.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsTools()
        {
            Assert.Contains(Application.PlugIns, p => p is OpeningConstruction);
            // The category's tools must appear in this order, under these names.
            Assert.Equal(new[] { "strConstruction", "strCasementObject", "strElementObject", "strParameterObject" }, Category().CategoryTools.Select(t => t.ToolName));
            // The casement tool must offer seven how-tools.
            Assert.Equal(7, Tool("strCasementObject").SubOrHowTools.Count);
        }

        [Fact]
        public void NewConstructionOpensAViewWithItsRasterAndFrame()
        {
            BViewConstruction view = OpenConstruction();

            // Starting the construction tool must make the new construction the foil of the active
            // view map.
            Assert.Same(view, Application.ActiveViewMap.ViewFoil);
            RasterObject raster = view.BaseObjectList.OfType<RasterObject>().Single();
            // The new view holds exactly one raster, 1.0 wide to nine places, and one frame whose
            // shape contour has four points.
            Assert.Equal(1.0, raster.Raster.Width, 9);
            FrameObject frame = view.BaseObjectList.OfType<FrameObject>().Single();
            Assert.Equal(4, frame.Frame.Shape.Contour.Count);
        }

        [Fact]
        public void CasementToolInsertsACasementOverTheRasterNodesClickedNear()
        {
            BViewConstruction view = OpenConstruction();
            Start("strCasementObject", 0);

            // Clicks near the raster nodes (1,1) and (0,0) snap to them; although the top-right
            // node is clicked first, the casement must still run from left-bottom (0,0) to
            // right-top (1,1).
            Click(new Vector3(0.97, 1.02, 0));
            Click(new Vector3(0.03, -0.01, 0));

            Casement casement = view.BaseObjectList.OfType<CasementObject>().Single().Casement;
            Assert.IsType<CasementRectangle>(casement);
            Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { casement.NodeLeftBottom.NodeX, casement.NodeLeftBottom.NodeY, casement.NodeRightTop.NodeX, casement.NodeRightTop.NodeY });
        }

        [Fact]
        public void ElementToolInsertsAMullionBetweenTwoRasterNodes()
        {
            BViewConstruction view = OpenConstruction();
            Start("strElementObject", 0);

            // Clicks near nodes (1,0) and (1,1) must give a mullion whose first node is (1,0) and
            // second (1,1), in the order clicked.
            Click(new Vector3(1.02, 0.01, 0));
            Click(new Vector3(0.98, 0.96, 0));

            var mullion = (ElementFrameMullion)view.BaseObjectList.OfType<ElementObject>().Single().Element;
            Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { mullion.Node1.NodeX, mullion.Node1.NodeY, mullion.Node2.NodeX, mullion.Node2.NodeY });
        }

        [Fact]
        public void RasterParameterMeasuresTheNodesAndLiesAtThePlacementPoint()
        {
            BViewConstruction view = OpenConstruction();
            Start("strParameterObject", 0);

            // The first two clicks snap to nodes (0,0) and (1,0), a length of 1; the third, at y =
            // -0.3, places the parameter 0.3 away, compared without its sign.
            Click(new Vector3(0.02, 0.03, 0));
            Click(new Vector3(1.01, -0.02, 0));
            Click(new Vector3(0.5, -0.3, 0));

            ParameterObject parameter = view.BaseObjectList.OfType<ParameterObject>().Single();
            Assert.True(parameter.IsRasterParameter);
            Assert.Equal(1.0, parameter.Parameter.Length, 9);
            Assert.Equal(0.3, Math.Abs(parameter.Parameter.Distance), 9);
        }

        [Fact]
        public void DiagonalParametersAndCasementsWithoutAreaAreRefused()
        {
            BViewConstruction view = OpenConstruction();
            string caption = null;
            Start("strParameterObject", 0);
            // Armed before the clicks, the timer answers the first modal dialog with OK and
            // records its caption.
            Answer(DialogResult.OK, dialog => caption = dialog.Text);
            Click(new Vector3(0, 0, 0));
            // A parameter from (0,0) to (1,1) is diagonal; the casement clicks that follow, (0,0)
            // and (0.1,1), both lie near x = 0.
            Click(new Vector3(1, 1, 0));
            Click(new Vector3(0.2, 0.8, 0));

            Start("strCasementObject", 0);
            Click(new Vector3(0, 0, 0));
            Click(new Vector3(0.1, 1, 0));

            // The caption is compared with the text exactly as shown, and neither the parameter
            // nor the casement may be inserted.
            Assert.Equal("msgCaptionError", caption);
            Assert.Empty(view.BaseObjectList.OfType<ParameterObject>());
            Assert.Empty(view.BaseObjectList.OfType<CasementObject>());
        }

        private BViewConstruction OpenConstruction()
        {
            // -1 starts the construction tool without a how-tool.
            Start("strConstruction", -1);
            return (BViewConstruction)Application.ActiveViewMap.ViewFoil;
        }

        /// <summary>The plug-in's category in the main window.</summary>
        private CategoryToolsData Category()
        {
            // Reads the window's private category map and picks the single entry that belongs to
            // this plug-in.
            return ((System.Collections.IDictionary)ProgramFixture.Field(_program.Window, "m_categories")).Values.OfType<CategoryToolsData>().Single(c => c.CategoryPlugIn is OpeningConstruction);
        }

        private ToolsData Tool(string name)
        {
            return Category().CategoryTools.Single(t => t.ToolName == name);
        }

        /// <summary>Clicks the category, the tool and its how-tool (none for -1) in the main window.</summary>
        private void Start(string name, int howTool)
        {
            ToolsData tool = Tool(name);
            // The category, tool and how-tool buttons are clicked in this order, with ids taken
            // from the category data.
            _program.Click(Category().CategoryID.ToString());
            _program.Click(tool.ToolID.ToString());
            if (howTool >= 0)
                _program.Click(tool.SubOrHowTools[howTool].ToolID.ToString());
        }

        /// <summary>Answers the next modal dialog with the result, after looking at it.</summary>
        private static void Answer(DialogResult result, Action<Form> look)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing inside a modal dialog's
            // message loop; every 50 ms it looks for the last visible modal form.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // No dialog has appeared yet, so the timer waits for the next tick.
                if (dialog == null)
                    return;
                // The timer is disposed before acting, so each call answers only one dialog.
                timer.Dispose();
                look(dialog);
                // Setting DialogResult on a modal form closes it and ends its ShowDialog call.
                dialog.DialogResult = result;
            };
            timer.Start();
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }
    }
}
