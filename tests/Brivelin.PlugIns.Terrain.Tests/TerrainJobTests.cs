/*
 * Tests of the terrain plug-in's drawing tools. Each test starts a tool by its resource key with
 * Start, hands points through the active view with Points, ends the input with DoubleClick or
 * Enter where the tool needs it, and then checks the objects in the terrain foil (InTerrain) or
 * the terrain's height at a point (HeightAt). Dialogs that the tools open are answered with OK,
 * after Set has filled in their numeric editors where a value matters.
 */
using System.Linq;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.ZenlaFen.Tests;
using Xunit;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Terrain.Tests
{
    public partial class TerrainTests
    {
        /// <summary>Presses Enter in the view (answering the dialog the tool may open with OK).</summary>
        private void Enter()
        {
            // The key goes straight to the active view map. Wrapping it in Dialogs.Answer means a
            // dialog that the ending tool opens is answered with OK and does not block the test.
            Dialogs.Answer(() => ((ViewMap)Application.ActiveViewMap).HandKey(Keys.Enter), f => DialogResult.OK);
        }

        /// <summary>Double-clicks the view at a point: the point is handed and the tool's input ends.</summary>
        private void DoubleClick(double x, double y)
        {
            ((ViewMap)Application.ActiveViewMap).HandDoubleClick(new Vector3(x, y, 0));
        }

        /// <summary>
        /// The rectangle runs from (1,1) to (3,2), and (1.2, 1.9) lies inside it, so the terrain
        /// reads the plateau's 0.8 there.
        /// </summary>
        [Fact]
        public void PlateauByRectangleLiesFlatAtItsHeight()
        {
            Start("TerrainFormPlateauToolRect");
            // Set looks up the editor named "num" plus the label, so this fills "numstrHeight".
            Points(Set("strHeight", 0.8), 1, 1, 3, 2);

            Assert.Single(InTerrain<TerrainFormPlateau>());
            Assert.Equal(0.8, HeightAt(1.2, 1.9), 9);
        }

        /// <summary>
        /// The sign picks the editor (height for a bank, depth for a drain) and the expected
        /// direction. Each line is 2 wide, so the form reaches 1 to either side of its line.
        /// </summary>
        [Theory]
        [InlineData("TerrainFormBankToolLine", 1.0)]
        [InlineData("TerrainFormDrainToolLine", -1.0)]
        public void BankAndDrainByALineRaiseAndLowerTheTerrainAlongIt(string tool, double sign)
        {
            Start(tool);
            // Two in one run of the tool, each along its own two points.
            Points(form => { Set("strWidth", 2)(form); Set(sign > 0 ? "strHeight" : "strDepth", 1)(form); }, 0, 0, 4, 0, 0, 5, 4, 5);

            Assert.Equal(2, InTerrain<BaseTerrainShaper>().Count);
            Assert.Equal(sign, HeightAt(2, 5), 9);
            // This is the first shaper in the foil, which is the one along y = 0.
            BaseTerrainShaper form = InTerrain<BaseTerrainShaper>()[0];
            Assert.Equal(sign, HeightAt(2, 0), 9);
            // At 0.5 off the line, halfway to the band's edge, the terrain stands at half the full
            // height: 0.5 or -0.5.
            Assert.Equal(sign * 0.5, HeightAt(2, 0.5), 9);
            // The point (2, 1.5) is 1.5 off the line, beyond the half-width of 1, so the shaper
            // itself gives no height there.
            Assert.True(double.IsNaN(form.HeightAt(new Vector2(2, 1.5))));
        }

        [Fact]
        public void SlopeByTwoCornersFallsFromTheEdgeTheThirdPointPicks()
        {
            Start("TerrainFormSlopeToolRect");
            // The corners (0,0) and (4,2) span the rectangle. The third point (5,1) lies beyond
            // the edge x = 4, so that edge stands at the full height of 2.
            Points(Set("strHeight", 2), 0, 0, 4, 2, 5, 1);

            TerrainFormSlope slope = Assert.Single(InTerrain<TerrainFormSlope>());
            // The height falls linearly from 2 at x = 4 to 0 at x = 0, so x = 2 gives 1.
            Assert.Equal(2.0, HeightAt(4, 1), 9);
            Assert.Equal(1.0, HeightAt(2, 1), 9);
            Assert.Equal(0.0, HeightAt(0, 1), 9);
        }

        [Fact]
        public void BedByPolygonIsInsertedWithItsAreaAndVolumes()
        {
            Start("TerrainElementBedToolPolygon");
            Points(null, 0, 0, 4, 0, 4, 3, 0, 3);
            // The double click on the first point closes the 4 by 3 outline, giving an area of 12.
            DoubleClick(0, 0);

            TerrainElementBed bed = Assert.Single(InTerrain<TerrainElementBed>());
            Assert.Equal(12.0, bed.Area, 9);
            // The volume below ground is the area times the bed's own depth, whatever that default
            // is.
            Assert.Equal(12.0 * bed.Props.HeightBelowGround, bed.VolumeBelowGround, 9);
        }

        [Fact]
        public void TerraceByPolygonEndedByEnter()
        {
            Start("TerrainElementTerraceToolPolygon");
            // The three points make a right triangle with legs of 2, so its area is 2. Enter ends
            // the input in place of a double click.
            Points(null, 0, 0, 2, 0, 2, 2);
            Enter();

            Assert.Equal(2.0, Assert.Single(InTerrain<TerrainElementTerrace>()).Area, 9);
        }

        [Fact]
        public void PathByPolygonIsABandOfItsWidthAlongThePoints()
        {
            Start("TerrainElementPathToolPolygon");
            // The fourth click returns to the first point and ends the input without adding a
            // point, so the path keeps three points.
            Points(null, 0, 0, 5, 0, 5, 2, 0, 0);

            TerrainElementPath path = Assert.Single(InTerrain<TerrainElementPath>());
            Assert.Equal(3, path.Props.Poly.Points.Count);
            Assert.True(path.Area > 0);
        }

        [Theory]
        [InlineData("TerrainElementPathToolPolygon")]
        [InlineData("TerrainElementRiverToolPolygon")]
        public void LineDoubleClickedAtItsFirstPointPutsNothingIn(string tool)
        {
            Start(tool);
            // A double click alone, or on the point just clicked, gives a line of one point: nothing goes in.
            Dialogs.Answer(() => DoubleClick(1, 1), f => DialogResult.OK);
            Points(null, 2, 2);
            // A double click on the point just clicked gives the same one-point line, and again
            // nothing goes in.
            Dialogs.Answer(() => DoubleClick(2, 2), f => DialogResult.OK);
            Assert.Empty(InTerrain<BaseObject>());

            // The next line starts at its own first point.
            Points(null, 0, 0, 5, 0);
            // Here (5,2) is a new point, so the line from (0,0) and (5,0) ends with three points.
            Dialogs.Answer(() => DoubleClick(5, 2), f => DialogResult.OK);
            Assert.Equal(3, Assert.Single(InTerrain<BaseTerrainElement>()).ElementProps.Poly.Points.Count);
        }

        [Fact]
        public void PathBySplineRunsEvenlyAlongStraightPoints()
        {
            Start("TerrainElementPathToolSpline");
            // The return to (0,0) ends the input, as with the polygon path, leaving a spline
            // through three points on the x axis.
            Points(null, 0, 0, 1, 0, 2, 0, 0, 0);

            TerrainElementPath path = Assert.Single(InTerrain<TerrainElementPath>());
            // Eight points a segment; the end is mirrored beyond the last point, so the spline stays on the line.
            Assert.Equal(Enumerable.Range(0, 16).Select(i => i * 0.125), path.Props.Poly.Points.Select(p => System.Math.Round(p.x, 9)));
        }

        [Theory]
        [InlineData("TerrainElementPathToolPolygon")]
        [InlineData("TerrainElementPathToolSpline")]
        [InlineData("TerrainElementRiverToolPolygon")]
        [InlineData("TerrainElementRiverToolSpline")]
        [InlineData("TerrainElementTerraceToolPolygon")]
        [InlineData("TerrainElementWaterToolPolygon")]
        [InlineData("TerrainContoursHow2")]
        public void OutlineClosedByADoubleClickGoesInOnce(string tool)
        {
            Start(tool);
            Points(null, 0, 0, 4, 0, 4, 4);
            // The double click's first click closes the outline (it goes in), then the tool's input ends.
            Dialogs.Answer(() => DoubleClick(0, 0), f => DialogResult.OK);

            // A second object would mean the closing click and the double click's end had each
            // inserted the outline.
            Assert.Single(InTerrain<BaseObject>());
        }

        [Fact]
        public void StillWaterByPolygonEndedByEnter()
        {
            Start("TerrainElementWaterToolPolygon");
            // The 3 by 3 square gives an area of 9. Ending it with Enter keeps the still-water
            // style.
            Points(null, 0, 0, 3, 0, 3, 3, 0, 3);
            Enter();

            TerrainElementWater water = Assert.Single(InTerrain<TerrainElementWater>());
            Assert.Equal(TerrainElementWater.Style.Still, water.Props.Style);
            Assert.Equal(9.0, water.Area, 9);
        }

        [Fact]
        public void RiverByPolylineAndBySpline()
        {
            Start("TerrainElementRiverToolPolygon");
            Points(null, 0, 0, 4, 0, 4, 4, 0, 0);
            // Starting the spline tool ends the polygon river, which was closed by its return to
            // (0,0).
            Start("TerrainElementRiverToolSpline");
            Points(null, 10, 0, 11, 0, 12, 0);
            Enter();

            TerrainElementWater[] rivers = InTerrain<TerrainElementWater>().ToArray();
            // Both are water elements; they are told apart by style in the order they were drawn.
            Assert.Equal(new[] { TerrainElementWater.Style.River, TerrainElementWater.Style.Spline }, rivers.Select(r => r.Props.Style).ToArray());
            // Three points make two spline segments at eight points each, which gives 16, as the
            // path's spline shows.
            Assert.Equal(16, rivers[1].Props.Poly.Points.Count);
        }

        [Fact]
        public void HeightPointWithItsLabel()
        {
            Start("TerrainContoursHow1");
            // The label "Height" fills the editor "numHeight".
            Points(Set("Height", 1.25), 2, 3);

            TerrainFormHeightPoint point = Assert.Single(InTerrain<TerrainFormHeightPoint>());
            Assert.Equal(new[] { 2.0, 3.0, 1.25 }, new[] { point.Props.Point.x, point.Props.Point.y, point.Props.Point.z });
            BHeightPointText label = Assert.Single(point.BaseObjectList.OfType<BHeightPointText>());
            // The label shows the height of 1.25 m in centimetres with one decimal.
            Assert.Equal("125.0 cm", label.Text);
            Assert.Equal(1.25, HeightAt(2, 3), 9);
        }

        [Fact]
        public void ContourLineThroughItsPoints()
        {
            Start("TerrainContoursHow2");
            Points(null, 0, 0, 2, 1, 4, 0);
            // Enter ends the contour after three points, and all three are kept.
            Enter();

            TerrainFormHeightLine line = Assert.Single(InTerrain<TerrainFormHeightLine>());
            Assert.Equal(3, line.Props.Points.Count);
        }

        [Fact]
        public void EstateByPolygon()
        {
            Start("EstateHow1");
            // The fifth point repeats the first and closes the 20 by 30 outline, so the area is
            // 600.
            Points(null, 0, 0, 20, 0, 20, 30, 0, 30, 0, 0);

            TerrainEstate estate = Assert.Single(InTerrain<TerrainEstate>());
            Assert.Equal(600.0, estate.Area, 9);
            // A new estate takes its default name from a resource key.
            Assert.Equal("strDefaultEstateName", estate.Props.ObjectName);
        }
    }
}
