/*
 * Checks that a rafter area divides its length into fields of a fixed axis measure and lays one
 * beam per field, with the area's translation applied to each beam's origin.
 */
using System.Linq;
using Brivelin.CyCore;
using Brivelin.CyMath;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class BeamAreaTests
    {
        [Fact]
        public void RafterAreaLaysOneBeamPerFieldAtTheAxisMeasure()
        {
            Document doc = new Document();
            BeamDivideProperties divide = new BeamDivideProperties();
            // The first axis lies half a beam width, 0.05, after the start, and each following one
            // 0.8 further; every beam's y of 1.5 is the translation's 2 less the first overhang of
            // 0.5.
            divide.Divider = new ParamDivideInvariable { mStartPos = 0.0, mEndPos = 3.0, mBeamWidth = 0.1, AxisMeasure = 0.8, mAreaLen = 5.0, mOverhang1 = 0.5, mOverhang2 = 0.2 };
            BaseBeamArea area = new BaseBeamArea(doc, divide, Matrix34.Translation(new Vector3(1, 2, 0)));

            // RebuildTree, called with nulls, builds the beams from the divider as the area's
            // children.
            area.RebuildTree(null, null);

            // Axes at 0.05, 0.85, 1.65, 2.45 (the next, 3.25, passes the end less half a beam), each
            // starting at the first overhang, placed with the area's translation.
            Assert.Equal(new[] { "1.05,1.5", "1.85,1.5", "2.65,1.5", "3.45,1.5" },
                area.Children.Cast<BaseNcBeam>().Select(b => b.Transformation.Matrix.GetMatrix34().Origin)
                    .Select(p => System.Math.Round(p.x, 6) + "," + System.Math.Round(p.y, 6)).ToArray());
        }
    }
}
