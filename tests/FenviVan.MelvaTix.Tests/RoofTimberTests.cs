/*
 * Tests the automatic timber structure of a roof on creases built by hand. It checks that rafters
 * are made on their axes and hung in a beam area, and that a rafter falling on a kept rafter is
 * doubled beside it. It also checks that a valley board is laid on its edge and kept when the
 * structure is built again. Further tests cover tie pieces spanning the facing rafters of a gable,
 * and a ridge purlin placed under the ridge and lengthened at a hip. AddCrease, GableSide and
 * Surface assemble the roof → section → crease → surface chain, with identity crease matrices so
 * that world and crease coordinates coincide. AddCrease is internal so that other test classes can
 * build the same crease.
 */
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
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
    public class RoofTimberTests
    {
        [Fact]
        public void AutomaticStructureHangsTheRaftersIntoTheirArea()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);

            // The surface, its beam area and the rafters are all found below the crease that
            // AddCrease made. The structure is built straight from the roof.
            new RoofStructureAutomatic(roof).CreateRoofStructure();

            BaseBeamArea area = crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single().Children.OfType<BaseBeamArea>().Single();
            // Six rafters (0 to 4, 0.8 apart) running up the 5 m surface, each on its own node.
            BeamRafter[] rafters = area.Children.OfType<BeamRafter>().ToArray();
            Matrix34[] frames = rafters.Select(b => (Matrix34)b.Transformation.Matrix.GetMatrix34()).ToArray();
            Assert.Equal(new[] { 0.0, 0.8, 1.6, 2.4, 3.2, 4.0 }, frames.Select(f => System.Math.Round(f.Origin.x, 6)));
            // Each rafter's local x axis maps onto a unit step in world y, so every rafter runs
            // straight up the surface from the eaves at y 0.
            Assert.All(frames, f => Assert.Equal(1.0, f.MultNormalNotNormalize(new Vector3(1, 0, 0)).y, 6));
            Assert.All(rafters, r => Assert.Equal(5.0, r.BeamProperties.Length, 6));
            Assert.All(rafters, r => Assert.Same(r.Bough, r.BeamProperties.Bough));
            // There is one axis ray per rafter made.
            Assert.Equal(6, crease.axisSurfaceRayList.Count);
        }

        [Fact]
        public void RafterOnTheAxisOfAStandingRafterIsDoubledBesideIt()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);
            // A rafter the user kept under the crease on the axis at x = 0.8.
            BeamRafter kept = new BeamRafter(doc, Matrix34.FromTwoPoints(new Vector3(0.8, 0, 0), new Vector3(0.8, 5, 0)), 5.0,
                new BaseNcBeamProperties(typeof(BaseNcBeam), eNcBeamTypes.FreeTimber, true));
            crease.AddChildElement(kept, false);

            new RoofStructureAutomatic(roof).CreateRoofStructure();

            BaseBeamArea area = crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single().Children.OfType<BaseBeamArea>().Single();
            // The 0.8 axis is missing from the beam area because that place is taken by the kept
            // rafter.
            Assert.Equal(new[] { 0.0, 1.6, 2.4, 3.2, 4.0 }, area.Children.OfType<BeamRafter>().Select(r => System.Math.Round(((Matrix34)r.Transformation.Matrix.GetMatrix34()).Origin.x, 6)));
            // The new rafter on the 0.8 axis hangs under the crease next to the kept one, not in
            // the area. Single shows that there is exactly one besides the kept rafter.
            BeamRafter doubled = crease.Children.OfType<BeamRafter>().Single(r => r != kept);
            Assert.Equal(0.8, ((Matrix34)doubled.Transformation.Matrix.GetMatrix34()).Origin.x, 6);
            // The occupied axis is left out of the ray list, giving five instead of six.
            Assert.Equal(5, crease.axisSurfaceRayList.Count);
        }

        [Fact]
        public void AutomaticStructureLaysAValleyBoardOnTheValleyBoardEdge()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = AddCrease(doc, roof);
            // The roof's materials, one a component kind (valley boards take the eighth).
            for (int i = 0; i < 8; i++)
                roof.RoofProps.Materials.Add(new AECMaterial());
            // A surface whose edge from (8,0,0) up to (6,2,1) meets the next roof in a valley board (type 9).
            CyRoofSurface end = new CyRoofSurface();
            // Each CyRoofEdge starts at its point and runs to the next edge's point. The board
            // edge therefore goes from (8,0,0) to (6,2,1).
            CyRoofEdge board = new CyRoofEdge(8, 0, 0, new CyRoofEdgeInfo { TypeID = 9 });
            foreach (CyRoofEdge edge in new[] { new CyRoofEdge(4, 0, 0, new CyRoofEdgeInfo { TypeID = 1 }), board, new CyRoofEdge(6, 2, 1, new CyRoofEdgeInfo { TypeID = 1 }) })
                end.Add(edge);
            crease.AddChildElement(new BaseRoofSurface(doc, null, end), false);

            new RoofStructureAutomatic(roof).CreateRoofStructure();
            BeamValleyBoard valleyBoard = crease.ParentSectionElement.Children.OfType<BeamValleyBoard>().Single();
            // Built again, the roof keeps the board it has on the edge.
            new RoofStructureAutomatic(roof).CreateRoofStructure();

            // The same instance is still the only valley board, so the second build reuses it
            // instead of adding another.
            Assert.Same(valleyBoard, crease.ParentSectionElement.Children.OfType<BeamValleyBoard>().Single());
            // The board's bough is stored on the edge's info, which is how a rebuild can find it
            // again.
            Assert.Same(valleyBoard.Bough, board.Info.NcComponent);
            Matrix34 frame = valleyBoard.Bough.ComputeGlobalMatrix();
            // The edge vector (−2, 2, 1) has length √(4 + 4 + 1) = 3. Divided by 3 this gives the
            // unit x axis (−0.666667, 0.666667, 0.333333) from the origin (8,0,0).
            Assert.Equal(new[] { 8.0, 0.0, 0.0, -0.666667, 0.666667, 0.333333 }, new[] { frame.Origin.x, frame.Origin.y, frame.Origin.z,
                frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).x, frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).y,
                frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).z }.Select(v => System.Math.Round(v, 6)));
            Assert.Equal(3.0, valleyBoard.EdgeCoords.Length, 6);
        }

        [Fact]
        public void TiePiecesSpanTheFacingRaftersOfAGable()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            // Its materials, as its other constructors and RebuildSurfaces give it.
            roof.InitMaterials();
            // A gable 4 m long and 4 m deep, ridge 1 m up; rafters at x = 1 and 3 on both sides, a collar beam of
            // 0.1 on a support of 0.5 on the south side.
            TiePiece collarBeam = new TiePiece { Create = true, SupportHeight = 0.5, Width = 0.08, Height = 0.1 };
            // The first TiePiece in the list is a default one. The collar beam is at index 1 and
            // is the one expected to be laid.
            BaseRoofSurface south = GableSide(doc, roof, new Vector3(0, 0, 0), new Vector3(4, 0, 0), 0.0, new List<TiePiece> { new TiePiece(), collarBeam });
            // The north side has no tie-piece templates and its eaves are at y 4, so its rafters
            // face the south ones.
            BaseRoofSurface north = GableSide(doc, roof, new Vector3(4, 4, 0), new Vector3(0, 4, 0), 4.0, null);

            // One axis array is computed for the roof and then inserted. Both steps are needed for
            // any tie piece to appear.
            roof.TiePiecesInsertIntoRoof(roof.TiePiecesCreateAxisArray(null));

            // Each pair of facing rafters gets one, at 0.6 from y 1.2 to 2.8, hung beside the south rafter.
            BeamTiePiece[] tiePieces = south.Children.OfType<BeamTiePiece>().ToArray();
            // There is one tie piece per facing pair of rafters: x 1 and x 3.
            Assert.Equal(new[] { 1.0, 3.0 }, tiePieces.Select(t => System.Math.Round(((Matrix34)t.Transformation.Matrix.GetMatrix34()).Origin.x, 6)));
            // The south rafters rise 1 in 2 (z = y/2), so they reach z 0.6 at y 1.2. The north
            // rafters (z = (4 − y)/2) reach it at y 2.8. This makes the span LX 2.8 − 1.2 = 1.6.
            Assert.All(tiePieces, t => Assert.Equal(new[] { 1.2, 0.6, 1.6 }, new[] { ((Matrix34)t.Transformation.Matrix.GetMatrix34()).Origin.y,
                ((Matrix34)t.Transformation.Matrix.GetMatrix34()).Origin.z, ((NcNode)t.Bough).Parameter.Find("LX").mVal.dVal }.Select(v => System.Math.Round(v, 6))));
            Assert.Empty(north.Children.OfType<BeamTiePiece>());
            // They take the roof's timber material (its eighth).
            Assert.All(tiePieces, t => Assert.Same(roof.RoofProps.Materials[7], t.Material));
            // Only the template asked for is laid (not the first, unused one); the nodes record its place in the crease.
            int templateIndex = -1;
            // GetValue fills templateIndex through ref and returns true when the attribute exists.
            // The value 1 is the collar beam's place in the crease's list.
            Assert.True(((NcNode)tiePieces[0].Bough).Attributes.GetValue("TempIndex", ref templateIndex));
            Assert.Equal(1, templateIndex);
        }

        /// <summary>
        /// Each side is its own section and crease, with an empty roof polygon. Only the rafters
        /// carry geometry: two at x 1 and 3 from (x, eavesY, 0) up to the ridge point (x, 2, 1),
        /// each √(2² + 1²) = √5 long.
        /// </summary>
        private static BaseRoofSurface GableSide(Document doc, BaseRoofShape roof, Vector3 eavesStart, Vector3 eavesEnd, double eavesY, List<TiePiece> tiePieces)
        {
            BaseRoofSection section = new BaseRoofSection(doc, new Section { ReferenceEdge = new Line3(eavesStart, eavesEnd) });
            roof.AddChildElement(section, false);
            RoofCreaseProperties creaseProps = new RoofCreaseProperties { Data = new Crease { TiePieces = tiePieces } };
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = creaseProps, CreaseBaseMatrix = new Matrix34() };
            section.AddChildElement(crease, false);
            BaseRoofSurface surface = new BaseRoofSurface(doc, null, new CyRoofSurface());
            crease.AddChildElement(surface, false);
            foreach (double x in new[] { 1.0, 3.0 })
            {
                BaseNcBeamProperties props = new BaseNcBeamProperties(typeof(BeamRafter), eNcBeamTypes.FreeTimber, true) { Width = 0.1, Height = 0.2 };
                // Both sides end at y 2, z 1 whatever their eaves y, so the south and north
                // rafters meet at the ridge.
                surface.AddChildElement(new BeamRafter(doc, Matrix34.FromTwoPoints(new Vector3(x, eavesY, 0), new Vector3(x, 2, 1)), System.Math.Sqrt(5), props), false);
            }
            return surface;
        }

        [Theory]
        [InlineData(4, 4.0)]
        [InlineData(6, 4.15)]
        public void RidgePurlinRunsUnderTheRidgeOfItsCreaseLengthenedTowardsAHip(int typeBeforeRidge, double length)
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            // A gable 4 m long: eaves along x, the ridge 2 m in and 1 m up; the ridge purlin 0.12 x 0.16, 0.05 under the planes.
            Section sectionData = new Section { ReferenceEdge = new Line3(new Vector3(0, 0, 0), new Vector3(4, 0, 0)),
                RidgePurlin = new TemplatePurlin { ToCreate = true, Size = new Vector2(0.12, 0.16), PlumbDis = 0.05, Alignment = ePurlinAlignment.Center, AngleX = 0.0 } };
            BaseRoofSection section = new BaseRoofSection(doc, sectionData);
            roof.AddChildElement(section, false);
            RoofCreaseProperties creaseProps = new RoofCreaseProperties { Data = new Crease { CreaseReference = new CyRoofCrease() } };
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = creaseProps, CreaseBaseMatrix = new Matrix34() };
            section.AddChildElement(crease, false);
            // The ridge edge runs from (4,2,1) back to (0,2,1). Its active info and the neighbour
            // surface set below give the north plane that the purlin must fit under.
            CyRoofEdge ridge = new CyRoofEdge(4, 2, 1, new CyRoofEdgeInfo { TypeID = 2, IsActive = true });
            CyRoofSurface south = Surface(new CyRoofEdge(0, 0, 0, new CyRoofEdgeInfo { TypeID = 1 }), new CyRoofEdge(4, 0, 0, new CyRoofEdgeInfo { TypeID = typeBeforeRidge }),
                ridge, new CyRoofEdge(0, 2, 1, new CyRoofEdgeInfo { TypeID = 4 }));
            ridge.Info.NeighbourSurface = Surface(new CyRoofEdge(4, 4, 0, new CyRoofEdgeInfo()), new CyRoofEdge(0, 4, 0, new CyRoofEdgeInfo()),
                new CyRoofEdge(0, 2, 1, new CyRoofEdgeInfo()), new CyRoofEdge(4, 2, 1, new CyRoofEdgeInfo()));
            crease.AddChildElement(new BaseRoofSurface(doc, null, south), false);

            // Free timber work is switched on before construction so that the ridge purlin is made
            // as a BeamPurlin under the crease.
            roof.ShapeProps.IsFreeTimberWork = true;
            roof.ConstructSolidGeometryEx(true, false, false);

            BeamPurlin purlin = crease.Children.OfType<BeamPurlin>().Single();
            Matrix34 frame = (Matrix34)purlin.Transformation.Matrix.GetMatrix34();
            // Centred under the ridge (y 1.94 to 2.06), its top where both roof planes lowered by 0.05 meet it; along the
            // ridge, 0.15 longer at a hip's end.
            Assert.Equal(new[] { length, 2.06, 0.914098, -1.0, 0.0, 0.0 }, new[] { frame.Origin.x, frame.Origin.y, frame.Origin.z,
                frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).x, frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).y,
                frame.MultNormalNotNormalize(new Vector3(1, 0, 0)).z }.Select(v => System.Math.Round(v, 6)));
            Assert.Equal(new[] { length, 0.12, 0.16 }, new[] { purlin.BeamProperties.Length, purlin.BeamProperties.Width, purlin.BeamProperties.Height });
        }

        /// <summary>
        /// The edges are added in the order given, which is the order in which the polygon's
        /// corners run.
        /// </summary>
        private static CyRoofSurface Surface(params CyRoofEdge[] edges)
        {
            CyRoofSurface surface = new CyRoofSurface();
            foreach (CyRoofEdge edge in edges)
                surface.Add(edge);
            return surface;
        }

        /// <summary>A crease of a 4 x 5 surface with rafters 0.1 x 0.2 on the axes at the x given (0.4 to 3.6, 0.8 apart, when none).</summary>
        internal static BaseRoofCrease AddCrease(Document doc, BaseRoofShape roof, params double[] axisX)
        {
            // This is a flat 4 × 5 outline, with every edge of type 1.
            CyRoofSurface outline = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(4, 5, 0), new Vector3(0, 5, 0) })
                outline.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo { TypeID = 1 }));
            var rafter = new RafterProperties { Width = 0.1, Height = 0.2 };
            RayXYZArray axes = new RayXYZArray();
            // Each axis ray starts at y −1 and reaches 7 units along y, so it crosses the whole 5
            // m depth of the surface.
            foreach (double x in axisX.Length > 0 ? axisX : new[] { 0.4, 1.2, 2.0, 2.8, 3.6 })
                axes.Add(new RayXYZ(false, new Vector3(x, -1, 0), new Vector3(0, 7, 0)));
            Crease data = new Crease { Rafter = rafter, RafterAxisField = axes, Pitch = 0.5, Overhang = 0.0, HallPurlins = new HallPurlins() };
            // The rafter component is marked as used so that the automatic structure makes rafters
            // on this crease.
            data.SetComponentUsed(RoofComponentType.Rafter, true);
            RoofCreaseProperties creaseProps = new RoofCreaseProperties { Data = data };
            BaseRoofSection section = new BaseRoofSection(doc, new Section());
            roof.AddChildElement(section, false);
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = creaseProps, CreaseBaseMatrix = new Matrix34(), CreaseCladdingMatrix = new Matrix34() };
            section.AddChildElement(crease, false);
            BaseRoofSurface surface = new BaseRoofSurface(doc, null, outline);
            // The outline's Tag points back to its BaseRoofSurface. The same outline also serves
            // as the crease's axis surface and cladding surface.
            outline.Tag = surface;
            crease.AddChildElement(surface, false);
            crease.axisSurfaceRays = new List<Poly3> { outline };
            crease.claddingSurfaces = new List<Poly3> { outline };
            return crease;
        }
    }
}
