/*
 * Tests the flat-roof wind zones on a 10 x 4 rectangular roof whose edges are all eaves. The first
 * test runs CalcAreaWidth, checks the widths it writes into the properties, and then draws a
 * hand-filled zone H into a 2D view. The second test attaches the zone to a flat roof and runs
 * CalcAreaWidth, CalcWindZone and CutSurfaces in that order. It then checks the areas and shape of
 * zones F and G.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Hatchures;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.FlatRoof;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace FenviVan.MelvaTix.Tests
{
    public class WindZoneTests
    {
        /// <summary>
        /// Builds the outline counterclockwise at z 0, from (0,0) through (b,0) and (b,d) to (0,d),
        /// and gives every edge the same type.
        /// </summary>
        private static CyRoofSurface Rectangle(double b, double d, int edgeType)
        {
            CyRoofSurface surface = new CyRoofSurface();
            foreach (Vector3 p in new[] { new Vector3(0, 0, 0), new Vector3(b, 0, 0), new Vector3(b, d, 0), new Vector3(0, d, 0) })
                surface.Add(new CyRoofEdge(p.x, p.y, p.z, new CyRoofEdgeInfo { TypeID = edgeType }));
            return surface;
        }

        [Fact]
        public void FlatRoofZonesUseEffectiveWidthAndAreDrawnWithZoneH()
        {
            Document doc = new Document();
            CyRoofSurface surface = Rectangle(10, 4, RoofEdgeInfoType.rfeEave);
            FlatRoofWindZoneProperties props = new FlatRoofWindZoneProperties { Automatic = true, MaxH = 3, CalcMethod = eWindZoneCalcMethod.eDIN1055 };
            FlatRoofWindZoneElement zone = new FlatRoofWindZoneElement(doc, props, surface);
            Poly3List floor = new Poly3List();
            floor.Add(new Poly3(surface));

            // The floor is the roof outline as a single polygon.
            zone.CalcAreaWidth(floor);

            // e = min(2h, b): the first edge runs along b = 10 with a depth of 4.
            Assert.Equal(10, props[0].Width_0, 6);
            // With MaxH 3, 2h is 6, so for 0° e = min(6, 10) = 6, and for 90°, across the depth,
            // min(6, 4) = 4.
            Assert.Equal(6, props[0].EffectWidth_0, 6);
            Assert.Equal(4, props[0].EffectWidth_90, 6);

            Poly3Ex areaH = new Poly3Ex();
            areaH.AddContour(new Poly3(surface));
            // AreaH is filled by hand here and not by CalcWindZone, so only the drawing is under
            // test.
            zone.AreaH.Add(areaH);
            ViewMan2D view = new ViewMan2D(doc);
            zone.Insert2DRep(view);
            // The expected area is 10 × 4 = 40, so the drawn objects for the zone must include the
            // whole outline as zone H.
            Assert.Contains(view.ObjectV2DDictionary[zone].OfType<V2DPolygon>(), polygon => Math.Abs(polygon.Poly.Area - 40) < 1e-6);
        }

        [Fact]
        public void FlatRoofZonesFAndGAreClippedFromTheRoofOutline()
        {
            Document doc = new Document();
            CyRoofSurface surface = Rectangle(10, 4, RoofEdgeInfoType.rfeEave);
            FlatRoofElement roof = new FlatRoofElement(doc, new RoofSurfaceProperties(), surface);
            FlatRoofWindZoneProperties props = new FlatRoofWindZoneProperties { Automatic = true, MaxH = 3, CalcMethod = eWindZoneCalcMethod.eDIN1055 };
            FlatRoofWindZoneElement zone = new FlatRoofWindZoneElement(doc, props, surface);
            roof.AddChildElement(zone, false);
            Poly3List floor = new Poly3List();
            floor.Add(new Poly3(surface));

            zone.CalcAreaWidth(floor);
            zone.CalcWindZone(floor);
            // The calls run in this order: first the widths, then the zones, then the clipping.
            zone.CutSurfaces();

            // Eave along b = 10, e = 4: a strip e/10 deep inside the roof; F the corners e/4 long, G between them. Each
            // corner gives up the triangle it shares with the zone strip of the eave around the corner (0.12).
            Poly2Ex g = new Poly2Ex(zone.AreaG[0]), f = new Poly2Ex(zone.AreaF[0]);
            // With e = 4 the strip is e/10 = 0.4 deep and F is e/4 = 1.0 long, so G = (10 - 2) ×
            // 0.4 = 3.2.
            Assert.Equal((10 - 2 * 1.0) * 0.4, g.Area, 6);
            // Each corner piece is 1.0 × 0.4 = 0.4 less 0.12, which gives 0.56 for both corners,
            // kept as two separate contours.
            Assert.Equal(2 * (1.0 * 0.4 - 0.12), f.Area, 6);
            Assert.Equal(2, f.ContourCount);
            // G stays within the strip along the eave at y 0, up to 0.4 deep, with a small
            // tolerance for rounding.
            Assert.All(zone.AreaG[0].Contours[0].Points, p => Assert.InRange(p.y, 0, 0.4 + 1e-9));
        }
    }
}
