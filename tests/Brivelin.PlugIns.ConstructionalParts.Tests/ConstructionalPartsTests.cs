using Brivelin.PlugIns.DxfExport.Tests;
using System;
using System.IO;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.ConstructionalParts.Tests
{
    public class ConstructionalPartsTests : IDisposable
    {
        private static TestHost s_host;
        private readonly Document _document;

        public ConstructionalPartsTests()
        {
            // What Main does behind the licence check: the core, the plug-ins of the program's folder, the main window.
            if (s_host == null)
            {
                GlobalConfig.UserDataPath = Path.Combine(Path.GetTempPath(), "ConstructionalPartsTests" + Guid.NewGuid().ToString("N"));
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

        private static CategoryToolsData Category()
        {
            return s_host.Categories.First(c => c.CategoryPlugIn is ConstructionalParts);
        }

        /// <summary>The wall category's sub tool of the wall type.</summary>
        private static ToolsData WallTool(string name)
        {
            return Category().CategoryTools.SelectMany(t => t.SubOrHowTools ?? new ToolsDataList()).First(t => t.ToolName == name);
        }

        [Fact]
        public void PlugInLoadsAndRegistersItsWallToolsAndProperties()
        {
            Assert.Contains(Application.PlugIns, p => p is ConstructionalParts);
            ToolsData outer = WallTool("strWallOuter");
            Assert.Equal(new[] { "strMultiTwoPoints", "strTwoPoints" }, outer.SubOrHowTools.Take(2).Select(t => t.ToolName));
            Assert.Contains(Application.BaseProps.FindBasePropertiesList(typeof(BaseWall), (int)WallType.WallOuter), p => p is BaseWallProperties);
        }

        [Fact]
        public void WallDrawnByTwoPointsIsInsertedAlongThem()
        {
            ToolsData outer = WallTool("strWallOuter");
            ToolsData twoPoints = outer.SubOrHowTools.Single(t => t.ToolName == "strTwoPoints");
            twoPoints.ToolClickHandler(Application.ActiveView, outer.ToolID);

            ((ViewMap)Application.ActiveViewMap).HandPoint(new Vector3(1, 2, 0));
            ((ViewMap)Application.ActiveViewMap).HandPoint(new Vector3(5, 2, 0));

            BaseWall wall = new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<BaseWall>().Single();
            Line3 axis = (Line3)wall.CenterLine;
            Assert.Equal(1.0, axis.p1.x, 9);
            Assert.Equal(5.0, axis.p2.x, 9);
            Assert.Equal(4.0, wall.Length, 9);
            Assert.Equal(WallType.WallOuter, ((BaseWallProperties)wall.Props).WallType);
        }

        [Theory]
        [InlineData(1, -0.12)]
        [InlineData(2, 0.12)]
        public void LeftAndRightInputPutThePickedLineOnAFaceOfTheWall(int toggles, double axisOffset)
        {
            ToolsData outer = WallTool("strWallOuter");
            outer.SubOrHowTools.Single(t => t.ToolName == "strTwoPoints").ToolClickHandler(Application.ActiveView, outer.ToolID);
            var tool = (Wall.WallTool)_document.ToolStack.Peek();
            for (int i = 0; i < toggles; i++)
                tool.ToggleInputMode();

            ((ViewMap)Application.ActiveViewMap).HandPoint(new Vector3(0, 0, 0));
            ((ViewMap)Application.ActiveViewMap).HandPoint(new Vector3(4, 0, 0));

            BaseWall wall = new IBaseObject[] { _document.DocumentGroup, _document.FoilShell }.SelectMany(_document.GetAllObjects).OfType<BaseWall>().Single();
            Line3 axis = (Line3)wall.CenterLine;
            // Half the default thickness of 0.24 to the side of the picked line.
            Assert.Equal(axisOffset, axis.p1.y, 9);
            Assert.Equal(axisOffset, axis.p2.y, 9);
            Assert.Equal(4.0, wall.Length, 9);
        }
    }
}
