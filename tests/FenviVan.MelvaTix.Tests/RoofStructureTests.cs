using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class RoofStructureTests
    {
        [Fact]
        public void AutomaticStructureSetsOutTheRafterAreaAndPlacesHallPurlinsOnACrease()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);

            new RoofStructureAutomatic(roof).CreateRoofStructure();

            // Rafters: one area over the whole surface (0 to 4, widened by half a rafter), spaced
            // like the two middle axes of the crease's axis field.
            BaseRoofSurface surface = crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single();
            ParamFieldDivider rafters = surface.Children.OfType<BaseBeamArea>().Single().DivideProperties.Divider;
            Assert.Equal(new[] { -0.05, 4.05, 0.8 }, new[] { rafters.mStartPos, rafters.mEndPos, rafters.AxisMeasure }.Select(v => System.Math.Round(v, 6)));
            // Hall purlins: the 5 m roof less the first (0.3) and ridge (0.2) distances makes 4.5 m,
            // split into the fewest fields of at most 2 m: three of 1.5 m, four purlins up the slope, each
            // along the eaves (the area's frame, the crease's turned by RotationZ(0, -1), runs them towards -x).
            BeamCouplingPurlinArea purlins = surface.Children.OfType<BeamCouplingPurlinArea>().Single();
            Matrix34[] frames = purlins.Children.OfType<BaseNcBeam>().Select(b => (Matrix34)b.Transformation.Matrix.GetMatrix34()).ToArray();
            Assert.Equal(new[] { 0.3, 1.8, 3.3, 4.8 }, frames.Select(f => System.Math.Round(f.Origin.y, 6)));
            Assert.All(frames, f => Assert.Equal(-1.0, f.MultNormalNotNormalize(new Vector3(1, 0, 0)).x, 6));
        }

        [Fact]
        public void ExtendedRoofBuildsItsAutomaticStructureWhenConstructed()
        {
            Document doc = new Document();
            BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);

            roof.ConstructSolidGeometryEx(true, false, false);

            BaseRoofSurface surface = crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single();
            Assert.Single(surface.Children.OfType<BaseBeamArea>());
            Assert.Equal(4, surface.Children.OfType<BeamCouplingPurlinArea>().Single().Children.Count);
        }

        [Fact]
        public void HipBeamIsJoinedToTheRoofEdgeItRunsAlong()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);
            // A hipped end: eaves from (4,0) to (8,0), hips up to the ridge point (6,2,1) from each corner.
            CyRoofSurface end = new CyRoofSurface();
            CyRoofEdge eaves = new CyRoofEdge(4, 0, 0, new CyRoofEdgeInfo { TypeID = 1 });
            CyRoofEdge rightHip = new CyRoofEdge(8, 0, 0, new CyRoofEdgeInfo { TypeID = 6 });
            CyRoofEdge leftHip = new CyRoofEdge(6, 2, 1, new CyRoofEdgeInfo { TypeID = 6, NcComponent = new NcBough(null) });
            foreach (CyRoofEdge edge in new[] { eaves, rightHip, leftHip })
                end.Add(edge);
            crease.AddChildElement(new BaseRoofSurface(doc, null, end), false);
            // The hip beam lies a little off the right hip, as a user drew it.
            BeamAngleValley hip = new BeamAngleValley { EdgeCoords = new Line3(new Vector3(8.05, 0, 0), new Vector3(6.05, 2, 1)), Bough = new NcBough(null) };
            roof.AddChildElement(hip, false);

            roof.SetAngelAndValleyReferences();

            Assert.Same(rightHip, hip.roofEdgeReference);
            Assert.Same(hip.Bough, rightHip.Info.NcComponent);
            // The other hip's stale link is cleared; the eaves are no hip or valley.
            Assert.Null(leftHip.Info.NcComponent);
        }

        [Fact]
        public void AutomaticStructureFollowsTheCreaseAndRoofSettings()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            roof.RoofProps.DefaultRafterDivideType = ePlacementType.Standard;
            // Standard placement spans the axes themselves; uneven end fields (0.9 and 1.1 against
            // 0.8 inside) are kept as border measures.
            BaseRoofCrease uneven = AddCrease(doc, roof, 0.3, 1.2, 2.0, 2.8, 3.9);
            // Without rafters among its components a crease gets its purlins only.
            BaseRoofCrease purlinsOnly = AddCrease(doc, roof);
            purlinsOnly.CreaseProperties.Data.SetComponentUsed(RoofComponentType.Rafter, false);
            // A verge gets no structure, and loses the purlins it had.
            BaseRoofCrease verge = AddCrease(doc, roof);
            verge.CreaseProperties.Data.IsVerge = true;
            Surface(verge).AddChildElement(new BeamCouplingPurlinArea(doc, new BeamDivideProperties(), new Matrix34()), false);

            new RoofStructureAutomatic(roof).CreateRoofStructure();

            ParamDivideVariable rafters = (ParamDivideVariable)Surface(uneven).Children.OfType<BaseBeamArea>().Single().DivideProperties.Divider;
            Assert.True(rafters.useBorderMeasures);
            Assert.Equal(new[] { 0.25, 3.95, 0.9, 0.8, 1.1 }, new[] { rafters.mStartPos, rafters.mEndPos, rafters.borderAxisMeasureBegin,
                rafters.AxisMeasure, rafters.borderAxisMeasureEnd }.Select(v => System.Math.Round(v, 6)));
            Assert.Empty(Surface(purlinsOnly).Children.OfType<BaseBeamArea>());
            Assert.Equal(4, Surface(purlinsOnly).Children.OfType<BeamCouplingPurlinArea>().Single().Children.Count);
            Assert.Empty(Surface(verge).Children);
        }

        private static BaseRoofSurface Surface(BaseRoofCrease crease)
        {
            return crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single();
        }

        /// <summary>RoofTimberTests' crease with hall purlins: 0.3 from the eaves, 0.2 from the ridge, fields of at most 2 m.</summary>
        private static BaseRoofCrease AddCrease(Document doc, BaseRoofShape roof, params double[] axisX)
        {
            BaseRoofCrease crease = RoofTimberTests.AddCrease(doc, roof, axisX);
            crease.CreaseProperties.Data.HallPurlins = new HallPurlins { CreateHallPurlin = true, FirstPurlinDistance = 0.3, RidgePurlinDistance = 0.2,
                PurlinDistance = 2.0, PurlinWidth = 0.1, PurlinHeight = 0.12, TypVarValue = (int)HallPurlins.TypVar.Standard };
            return crease;
        }
    }
}
