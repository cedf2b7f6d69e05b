/*
 * Checks of the wind zones on the creases of an extended roof, and of the wall layouts a dormer
 * takes from the walls around it. HipRoof builds a 10 x 6 hip roof and, instead of letting the
 * roof engine compute surfaces, hands it hand-built CyRoofSurface objects through HandedCladding.
 * It also links each edge to its neighbouring surface and assigns the surfaces to creases. The
 * wind zone tests compare plan areas of the F, G, H, K and L zones with numbers worked from this
 * geometry, and the dormer tests insert a dormer into a plain roof and call AssignWallLayouts with
 * walls made by Wall and List.
 */
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Linq;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class CreaseWindZoneAndDormerWallTests
    {
        /// <summary>The roof engine's bottom cladding, handed the surfaces it would compute.</summary>
        private class HandedCladding : CyRoofStyle
        {
            /// <summary>
            /// GetRoofPolygons returns this same list every time, so removing a surface from it
            /// takes effect at the next assignment.
            /// </summary>
            public readonly Poly3List Surfaces = new Poly3List();

            public override Poly3List GetRoofPolygons()
            {
                return Surfaces;
            }
        }

        [Fact]
        public void ExtendedRoofGetsWindZonesPerCreaseWithFAndGAtTheEavesAndLAlongTheHips()
        {
            // With hips of type 7 and a ridge of type 0, zones form along the hips as L; the next
            // test's types give K below the ridge instead.
            BaseRoofShapeEx roof = HipRoof(1, 7, 0);

            roof.ConstructSolidGeometryEx(false, false, false);

            BaseRoofCrease[] creases = Creases(roof);
            // Every crease gets exactly one zone, built on the first surface assigned to it,
            // yw[0].
            Assert.All(creases, c => Assert.Same(c.yw[0], Zones(c).Single().RoofSurface));
            // creases[3] is the front crease, whose eaves run from (0,0) to (10,0).
            RoofWindZoneElement front = Zones(creases[3]).Single();
            // e = min(2h, b) = min(6, 10) = 6 along the eaves (0,0)-(10,0) of this crease's section.
            Assert.Equal(6, front.WindProperties.EffectWidth_0, 6);
            // G: e/10 deep between the F corners, e/4 long; L: the neighbour's e/10 across each hip (0.6 in plan at 45 degrees).
            Assert.Equal(7 * 0.6, PlanArea(front.AreaG), 6);
            Assert.Equal(2 * 1.8, PlanArea(front.AreaL), 6);
            // F: the corners (1.5 + 0.9) / 2 * 0.6 each, less what the L strips cover: x > y + 0.6 at the left corner.
            Assert.Equal(2 * 0.36, PlanArea(front.AreaF), 6);
            // On this 45 degree surface z equals y, so every G and F point must lie on the roof
            // surface itself.
            Assert.All(front.AreaG.Cast<Poly3Ex>().Concat(front.AreaF.Cast<Poly3Ex>()).SelectMany(p => p.Contours.Cast<Poly3>()).SelectMany(c => c.Points),
                p => Assert.Equal(p.y, p.z, 6));
            // These edge types produce no H or K zone.
            Assert.Empty(front.AreaH);
            Assert.Empty(front.AreaK);
        }

        [Fact]
        public void KZoneFollowsTheNeighboursWidthAlongAnEdgeOfType2AndNoZoneBuildsH()
        {
            // Ridge edges of type 2 on both sides, hips of type 4 meeting them at both ends.
            BaseRoofShapeEx roof = HipRoof(1, 4, 2);

            // CreateWindZoneElements builds the zones here without the solid geometry being
            // constructed first.
            roof.CreateWindZoneElements();

            RoofWindZoneElement front = Zones(Creases(roof)[3]).Single();
            // The back crease's e/10 = 0.6 below the ridge (3,3)-(7,3), between the hips: (4 + 5.2) / 2 * 0.6.
            Assert.Equal(2.76, PlanArea(front.AreaK), 6);
            // Every K point lies between y = 2.4 and the ridge at y = 3, with 1e-9 allowed for
            // rounding.
            Assert.All(front.AreaK.Cast<Poly3Ex>().SelectMany(p => p.Contours.Cast<Poly3>()).SelectMany(c => c.Points), p => Assert.InRange(p.y, 2.4 - 1e-9, 3 + 1e-9));
            Assert.Empty(front.AreaL);
            Assert.All(Creases(roof).SelectMany(Zones), z => Assert.Empty(z.AreaH));
        }

        [Fact]
        public void VergeCreasesGetNoWindZoneAndACreaseWithoutSurfaceLosesItsZone()
        {
            BaseRoofShapeEx roof = HipRoof(1, 7, 0);
            BaseRoofCrease[] creases = Creases(roof);
            // The left crease is marked as a verge in its data before any zone is built.
            creases[2].CreaseProperties.Data.IsVerge = true;

            roof.CreateWindZoneElements();
            Assert.Empty(Zones(creases[2]));
            RoofWindZoneElement front = Zones(creases[3]).Single();

            // The engine hands no surface for the right crease any more.
            ((HandedCladding)roof.RoofCladdingBottom).Surfaces.Remove(creases[0].yw[0]);
            roof.AssignCladdingSurfacesToCreases(roof.FindChildren(typeof(BaseRoofCrease), true));
            roof.CreateWindZoneElements();

            Assert.Empty(Zones(creases[0]));
            // The front crease's zone is the same instance as before, so the rebuild did not
            // replace zones of creases whose surfaces stayed.
            Assert.Same(front, Zones(creases[3]).Single());
        }

        private static BaseRoofCrease[] Creases(BaseRoofShapeEx roof)
        {
            return roof.FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>().ToArray();
        }

        private static RoofWindZoneElement[] Zones(BaseRoofCrease crease)
        {
            return crease.FindChildren(typeof(RoofWindZoneElement), false).Cast<RoofWindZoneElement>().ToArray();
        }

        private static double PlanArea(Poly3ExList areas)
        {
            // Each zone polygon is turned into a Poly2Ex for its plan area and the areas are
            // summed, so an empty list gives 0.
            return areas.Cast<Poly3Ex>().Sum(p => new Poly2Ex(p).Area);
        }

        /// <summary>
        /// A hip roof over 10 x 6 at 45 degrees, ridge (3,3)-(7,3) at height 3, one surface per crease as the engine hands them:
        /// the eaves edges of <paramref name="eave"/>, hips of <paramref name="hip"/>, the ridge of <paramref name="ridge"/>.
        /// </summary>
        private static BaseRoofShapeEx HipRoof(int eave, int hip, int ridge)
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            // RoofWindZoneElement is registered as a base object type under "Roof" before any zone
            // is made.
            Application.RegisterBaseObjectType("Roof", typeof(RoofWindZoneElement), "Wind zone", false);
            // A plug-in loaded by another test (002's RoofConsEx) may have registered the defaults already.
            var windProps = Application.BaseProps.FindBaseProperties(typeof(RoofWindZoneElement), 0, typeof(RoofWindZoneProperties)) as RoofWindZoneProperties;
            // Whether the defaults are registered here or were registered earlier, they end up
            // Automatic, so every run starts from the same setting.
            if (windProps == null)
                Application.RegisterBasePropertiesObject(new RoofWindZoneProperties(typeof(RoofWindZoneElement), 0) { Automatic = true });
            else
                windProps.Automatic = true;
            Poly3 outline = new Poly3();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(0, 6, 0), new Vector3(10, 6, 0), new Vector3(10, 0, 0) })
                outline.Points.Add(p);
            BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, story, outline, new RoofShapeProperties());
            // Inserting the roof into the story's current foil gives it the sections and creases
            // found below.
            doc.Insert(roof, story.CurrentFoil);

            // Sections (and their creases) run right (10,0)-(10,6), back, left, front (0,0)-(10,0).
            BaseRoofCrease[] creases = roof.FindChildren(typeof(BaseRoofCrease), true).Cast<BaseRoofCrease>().ToArray();
            // Each point starts the edge to the next point, so the type list follows point order:
            // eaves first, then hip, ridge and hip for the four-point back and front.
            CyRoofSurface right = Surface(creases[0], new[] { V(10, 0, 0), V(10, 6, 0), V(7, 3, 3) }, new[] { eave, hip, hip });
            CyRoofSurface back = Surface(creases[1], new[] { V(10, 6, 0), V(0, 6, 0), V(3, 3, 3), V(7, 3, 3) }, new[] { eave, hip, ridge, hip });
            CyRoofSurface left = Surface(creases[2], new[] { V(0, 6, 0), V(0, 0, 0), V(3, 3, 3) }, new[] { eave, hip, hip });
            CyRoofSurface front = Surface(creases[3], new[] { V(0, 0, 0), V(10, 0, 0), V(7, 3, 3), V(3, 3, 3) }, new[] { eave, hip, ridge, hip });
            // Neighbours follow the same edge order: null across the eaves, then the surface
            // across each following edge. For the front, that means right across the first hip,
            // back across the ridge and left across the last hip.
            Neighbours(right, null, back, front);
            Neighbours(back, null, left, front, right);
            Neighbours(left, null, front, back);
            Neighbours(front, null, right, back, left);

            HandedCladding cladding = new HandedCladding();
            foreach (CyRoofSurface s in new[] { right, back, left, front })
                cladding.Surfaces.Add(s);
            // The cladding is set before the assignment, which reads the surfaces from it through
            // GetRoofPolygons.
            roof.RoofCladdingBottom = cladding;
            roof.AssignCladdingSurfacesToCreases(roof.FindChildren(typeof(BaseRoofCrease), true));
            return roof;
        }

        private static Vector3 V(double x, double y, double z)
        {
            return new Vector3(x, y, z);
        }

        private static CyRoofSurface Surface(BaseRoofCrease crease, Vector3[] points, int[] edgeTypes)
        {
            CyRoofSurface surface = new CyRoofSurface();
            for (int i = 0; i < points.Length; i++)
                surface.Add(new CyRoofEdge(points[i].x, points[i].y, points[i].z, new CyRoofEdgeInfo { TypeID = edgeTypes[i] }));
            // Each surface is added to its own CyRoofCrease, which refers to the data of the
            // matching document crease.
            new CyRoofCrease { CreaseDataReference = crease.CreaseProperties.Data }.AddSurface(surface);
            return surface;
        }

        private static void Neighbours(CyRoofSurface surface, params CyRoofSurface[] acrossEdges)
        {
            // Only as many edges as neighbours given are set, so the surface must have at least
            // that many points.
            for (int i = 0; i < acrossEdges.Length; i++)
                ((CyRoofEdge)surface.Points[i]).Info.NeighbourSurface = acrossEdges[i];
        }

        [Fact]
        public void DormerWallsOnItsSectionsGiveTheFrontLeftAndRightWallLayouts()
        {
            BaseDormerShape dormer = InsertedDormer();
            BaseRoofSection[] sections = dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().ToArray();
            foreach (BaseRoofSection section in sections)
                section.SectionProperties.Data.WallInfo.WallGuid = Guid.NewGuid();

            // Walls 0.2 thick whose inner faces lie on the front (2,0)-(5,0), left (2,1)-(2,0) and right (5,0)-(5,1) sections.
            BaseWall front = Wall(2, 0.1, 5, 0.1, 100), left = Wall(2.1, 1, 2.1, 0, 1), right = Wall(4.9, 0, 4.9, 1, 102);
            dormer.AssignWallLayouts(List(front, left, right));

            // Each side takes the very LayoutProps instance of its wall.
            Assert.Same(front.LayoutProps, dormer.FrontWallLayoutProps);
            Assert.Same(left.LayoutProps, dormer.LeftWallLayoutProps);
            Assert.Same(right.LayoutProps, dormer.RightWallLayoutProps);
            Assert.All(sections, s => Assert.Equal(Guid.Empty, s.SectionProperties.Data.WallInfo.WallGuid));
        }

        [Fact]
        public void DormerWallLayoutsComeFromWallsWhoseFaceLiesOnASectionOrThatASectionNames()
        {
            BaseDormerShape dormer = InsertedDormer();
            // A stored front layout is set on the dormer before the walls are offered.
            BaseLayoutProperties stored = new BaseLayoutProperties(typeof(BaseWall), 0);
            dormer.FrontWallLayoutProps = stored;
            Guid frontWall = Guid.NewGuid();
            // The first section names a wall GUID that no wall carries.
            dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().First().SectionProperties.Data.WallInfo.WallGuid = frontWall;

            // Centre line on the front section (its face 0.1 off), a wall beside the dormer, a sub type of no side.
            dormer.AssignWallLayouts(List(Wall(2, 0, 5, 0, 0), Wall(0, 3, 1, 3, 0), Wall(2.1, 1, 2.1, 0, 7)));

            // The stored front layout survives, since none of the offered walls has a face on the
            // front section.
            Assert.Same(stored, dormer.FrontWallLayoutProps);
            // No wall lies on the left section: it keeps the registered dormer wall layout (none where no part registers one).
            Assert.True(dormer.LeftWallLayoutProps == null || dormer.LeftWallLayoutProps.BaseObjectType == typeof(BaseDormerShape));

            // Without a stored layout, the right side takes the layout of the dormer's wall that its section names.
            BaseWall wall = Wall(4.9, 0, 4.9, 1, 2);
            // The wall becomes a child of the dormer before the last section names it by its
            // ObjectGuid.
            dormer.AddChildElement(wall, false);
            dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Last().SectionProperties.Data.WallInfo.WallGuid = wall.ObjectGuid;
            dormer.RoofsectionsSetParent();
            Assert.Same(wall.LayoutProps, dormer.RightWallLayoutProps);
            // The first section still names the GUID set earlier; this path leaves it unchanged.
            Assert.Equal(frontWall, dormer.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().First().SectionProperties.Data.WallInfo.WallGuid);
        }

        private static BaseDormerShape InsertedDormer()
        {
            Document doc = new Document();
            BStory story = new BStory(doc, null, new StoryProperties(), 0.0);
            Poly3 outline = new Poly3();
            outline.Points.Add(new Vector3(0, 0, 0));
            outline.Points.Add(new Vector3(0, 6, 0));
            outline.Points.Add(new Vector3(10, 6, 0));
            outline.Points.Add(new Vector3(10, 0, 0));
            BaseRoofShape roof = new BaseRoofShape(doc, story, outline, new RoofShapeProperties());
            doc.Insert(roof, story.CurrentFoil);
            // The dormer is placed on the last of the roof's sections.
            BaseRoofSection eaves = roof.FindChildren(typeof(BaseRoofSection), false).Cast<BaseRoofSection>().Last();

            // The dormer is 3 wide at local position (2, 0), so its front spans x = 2 to 5.
            DormerShapeProperties props = new DormerShapeProperties { LocalPosition = new Vector2(2, 0), Width = 3.0 };
            BaseDormerShape dormer = new BaseDormerShape(doc, eaves.SectionProperties.Data, false, new[] { props });
            RoofSectionList templates = new RoofSectionList();
            // Template reference edges are given in unit form, front (0,0)-(1,0), left (0,1)-(0,0)
            // and right (1,0)-(1,1), matching the sections (2,0)-(5,0), (2,1)-(2,0) and
            // (5,0)-(5,1) used by the first dormer test.
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 0, 0, 1, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(0, 1, 0, 0, 0, 0) });
            templates.Add(new IxreTia.Section { ReferenceEdge = new Line3(1, 0, 0, 1, 1, 0) });
            dormer.CreateShapeStructure(templates);
            dormer.InsertIntoRoof(eaves);
            dormer.UpdateTree(Document.UndoMode.Standard, null, false, false, false);
            return dormer;
        }

        private static BaseWall Wall(double x1, double y1, double x2, double y2, int layoutSubType)
        {
            // Every wall is 0.2 thick and gets a fresh BaseWall layout with the given sub type, so
            // each wall's LayoutProps is a distinct instance that Assert.Same can tell apart.
            return new BaseWall { CenterLine = new Line3(x1, y1, 0, x2, y2, 0), Thickness = 0.2, LayoutProps = new BaseLayoutProperties(typeof(BaseWall), layoutSubType) };
        }

        private static BaseObjectCollList List(params IBaseObject[] items)
        {
            BaseObjectCollList list = new BaseObjectCollList();
            foreach (IBaseObject item in items)
                list.Add(item);
            return list;
        }
    }
}
