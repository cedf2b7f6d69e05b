/*
 * Checks the CSV export of the roof edge list into a throwaway temporary folder. It covers storey
 * headers with numbered roof rows, the per-type length sums of one roof surface, and the error
 * returned when the report data is not edge list data. Each test deletes its folder and everything
 * in it in a finally block.
 */
using System.IO;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofListExportTests
    {
        [Fact]
        public void EdgeListIsWrittenPerStoreyWithNumberedRoofs()
        {
            // A random name keeps runs apart, and the folder is deleted recursively whatever the
            // test outcome.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Document doc = new Document();
                BStory story = new BStory(doc, null, new StoryProperties { ObjectName = "Ground floor" }, 0.0);
                BaseObjectCollList roofs = new BaseObjectCollList();
                // Two roofs with no surfaces still each get a numbered row under their storey.
                roofs.Add(new BaseRoofShape(doc, story, new RoofShapeProperties()));
                roofs.Add(new BaseRoofShape(doc, story, new RoofShapeProperties()));
                RoofEdgeListData data = new RoofEdgeListData { RoofCollection = roofs, FileName = Path.Combine(dir, "edges.csv") };

                Assert.Equal(ExportError.NoError, new RoofEdgeListExport(data, false).Write(ExportMode.Data));

                string[] lines = File.ReadAllLines(data.FileName);
                // The storey name heads the file on its own line, followed by the semicolon field
                // separator.
                Assert.Equal("Ground floor;", lines[0]);
                // TrimStart allows for the roof rows being indented under the storey line.
                Assert.Contains(lines, l => l.TrimStart().StartsWith(ResourceHelper.GetString("strRoof") + " 1;"));
                Assert.Contains(lines, l => l.TrimStart().StartsWith(ResourceHelper.GetString("strRoof") + " 2;"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EdgeListSumsTheLengthsOfTheRoofSurfacesEdgesPerType()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                Document doc = new Document();
                // No story is given here, so only the row sums are checked, not the storey header.
                BaseRoofShape roof = new BaseRoofShape(doc, null, new RoofShapeProperties());
                CyRoofSurface surface = new CyRoofSurface();
                surface.Add(new CyRoofEdge(0, 0, 0, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.Eaves }));
                surface.Add(new CyRoofEdge(10, 0, 0, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HalfRidge }));
                surface.Add(new CyRoofEdge(10, 4, 3, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HoleIn }));
                surface.Add(new CyRoofEdge(0, 4, 3, new CyRoofEdgeInfo { TypeID = (int)eRoofElemTyp.HalfRidge }));
                // The eaves from (0,0,0) to (10,0,0) is 10. Each sloped half ridge spans 4 across
                // and 3 up, which makes 5. The hole-in edge at height 3 runs 10 back to x 0.
                roof.BaseObjectList.Add(new BaseRoofSurface(doc, new RoofSurfaceProperties(), surface));
                BaseObjectCollList roofs = new BaseObjectCollList();
                roofs.Add(roof);
                RoofEdgeListData data = new RoofEdgeListData { RoofCollection = roofs, FileName = Path.Combine(dir, "edges.csv") };

                Assert.Equal(ExportError.NoError, new RoofEdgeListExport(data, false).Write(ExportMode.Data));

                // vergeLeft, vergeRight, eaves, ridge, halfRidge (2 x 5 m slope), angle, valley, hole
                Assert.Contains(";0;0;10;0;10;0;0;10;", File.ReadAllText(data.FileName));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ReportWithoutEdgeListDataEndsWithUnknownError()
        {
            // Plain ReportData is not RoofEdgeListData, and Write ends with UnknownError rather
            // than throwing.
            Assert.Equal(ExportError.UnknownError, new RoofEdgeListExport(new ReportData(), false).Write(ExportMode.Data));
        }
    }
}
