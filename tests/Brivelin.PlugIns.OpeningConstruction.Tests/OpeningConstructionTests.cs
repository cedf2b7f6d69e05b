using Brivelin.PlugIns.DxfExport.Tests;
using System;
using System.IO;
using System.Linq;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.PlugIns.OpeningConstruction.Objects;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.OpeningConstruction.Tests
{
    public class OpeningConstructionTests : IDisposable
    {
        private static TestHost s_host;
        private readonly Document _document;

        public OpeningConstructionTests()
        {
            // What Main does behind the licence check: the core, the plug-ins of the program's folder, the main window.
            if (s_host == null)
            {
                GlobalConfig.UserDataPath = Path.Combine(Path.GetTempPath(), "OpeningTests" + Guid.NewGuid().ToString("N"));
                Application.Initialize();
                s_host = new TestHost();
                Application.MDIParent = s_host;
                Application.CollectPlugIns();
                Application.InitializePlugIns();
            }
            Application.MDIParent = s_host;
            _document = Application.DocManager.NewDocument();
        }

        public void Dispose()
        {
            Application.DocManager.CloseDocument(_document);
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsTools()
        {
            Assert.Contains(Application.PlugIns, p => p is OpeningConstruction);
            Assert.Equal(new[] { "strConstruction", "strCasementObject", "strElementObject", "strParameterObject" }, Category().CategoryTools.Select(t => t.ToolName));
            Assert.Equal(7, Tool("strCasementObject").SubOrHowTools.Count);
        }

        [Fact]
        public void NewConstructionOpensAViewWithItsRasterAndFrame()
        {
            BViewConstruction view = OpenConstruction();

            Assert.Same(view, Application.ActiveViewMap.ViewFoil);
            RasterObject raster = view.BaseObjectList.OfType<RasterObject>().Single();
            Assert.Equal(1.0, raster.Raster.Width, 9);
            FrameObject frame = view.BaseObjectList.OfType<FrameObject>().Single();
            Assert.Equal(4, frame.Frame.Shape.Contour.Count);
        }

        [Fact]
        public void CasementToolInsertsACasementOverTheRasterNodesClickedNear()
        {
            BViewConstruction view = OpenConstruction();
            Start("strCasementObject", 0);

            Click(new Vector3(0.97, 1.02, 0));
            Click(new Vector3(0.03, -0.01, 0));

            Casement casement = view.BaseObjectList.OfType<CasementObject>().Single().Casement;
            Assert.IsType<CasementRectangle>(casement);
            Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { casement.NodeLeftBottom.NodeX, casement.NodeLeftBottom.NodeY, casement.NodeRightTop.NodeX, casement.NodeRightTop.NodeY });
        }

        private BViewConstruction OpenConstruction()
        {
            ToolsData tool = Tool("strConstruction");
            tool.ToolClickHandler(Application.ActiveView, tool.ToolID);
            return (BViewConstruction)Application.ActiveViewMap.ViewFoil;
        }

        private static CategoryToolsData Category()
        {
            return s_host.Categories.Single(c => c.CategoryPlugIn is OpeningConstruction);
        }

        private static ToolsData Tool(string name)
        {
            return Category().CategoryTools.Single(t => t.ToolName == name);
        }

        private static void Start(string name, int howTool)
        {
            ToolsData tool = Tool(name).SubOrHowTools[howTool];
            tool.ToolClickHandler(Application.ActiveView, tool.ToolID);
        }

        /// <summary>A click in the active view at that point of the model.</summary>
        private static void Click(Vector3 point)
        {
            ((ViewMap)Application.ActiveViewMap).HandPoint(point);
        }
    }
}
