using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class CouplingPurlinAreaTests
    {
        [Fact]
        public void CouplingPurlinsAreCutWhereARoofWindowLies()
        {
            Brivelin.CyAEC.Elements.BaseRoofWindow window = new Brivelin.CyAEC.Elements.BaseRoofWindow { Width = 0.78, Height = 1.18 };
            window.Transformation = new Transform3D();
            window.Transformation.Matrix = new Matrix4(Matrix34.Translation(new Vector3(1.25, 2.5, 0)));
            Crease creaseData = new Crease { HallPurlins = new HallPurlins { PurlinWidth = 0.1, PurlinHeight = 0.2, TypVarValue = (int)HallPurlins.TypVar.PurlinToPurlin } };
            creaseData.RoofWindowList = new List<BaseOpening> { window };

            string[] origins = PurlinOrigins(creaseData, null);

            // The window frame (0.82 to 1.68 by 1.87 to 3.13, widened by half a purlin to 1.82 and 3.18)
            // cuts the purlins at x 0.85 and 1.65 in two pieces over the roof; the others run whole.
            // Two trimmers cross above and below the opening, from the face of one purlin beside it
            // (0.1) to the next (2.4); two side trimmers run up the frame's sides (x 0.82 and 1.68), a
            // purlin width in from its widened ends (1.92).
            Assert.Equal(new[] { "0.05,-0.5", "0.85,0", "0.85,3.18", "1.65,0", "1.65,3.18", "2.45,-0.5",
                "0.1,3.13", "0.1,1.87", "0.82,1.92", "1.68,1.92" }, origins);
        }

        [Fact]
        public void CouplingPurlinsWithoutOpeningsRunTheWholeArea()
        {
            string[] origins = PurlinOrigins(new Crease { HallPurlins = new HallPurlins { PurlinWidth = 0.1, PurlinHeight = 0.2, TypVarValue = (int)HallPurlins.TypVar.PurlinToPurlin } }, null);
            // Without an opening every purlin runs whole, from the overhang at the eaves.
            Assert.Equal(new[] { "0.05,-0.5", "0.85,-0.5", "1.65,-0.5", "2.45,-0.5" }, origins);
        }

        /// <summary>The x,y origins of the coupling purlins that an area rebuilds on a 3 by 5 surface of a crease with
        /// the given data, in a section with the given hole (or none).</summary>
        internal static string[] PurlinOrigins(Crease creaseData, Poly3 sectionHole)
        {
            Document doc = new Document();
            CyRoofSurface outline = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(3, 5, 0), new Vector3(0, 5, 0) })
                outline.Points.Add(p);
            BaseRoofSection section = new BaseRoofSection();
            if (sectionHole != null)
                section.HoleSurfaces.Add(sectionHole);
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = new RoofCreaseProperties { Data = creaseData } };
            section.AddChildElement(crease, false);
            crease.AddChildElement(new BaseRoofSurface(doc, null, outline), false);
            BeamDivideProperties divide = new BeamDivideProperties();
            divide.Divider = new ParamFieldDivider { mStartPos = 0.0, mEndPos = 3.0, mBeamWidth = 0.1, AxisMeasure = 0.8, mAreaLen = 5.0, mOverhang1 = 0.5, mOverhang2 = 0.2 };
            BeamCouplingPurlinArea area = new BeamCouplingPurlinArea(doc, divide, new Matrix34());
            crease.AddChildElement(area, false);

            area.RebuildTree(null, null);

            return area.Children.OfType<BeamCouplingPurlin>().Select(b => (Vector3)b.Transformation.Matrix.GetMatrix34().Origin)
                .Select(p => System.Math.Round(p.x, 6) + "," + System.Math.Round(p.y, 6)).ToArray();
        }
    }
}
