/*
 * Checks that the visible surface detection takes tagged 3D faces and returns, for each tag, the
 * pieces seen from above. A lower face is cut where a higher one covers it. Face turns flat x, y,
 * z triples into a closed polygon, and VisibleArea sums the areas of one tag's pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Tools.VisualSurfaceDectetion;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class VisibleSurfaceTests
    {
        static Poly3Ex Face(params double[] xyz)
        {
            Poly3 poly = new Poly3();
            // Reads three values per point, so the argument count must be a multiple of 3, or the
            // last index runs out of range.
            for (int i = 0; i < xyz.Length; i += 3)
                poly.Points.Add(new Vector3(xyz[i], xyz[i + 1], xyz[i + 2]));
            poly.Closed = true;
            return new Poly3Ex(poly);
        }

        static double VisibleArea(List<VisibleSurface> surfaces, string tag)
        {
            // The tags here are strings, and a tag of another type would make the cast throw.
            return surfaces.Where(s => (string)s.Tag == tag).Sum(s => s.Surface.Area);
        }

        [Fact]
        public void HigherFaceHidesTheFaceBelowFromTheTop()
        {
            VisibleSurfaceDetectionCpp detection = new VisibleSurfaceDetectionCpp();
            // A flat 4 x 4 face at z 0 and, over its middle, a 2 x 2 (in plan) face rising 45°.
            detection.AddFace(Face(0, 0, 0, 4, 0, 0, 4, 4, 0, 0, 4, 0), "floor");
            detection.AddFace(Face(1, 1, 1, 3, 1, 1, 3, 3, 3, 1, 3, 3), "slope");

            List<VisibleSurface> surfaces = detection.Compute();

            // The slope covers a 2 x 2 square of the floor in plan, so 16 - 4 = 12 is left.
            Assert.Equal(16 - 4, VisibleArea(surfaces, "floor"), 6);
            // The slope is 2 wide and rises 2 over 2 in y, so it is 2√2 long and its area is 4√2,
            // measured on the face and not in plan.
            Assert.Equal(4 * Math.Sqrt(2), VisibleArea(surfaces, "slope"), 6);
            // The visible pieces lie on their faces' planes.
            Assert.All(surfaces.Where(s => (string)s.Tag == "slope").SelectMany(s => s.Surface.Contours[0].Points),
                p => Assert.Equal(p.y, p.z, 6));
        }
    }
}
