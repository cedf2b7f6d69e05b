/*
 * Tests the cladding sheet profiles, which each build a closed 2D cross-section through
 * CreateCrossSectionPoly. The checks cover point counts, element width and bounding box, the
 * rectangle built for segments too narrow for a wave, and a BinaryFormatter round trip of a
 * standing seam. Every bounds check goes through AssertBounds.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyMath.Geo2D;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class SheetProfileTests
    {
        /// <summary>
        /// Compares the four extremes of the polygon's bounding box to six decimal places, so
        /// rounding from building the profile points does not fail a test.
        /// </summary>
        static void AssertBounds(Poly2 poly, double minX, double maxX, double minY, double maxY)
        {
            BBox2 box = poly.GetBBox();
            Assert.Equal(minX, box.min.x, 6);
            Assert.Equal(maxX, box.max.x, 6);
            Assert.Equal(minY, box.min.y, 6);
            Assert.Equal(maxY, box.max.y, 6);
        }

        [Fact]
        public void CladdingProfilesGiveClosedCrossSectionsCentredOnTheSheet()
        {
            ISheetProfileData trapez = new TrapezProfileData();
            Poly2 trapezPoly = trapez.CreateCrossSectionPoly();
            // Four waves: start and end point and four points a wave on either side.
            Assert.Equal(36, trapezPoly.PointCount);
            Assert.True(trapezPoly.Closed);
            Assert.Equal(0.8, trapez.ElementWidth, 6);
            // Half the 0.8 element width on either side gives -0.4 to 0.4, and the ledge height is
            // split evenly around y 0.
            AssertBounds(trapezPoly, -0.4, 0.4, -0.06, 0.06);

            ISheetProfileData seam = new StandingSeamData();
            Poly2 seamPoly = seam.CreateCrossSectionPoly();
            Assert.Equal(12, seamPoly.PointCount);
            Assert.Equal(1.0, seam.ElementWidth, 6);
            // The left edge at -0.507 reaches 0.007 past half the 1.0 width, while the right edge
            // stops at 0.5, so this profile is not symmetric in x.
            AssertBounds(seamPoly, -0.507, 0.5, -0.06, 0.06);

            ISheetProfileData corrugated = new CorrugatedSheetCladdingData();
            Poly2 corrugatedPoly = corrugated.CreateCrossSectionPoly();
            Assert.Equal(242, corrugatedPoly.PointCount);
            Assert.Equal(0.762, corrugated.ElementWidth, 6);
            // 0.762 / 2 = 0.381 on each side, with the low corrugation giving only ±0.009 in
            // height.
            AssertBounds(corrugatedPoly, -0.381, 0.381, -0.009, 0.009);
        }

        [Fact]
        public void TooNarrowSegmentsGiveARectangularCrossSection()
        {
            // The flat parts of the wave would be negative: a plain rectangle of the segment width and
            // ledge height, centred, stands in for the profile.
            TrapezProfileData trapez = new TrapezProfileData { SegmentWidth = 0.1 };
            Poly2 trapezPoly = trapez.CreateCrossSectionPoly();
            Assert.Equal(4, trapezPoly.PointCount);
            // A segment width of 0.1 gives x from -0.05 to 0.05, while the height keeps the
            // default ±0.06.
            AssertBounds(trapezPoly, -0.05, 0.05, -0.06, 0.06);

            StandingSeamData seam = new StandingSeamData { SegmentWidth = 0.005 };
            Poly2 seamPoly = seam.CreateCrossSectionPoly();
            Assert.Equal(4, seamPoly.PointCount);
            // 0.005 / 2 = 0.0025 on each side.
            AssertBounds(seamPoly, -0.0025, 0.0025, -0.06, 0.06);
        }

        [Fact]
        public void StoredProfilesLoadWithTheirValues()
        {
            StandingSeamData seam = new StandingSeamData { Name = "seam", Create = true, LedgeHeight = 0.05, SegmentWidth = 0.6 };
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, seam);
                // Serialize leaves the stream at its end, so without rewinding, Deserialize would
                // find no data to read.
                stream.Position = 0;
                StandingSeamData loaded = (StandingSeamData)formatter.Deserialize(stream);

                Assert.Equal("seam", loaded.Name);
                Assert.True(loaded.Create);
                Assert.Equal(0.05, loaded.LedgeHeight);
                Assert.Equal(0.6, loaded.SegmentWidth);
                // LedgeWidthTop and CntSegments were not set in the initializer, so these asserts
                // expect 0.01 and 1 to come back for them.
                Assert.Equal(0.01, loaded.LedgeWidthTop);
                Assert.Equal(1, loaded.CntSegments);
            }
        }
    }
}
