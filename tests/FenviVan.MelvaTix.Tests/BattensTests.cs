using System.Collections.Generic;
using System.Linq;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class BattensTests
    {
        // Battens on a crease of a roof with one hip surface; a verge overhang given by its points is hung under the crease.
        private static BeamBattens HipCreaseBattens(params Vector3[] overhang)
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            // A hip surface, 4 wide at the eaves, 3 up the slope, 2 wide at the top.
            CyRoofSurface surface = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(3, 3, 0), new Vector3(1, 3, 0) })
                surface.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo { TypeID = 1 }));
            Crease data = new Crease
            {
                Pitch = 0.0, Overhang = 0.0, EavesBoard = new EavesBoard(),
                Battens = new Battens { CreateBattens = true, LathWidth = 0.03, LathHeight = 0.05, FirstLathingDistance = 0.3, LathingDistance = 1.0 }
            };
            RoofCreaseProperties creaseProps = new RoofCreaseProperties { Data = data };
            BaseRoofCrease crease = new BaseRoofCrease { CreaseProperties = creaseProps, CreaseBaseMatrix = new Matrix34(), roofSurfaces = new Poly3List { surface } };
            roof.AddChildElement(crease, false);
            BeamBattens battens = new BeamBattens(doc, new BaseNcBeamProperties(typeof(BeamBattens), eNcBeamTypes.FreeTimber, true));
            crease.AddChildElement(battens, false);
            if (overhang.Length == 3)
                crease.AddChildElement(new BaseRoofDragg(doc, new RoofDraggMainProperties { P1 = overhang[0], P2 = overhang[1], P3 = overhang[2] }), false);
            battens.ConstructSolidGeometry();
            return battens;
        }

        [Fact]
        public void BattensOfACreaseAreCutToItsRoofSurface()
        {
            BeamBattens battens = HipCreaseBattens();

            // The eaves batten over the whole eaves, then laths at 0.3, 1.3 and 2.3 up the slope (3.3 would
            // end above the ridge), each as long as the surface is wide there.
            RayXYZ[] rays = ((IEnumerable<Solid>)battens.Solids).Select(s => (RayXYZ)s.Tag).ToArray();
            Assert.Equal(new[] { 0.0, 0.3, 1.3, 2.3 }, rays.Select(r => System.Math.Round(r.Org.y, 6)));
            Assert.Equal(new[] { 4.0, 3.8, 4.0 - 2.6 / 3.0, 4.0 - 4.6 / 3.0 }.Select(l => System.Math.Round(l, 6)), rays.Select(r => System.Math.Round(r.Dir.Length, 6)));
            Assert.Equal(new[] { 0.0, 0.1, 1.3 / 3.0, 2.3 / 3.0 }.Select(x => System.Math.Round(x, 6)), rays.Select(r => System.Math.Round(r.Org.x, 6)));
        }

        [Fact]
        public void AnOverhangAboveTheFirstLathAddsNoSecondEavesBatten()
        {
            // The overhang lies 0.5 to 1 up the slope, above where laths below the eaves batten would start.
            BeamBattens battens = HipCreaseBattens(new Vector3(1, 0.5, 0), new Vector3(2, 0.5, 0), new Vector3(1, 1, 0));

            RayXYZ[] rays = ((IEnumerable<Solid>)battens.Solids).Select(s => (RayXYZ)s.Tag).ToArray();
            Assert.Equal(new[] { 0.0, 0.3, 1.3, 2.3 }, rays.Select(r => System.Math.Round(r.Org.y, 6)));
        }

        [Fact]
        public void LathsStopWhereTheyWouldEndAboveTheCreaseLength()
        {
            Battens battens = new Battens { FirstLathingDistance = 0.3, LathingDistance = 0.5 };
            battens.Compute(1.35);
            Poly2List sections = new Poly2List();
            battens.CreateLocal(0.03, 0.05, sections);
            // 1.3 + 0.05 ends exactly at the length and is laid; a zero lathing distance lays the eaves batten only.
            Assert.Equal(new[] { 0.0, 0.3, 0.8, 1.3 }, sections.Cast<Poly2>().Select(s => System.Math.Round(s.Points[0].x, 6)));
            battens.LathingDistance = 0.0;
            Poly2List eavesOnly = new Poly2List();
            battens.CreateLocal(0.03, 0.05, eavesOnly);
            Assert.Single(eavesOnly.Cast<Poly2>());
        }

        [Fact]
        public void RebuildingRemovesTheAutomaticRaftersFirstAndAVergeKeepsOnlyHandSetOnes()
        {
            Document doc = new Document();
            BaseRoofShape roof = new BaseRoofShape(doc, new BStory(doc, null, new StoryProperties(), 0.0), new RoofShapeProperties());
            BaseRoofCrease crease = RoofTimberTests.AddCrease(doc, roof);
            new RoofStructureAutomatic(roof).CreateRoofStructure();
            new RoofStructureAutomatic(roof).CreateRoofStructure();
            Assert.Equal(6, crease.FindChildren(typeof(BeamRafter), true).Count);

            // Turned into a verge, the crease keeps an area whose geometry was set by hand and loses the automatic one.
            BaseRoofSurface surface = crease.FindChildren(typeof(BaseRoofSurface), false).Cast<BaseRoofSurface>().Single();
            BaseBeamArea area = surface.Children.OfType<BaseBeamArea>().Single();
            area.DivideProperties.ManuelStatus |= (int)ComponentManuelFlags.geometrical;
            ((Crease)crease.CreaseProperties.Data).IsVerge = true;
            new RoofStructureAutomatic(roof).CreateRoofStructure();
            Assert.Same(area, surface.Children.OfType<BaseBeamArea>().Single());
            area.DivideProperties.ManuelStatus &= ~(int)ComponentManuelFlags.geometrical;
            new RoofStructureAutomatic(roof).CreateRoofStructure();
            Assert.Empty(surface.Children.OfType<BaseBeamArea>());
        }
    }
}
