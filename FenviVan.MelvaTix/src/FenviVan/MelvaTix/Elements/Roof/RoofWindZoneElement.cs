/*
 * Splits one roof surface into zone polygons named F, G, H, K and L, built as strips along the
 * surface's edges. The strip depths come from the effective widths in the element's wind
 * properties. ComputeSurfaces first fills the 2D surface lists in the XY plane, and may read
 * neighbouring wind zones across shared edges. ComputeAreas then resolves overlaps between those
 * lists, projects the result onto the roof plane as 3D areas and empties the surface lists.
 * ConstructSolidGeometry turns the areas into coloured solids, and GetVisualizationObject turns
 * the solids into a cached scene group. GetAreaName and the tooltip pick a zone by testing the
 * areas in the order F, G, L, K and fall back to H.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Tools.VisualSurfaceDectetion;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace FenviVan.MelvaTix.Elements.Roof
{
    /// <summary>
    /// Keeps zone geometry in two stages: the surface lists are XY intermediates that only
    /// ComputeSurfaces fills, and the area lists are the projected results read by solids, hit
    /// tests and tooltips. The calls must run in the order ComputeSurfaces, ComputeAreas,
    /// ConstructSolidGeometry, because each stage reads the previous one's output and ComputeAreas
    /// empties the surface lists.
    /// </summary>
    [Serializable()]
    public class RoofWindZoneElement : BaseRoofSurface, IAECTreeElement, ISerializable, ICloneable
    {
        /// <summary>
        /// Each value equals the k index that ConstructSolidGeometry passes to AddSolids for that
        /// zone: F 0, G 1, H 2, L 3 and K 4.
        /// </summary>
        public enum eAreaType
        {
            AreaF = 0,
            AreaG = 1,
            AreaH = 2,
            AreaL = 3,
            AreaK = 4,
        }
        enum eEdgeAreaTyp
        {
            F_onBegin = 0,
            F_onEnd = 1,
            F_onBeginEnd = 2,
        }

        /// <summary>
        /// Zone colours stored as solid tags: ConstructSolidGeometry gives Red to F, Orange to G,
        /// Yellow to H, CynBlau to K and Green to L, and GetVisualizationObject later copies the
        /// tag into the node material's base colour.
        /// </summary>
        static Color ColorRed = Color.FromArgb(255, 90, 0);
        static Color ColorOrange = Color.FromArgb(255, 216, 0);
        static Color ColorYellow = Color.FromArgb(255, 216, 0);
        static Color ColorGreen = Color.FromArgb(0, 255, 0);
        static Color ColorCynBlau = Color.FromArgb(58, 196, 255);

        /// <summary>
        /// The H areas are set only through this property. ComputeAreas fills F, G, K and L, and
        /// GetAreaName and the tooltip report H for any point that lies inside none of the other
        /// zones.
        /// </summary>
        public Brivelin.CyMath.Collections.Poly3ExList AreaH
        {
            get        {  return areaH;    }
            set        {  areaH = value;   }
        }
        public Brivelin.CyMath.Collections.Poly3ExList AreaG
        {
            get        {  return areaG;    }
            set        {  areaG = value;   }
        }
        public Brivelin.CyMath.Collections.Poly3ExList AreaF
        {
            get        {  return areaF;    }
            set        {  areaF = value;   }
        }
        public Brivelin.CyMath.Collections.Poly3ExList AreaL
        {
            get        {  return areaL;    }
            set        {  areaL = value;   }
        }
        public Brivelin.CyMath.Collections.Poly3ExList AreaK
        {
            get        {  return areaK;    }
            set        {  areaK = value;   }
        }

        /// <summary>
        /// These are 3D results in the roof plane, one Poly3Ex per visible piece, and a piece may
        /// carry hole contours. ClearAreas empties all five, and CreateSolids skips the hole
        /// contours when it builds solids.
        /// </summary>
        Poly3ExList areaH = new Poly3ExList();
        Poly3ExList areaG = new Poly3ExList();
        Poly3ExList areaF = new Poly3ExList();
        Poly3ExList areaL = new Poly3ExList();
        Poly3ExList areaK = new Poly3ExList();
        /// <summary>
        /// These are XY strips made by ComputeSurfaces and read by ComputeAreas, which clears them
        /// after handing them to the visible-surface pass, so they are empty between computations.
        /// </summary>
        private List<Poly2Ex> surfaceH = new List<Poly2Ex>();
        List<Poly2Ex> surfaceG = new List<Poly2Ex>();
        List<Poly2Ex> surfaceF = new List<Poly2Ex>();
        List<Poly2Ex> surfaceL = new List<Poly2Ex>();
        List<Poly2Ex> surfaceK = new List<Poly2Ex>();

        /****************************************************************
        *     RoofWindZoneElement()
        *****************************************************************
        *
        *****************************************************************/
        public RoofWindZoneElement(Document doc,
                         RoofWindZoneProperties props,
                         CyRoofSurface surPoly):
              base(doc, props, surPoly)
        {
            // WindProperties may still be null here; CreateVisuMaterials checks for that and then
            // leaves the material list untouched.
            CreateVisuMaterials();
        }

        /****************************************************************
        *     RoofWindZoneElement()
        *****************************************************************
        *
        *****************************************************************/
        public RoofWindZoneElement(RoofWindZoneElement src)
            :base(src)
        {
            // Only the area lists are cloned. The surface lists get fresh empty instances from
            // their initializers, so a copy must run ComputeSurfaces again before ComputeAreas can
            // rebuild anything.
            areaH = src.areaH.Clone() as Poly3ExList;
            areaG = src.areaG.Clone() as Poly3ExList;
            areaF = src.areaF.Clone() as Poly3ExList;
            areaL = src.areaL.Clone() as Poly3ExList;
            areaK = src.areaK.Clone() as Poly3ExList;
        }

        /****************************************************************
        *     RoofWindZoneElement()
        *****************************************************************
        *
        *****************************************************************/
        public RoofWindZoneElement(SerializationInfo info,
                        StreamingContext context) :
           base(info, context)
        {
        }

        /****************************************************************
        *     GetObjectData()
        *****************************************************************
        *
        *****************************************************************/
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only base state goes into the stream. The deserializing constructor does not restore
            // the area or surface lists either, so a loaded element starts with empty zones until
            // they are recomputed.
            base.GetObjectData(info, context);
        }

        /****************************************************************
        *     Clone()
        *****************************************************************
        *
        *****************************************************************/
        public override object Clone()
        {
            RoofWindZoneElement clone = new RoofWindZoneElement(this);
            // The copy constructor keeps the source's object guid, so Clone gives the copy a new
            // one. Without it the copy would share identity with the original in lookups by key.
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        public override object CloneUndo()
        {
            // Undo copies go through the base CloneWithChildren instead of the copy constructor,
            // and the as cast yields null if that call returns another type.
            return CloneWithChildren(null, true, null, true) as RoofWindZoneElement;
        }

        /// <summary>
        /// Areas and surfaces are cleared separately because ComputeAreas must empty the areas
        /// while still reading the surfaces that ComputeSurfaces produced.
        /// </summary>
        internal void ClearAreas()
        {
            areaF.Clear();
            areaG.Clear();
            areaH.Clear();
            areaL.Clear();
            areaK.Clear();
        }

        internal void ClearSurfaces()
        {
            surfaceF.Clear();
            surfaceG.Clear();
            surfaceH.Clear();
            surfaceL.Clear();
            surfaceK.Clear();
        }
        /// <summary>
        /// The effective width is the smaller of twice the height and the width. Example:
        /// topLevel_h 5 and width_b 12 give min(10, 12) = 10; with width_b 8 the result is 8.
        /// </summary>
        public static double CalcEffectWidth(double topLevel_h, double width_b)
        {
            return Math.Min(topLevel_h * 2.0, width_b);
        }
        internal void UpdateLocalCoordSys(Poly3List cBoundry)
        {
            // Any exception is swallowed. A failure after the new Poly2 is assigned leaves
            // LocalCoordSys with fewer than three points, and the width fields are left unchanged.
            try
            {
                var crease = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                // Without a parent section there is no reference edge, so the properties are left
                // exactly as they were.
                if (crease == null)
                    return;
                var refEdge = crease.SectionProperties.Data.ReferenceEdge;
                // matDir maps world points into a frame aligned with the reference edge, and
                // matInvDir maps local points back, so the bounding box below is measured along
                // and across that edge.
                var matDir = Matrix34.FromTwoPointsInvers(refEdge.p1, refEdge.p2);
                var matInvDir = Matrix34.Invert(matDir);
                var prop = WindProperties;
                // Starting at the opposite extremes lets the first boundary point set both
                // corners. An empty boundary would leave the extremes in place.
                Vector2 ptMin = new Vector2(double.MaxValue, double.MaxValue);
                Vector2 ptMax = new Vector2(double.MinValue, double.MinValue);
                // Lokales System erzeugen
                foreach (Poly3 edge in cBoundry)
                {
                    foreach (Vector3 vtx in edge.Points)
                    {
                        // Only the local x and y of each vertex are used; height does not affect
                        // the box.
                        var lPt = matDir.MultPointUV(vtx);
                        ptMin.x = Math.Min(lPt.x, ptMin.x);
                        ptMin.y = Math.Min(lPt.y, ptMin.y);
                        ptMax.x = Math.Max(lPt.x, ptMax.x);
                        ptMax.y = Math.Max(lPt.y, ptMax.y);
                    }
                }

                var h = 0.0; // Sonderfall beachten
                // The three points are the min corner, the corner along local x and the opposite
                // corner, mapped back to world. Together they give the origin, the x direction and
                // the y extent of the zone frame.
                prop.LocalCoordSys = new Poly2();
                var lCA = matInvDir.MultPointUV(ptMin.x, ptMin.y - h, 0.0);
                var lCB = matInvDir.MultPointUV(ptMax.x, ptMin.y - h, 0.0);
                var lCC = matInvDir.MultPointUV(ptMax.x, ptMax.y - h, 0.0);
                prop.LocalCoordSys.AddPoint(lCA);
                prop.LocalCoordSys.AddPoint(lCB);
                prop.LocalCoordSys.AddPoint(lCC);
                // Widths are only derived when Automatic is set. Example: a local box 12 by 8 with
                // MaxH 5 gives Width_0 12, Width_90 8, EffectWidth_0 min(10, 12) = 10 and
                // EffectWidth_90 min(10, 8) = 8.
                if (prop.Automatic)
                {
                    prop.Width_0 = ptMax.x - ptMin.x;
                    prop.Width_90 = ptMax.y - ptMin.y;
                    prop.EffectWidth_0 = CalcEffectWidth(prop.MaxH, prop.Width_0);
                    prop.EffectWidth_90 = CalcEffectWidth(prop.MaxH, prop.Width_90);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports whether the ray pierces any polygon of the given zone list. It stops at the
        /// first hit, and any exception reads as no hit, so the tooltip then falls through to the
        /// next zone.
        /// </summary>
        private bool IsHitByRay(Brivelin.CyMath.Collections.Poly3ExList areas, Ray ray)
        {
            bool hit = false;
            try
            {
                foreach (Poly3Ex area in areas)
                {
                    // Each area is tested in its own plane, so the areas of one list need not be
                    // coplanar.
                    var plane = area.GetPolygonPlane();
                    var inter = plane.Intersection(ray);
                    if (inter != null && inter.IsIntersecting)
                    {
                        // The hit point and the area are both moved into the plane's local frame,
                        // where the z values are about zero. That is what allows a 2D inside test
                        // on the x and y values alone.
                        var invMat = plane.CreateInverseMatrix();
                        var pos3 = new Vector3(inter.Intersection3);
                        pos3.Transform(invMat);
                        var pos2 = new Vector2(pos3);
                        var localArea = area.Clone() as Poly3Ex;
                        localArea.Transform(invMat);
                        var localArea2 = new Poly2Ex(localArea);
                        var inside = false;
                        // Any contour counts, hole contours included, so a point inside a hole
                        // contour is treated as a hit.
                        foreach (Poly2 contour in localArea2.Contours)
                        {
                            if (contour.IsPointInside(pos2))
                            {
                                inside = true;
                                break;
                            }
                        }
                        if (inside)
                        {
                            hit = true;
                            break;
                        }
                    }
                }
                return hit;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Does the same inside test as IsHitByRay without a ray: it calls the 3D contour test
        /// directly on the given point, and the first contour that contains the point ends the
        /// search.
        /// </summary>
        private bool ContainsPoint(Brivelin.CyMath.Collections.Poly3ExList areas, Vector3 point)
        {
            bool inside = false;
            try
            {
                foreach (Poly3Ex area in areas)
                {
                    foreach (Poly3 contour in area.Contours)
                    {
                        if (contour.IsPointInside(point))
                        {
                            inside = true;
                            break;
                        }
                    }
                    if (inside)
                    {
                        break;
                    }
                }
                return inside;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a plan position to a zone letter. It returns null outside the roof surface and
        /// otherwise tests F, G, L and K in that order, so a point covered by two zones gets the
        /// earlier letter.
        /// </summary>
        internal string GetAreaName(Vector2 pos)
        {
            Vector3 posInPlane = new Vector3(pos);
            // The two flags are passed to the library inside test as they stand; their meaning is
            // defined there.
            if (!((Poly3)RoofSurface).IsPointInside(posInPlane, true, false))
            {
                return null;
            }
            if (ContainsPoint(areaF, posInPlane))
            {
                return "F";
            }
            if (ContainsPoint(areaG, posInPlane))
            {
                return "G";
            }
            if (ContainsPoint(areaL, posInPlane))
            {
                return "L";
            }
            if (ContainsPoint(areaK, posInPlane))
            {
                return "K";
            }
            // No H polygons are tested. H is whatever remains inside the surface after the other
            // four checks fail.
            return "H";
        }
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            return base.GetToolTipInfo();
        }
        public override string GetToolTipInfoObjectText()
        {
            // A hit test needs both a geometric view and its form to convert the cursor position;
            // without either, the base text is returned.
            ViewMapGeo viewMap = Brivelin.CyCore.Application.ActiveViewMap as ViewMapGeo;
            if (viewMap == null)
            {
                return base.GetToolTipInfoObjectText();
            }
            Form form = Brivelin.CyCore.Application.ActiveViewMap.ViewForm as Form;
            if (form == null)
            {
                return base.GetToolTipInfoObjectText();
            }
            // The screen cursor is converted to form client pixels, then to a world point, and
            // then to the view ray through that point.
            Point pt = Cursor.Position;
            pt = form.PointToClient(pt);
            Vector3 posWC = viewMap.DCtoWC(pt);
            Ray vr = viewMap.GetViewRay(posWC);

            string area = ResourceHelper.GetString("strRoofWindZone");
            string sPitch = "";
            BaseRoofCrease seg = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (seg != null)
            {
                // Pitch is stored in radians. Example: 0.5236 rad × 180 / π ≈ 30.0002, rounded to
                // 30.00.
                double alpha = seg.CreaseProperties.Data.Pitch * 180.0 / Math.PI;
                alpha = Math.Round(alpha, 2);
                // Produces two spaces, the pitch label, then the value right-aligned in six
                // characters with two decimals, e.g. " 30.00 °".
                sPitch = string.Format("  {0}{1,6:F2} °", ResourceHelper.GetString("strRoofPitch"), alpha);
            }
            // Zones are tried in the same order as GetAreaName: F, G, L, K, then H as the
            // fallback.
            if (IsHitByRay(areaF, vr))
            {
                return area + " F" + sPitch;
            }
            if (IsHitByRay(areaG, vr))
            {
                return area + " G" + sPitch;
            }
            if (IsHitByRay(areaL, vr))
            {
                return area + " L" + sPitch;
            }
            if (IsHitByRay(areaK, vr))
            {
                return area + " K" + sPitch;
            }
            return area + " H" + sPitch;
        }

        /// <summary>
        /// Returns the span of all area vertices projected onto the given line, as a new segment on
        /// that line.
        /// </summary>
        internal Line2 GetExtentAlongLine(Poly3ExList areas, Line2 line)
        {
            try
            {
                Vector3 lp1 = new Vector3(line.p1);
                Vector3 lp2 = new Vector3(line.p2);
                var a1d = double.MaxValue;
                var a2d = double.MinValue;
                foreach (Poly3Ex area in areas)
                {
                    foreach (Poly3 contour in area.Contours)
                    {
                        foreach (Vector3 pt in contour.Points)
                        {
                            // Each vertex is reduced to its perpendicular-foot parameter on the
                            // line, and the smallest and largest parameters bound the extent.
                            var lambda = Vector3.GetLambdaPlumb(lp1, lp2, pt);
                            a1d = Math.Min(a1d, lambda);
                            a2d = Math.Max(a2d, lambda);
                        }
                    }
                }
                // The extent is rebuilt from p1 along the line's direction scaled by the two
                // parameters, so the returned segment keeps the line's orientation.
                Vector2 v1 = line.GetDirection(true);
                var a2 = new Line2(line.p1 + v1 * a1d, line.p1 + v1 * a2d);
                // A span shorter than 0.001, such as one from a single vertex, returns a copy of
                // the input line instead, as does any exception.
                if (a2.Length < 0.001)
                {
                    return new Line2(line);
                }
                return a2;
            }
            catch
            {
                return new Line2(line);
            }
        }
         
        /// <summary>
        /// Rebuilds the five surface lists from the roof surface's edges. It works in two passes:
        /// the first stores a strip depth per edge, and the second cuts the strips, because corner
        /// trims need the depths of neighbouring edges.
        /// </summary>
        internal void ComputeSurfaces(Poly3List cBoundry)
        {
            try
            {
                // Clearing first means every early return below leaves empty zones rather than
                // stale ones.
                ClearAreas();
                ClearSurfaces();

                BaseRoofCrease seg = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (seg == null)
                    return;

                var section = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (section == null)
                    return;
                // roofShape may stay null only when the section sits under a FlatRoofElement; it
                // is then handed on as null to the neighbour lookups.
                var roofShape = section.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                if (roofShape == null)
                {
                    if (section.FindParent(typeof(FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement)) as FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement == null)
                        return;
                }

                var prop = WindProperties;
                // The clip range is half the diagonal of the zone box. Example: Width_0 12 and
                // Width_90 8 give √(144 + 64) / 2 ≈ 7.21, and strips are extended by that much
                // past each edge end before clipping.
                double fClipRange = Math.Sqrt(prop.Width_0 * prop.Width_0 + prop.Width_90 * prop.Width_90) * 0.5;

                // Holes of the roof surface are collected as XY contours and handed to the strip
                // methods as their cSurf argument.
                Poly2Ex holes = new Poly2Ex();
                if (RoofSurface.Holes != null && RoofSurface.Holes.Count > 0)
                {
                    foreach (CyRoofSurface hole in RoofSurface.Holes)
                    {
                        holes.AddContour(new Poly2((Poly3)hole, AxisType.Z));
                    }
                }

                BaseObjectCollList creases = null;
                RayXYZArray edges = RoofSurface.GetEdges(true);
                int index = 0;
                // widths[i] holds the depth for the i-th edge. ComputeEdgeStrips later looks up
                // widths by the index of an edge's start point in the surface, so the edge order
                // must match the point order.
                double[] widths = new double[edges.Rays.Count + 1];
                foreach (RayXYZ ray in edges.Rays)
                {
                    CyRoofEdgeInfo info = (ray.Tag as CyRoofEdge).Info;
                    double width = 0.0;
                    // Depth rules by edge type id. Example: EffectWidth_90 8 gives 0.8 for type 4,
                    // and EffectWidth_0 10 gives 1.0 for types 1 and 3. Types 6 and 7 take the
                    // sine-based width and type 2 the cosine-based width of the neighbour, and any
                    // other id stays 0.
                    switch (info.TypeID)
                    {
                        case 4:
                            width = prop.EffectWidth_90 / 10.0;
                            break;
                        case 3:
                        case 1:
                            width = prop.EffectWidth_0 / 10.0;
                            break;
                        case 7:
                        case 6:
                            width = CalcNeighbourWidthSin(roofShape, section, seg, creases, ray, info, holes, fClipRange);
                            break;
                        case 2:
                            width = CalcNeighbourWidthCos(roofShape, section, seg, creases, ray, info, holes, fClipRange);
                            break;
                    }
                    widths[index] = width;
                    index++;
                }

                // The second pass reads the same edge order, so index again matches the slot
                // filled in the first pass.
                index = 0;
                foreach (RayXYZ ray in edges.Rays)
                {
                    CyRoofEdgeInfo info = (ray.Tag as CyRoofEdge).Info;
                    switch (info.TypeID)
                    {
                        case 4:
                            {
                                // Both ends are cut by a quarter of EffectWidth_90, e.g. 8 / 4 =
                                // 2.0. An end that meets a type-2 edge within 1e-06 gets cut 0,
                                // which ComputeEdgeStrips turns into "no F piece at this end".
                                double earlyCut = prop.EffectWidth_90 / 4.0;
                                double laterCut = prop.EffectWidth_90 / 4.0;
                                if (RoofSurface.FindEdge(2, ray.Org, 1e-06) != null)
                                {
                                    earlyCut = 0.0;
                                }
                                if (RoofSurface.FindEdge(2, ray.End, 1e-06) != null)
                                {
                                    laterCut = 0.0;
                                }
                                ComputeEdgeStrips(widths, index, earlyCut, laterCut, fClipRange, holes, ray, RoofSurface, surfaceG, surfaceF);
                            }
                            break;
                        case 3:
                        case 1:
                            // Types 1 and 3 use the overload whose cut is widths[index] × 10 / 4,
                            // which equals EffectWidth_0 / 4; for example 10 gives 2.5 at both
                            // ends.
                            ComputeEdgeStrips(widths, index, fClipRange, holes, ray, RoofSurface, surfaceG, surfaceF);
                            break;
                        case 7:
                        case 6:
                            // L and K strips use zero cuts, so ComputeEdgeStrips puts each whole
                            // strip into surfaceL or surfaceK without a middle part.
                            AddSurfaceL(widths, index, ray, info, holes, fClipRange);
                            break;
                        case 2:
                            AddSurfaceK(widths, index, ray, info, holes, fClipRange);
                            break;
                    }
                    index++;
                }
            }
            catch
            {
                // Any failure empties the area lists. The surface lists keep whatever was added
                // before the exception.
                ClearAreas();
            }
        } // (Poly3List cBoundry)

        /// <summary>
        /// Adds L strips along edge r1 with a depth taken from the neighbouring wind zone across
        /// that edge. The depth is the neighbour's EffectWidth_0 / 10 scaled by |sin| of the edge's
        /// angle in this section's reference frame, with zero cuts so the whole strip lands in
        /// surfaceL.
        /// </summary>
        private void AddNeighbourSurfaceL(BaseRoofShape cBaseRoofShape, BaseRoofSection section, BaseRoofCrease seg,
                BaseObjectCollList list, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            var sibling = GetSiblingWindZone(cBaseRoofShape, seg, list, r1, e1);
            if (sibling != null)
            {
                // Benachbarte Wind-Zone
                var crease = sibling.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease == null)
                    return;
                // The first wind zone under the neighbour's crease supplies the properties; this
                // need not be the sibling that was matched by edge.
                var children = crease.FindChildren(typeof(RoofWindZoneElement), false);
                if (children != null && children.Count > 0)
                {
                    var zone = children[0] as RoofWindZoneElement;
                    if (!(crease.FindParent(typeof(BaseRoofSection)) is BaseRoofSection))
                        return;
                    // The angle is measured in this element's section frame, not the neighbour's,
                    // even though the neighbour's width is used.
                    var refEdge = section.SectionProperties.Data.ReferenceEdge;
                    var matDir = Matrix34.FromTwoPointsInvers(refEdge.p1, refEdge.p2);
                    // Dachschnittlinie holen
                    Vector3 v1 = matDir.MultNormal(r1.Dir);
                    // A direction with near-zero length in that frame (under 0.001) adds no strip.
                    if (v1.Length > 0.001)
                    {
                        var hAngle = Math.Atan2(v1.y, v1.x);
                        double cut = 0.0;
                        // Example: EffectWidth_0 10 and an edge at 30° give 1.0 × |sin 30°| = 0.5;
                        // an edge at 90° gives the full 1.0.
                        double widthClip = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Sin(hAngle));
                        ComputeNeighbourStrips(zone.WindProperties, widthClip, cut, cut, fClipRange, p2, r1, RoofSurface, null, surfaceL);
                    }
                }
            }
        }
        /// <summary>
        /// Uses this surface's own depth from widths[k]; the zero cuts send the whole strip to
        /// surfaceL.
        /// </summary>
        private void AddSurfaceL(double[] widths, int k, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            double correct = 0.0;
            ComputeEdgeStrips(widths, k, correct, correct, fClipRange, p2, r1, RoofSurface, null, surfaceL);
        }
        /// <summary>
        /// Gives the L depth for ComputeSurfaces' first pass with the same rule as
        /// AddNeighbourSurfaceL. It returns 0 when there is no sibling, no crease, no zone or a
        /// degenerate direction, and a zero depth makes the strip only the thin band behind the
        /// edge.
        /// </summary>
        private double CalcNeighbourWidthSin(BaseRoofShape cBaseRoofShape, BaseRoofSection section, BaseRoofCrease seg, 
                BaseObjectCollList list, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            double ret = 0.0;
            var sibling = GetSiblingWindZone(cBaseRoofShape, seg, list, r1, e1);
            if (sibling != null)
            {
                // Benachbarte Wind-Zone
                var crease = sibling.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease == null)
                    return 0.0;
                var children = crease.FindChildren(typeof(RoofWindZoneElement),false);
                if (children != null && children.Count > 0)
                {
                    var zone = children[0] as RoofWindZoneElement;
                    if (!(crease.FindParent(typeof(BaseRoofSection)) is BaseRoofSection))
                        return 0.0;
                    var refEdge = section.SectionProperties.Data.ReferenceEdge;
                    var matDir = Matrix34.FromTwoPointsInvers(refEdge.p1, refEdge.p2);
                    // Dachschnittlinie holen
                    Vector3 v1 = matDir.MultNormal(r1.Dir);
                    if (v1.Length > 0.001)
                    {
                        var hAngle = Math.Atan2(v1.y, v1.x);
                        // Example: a neighbour EffectWidth_0 of 10 and an edge direction at 45° in
                        // the reference frame give 1.0 × 0.7071 ≈ 0.71.
                        ret = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Sin(hAngle));
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Adds K strips along r1 from the neighbour across it, using the neighbour's type-2 edge
        /// at one end of r1. When both ends of that edge touch type-4 edges of this surface,
        /// nothing is added; otherwise the depth is the larger cosine-scaled neighbour width at its
        /// two ends.
        /// </summary>
        private void AddNeighbourSurfaceK(BaseRoofShape cBaseRoofShape, BaseRoofSection section, BaseRoofCrease seg, 
                BaseObjectCollList list, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            var sibling = GetSiblingWindZone(cBaseRoofShape, seg, list, r1, e1);
            if (sibling != null)
            {
                var crease = sibling.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease == null)
                    return;
                var crease0 = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (crease0 == null)
                    return;
                var children = crease.FindChildren(typeof(RoofWindZoneElement),false);
                if (children != null && children.Count > 0)
                {
                    var zone = children[0] as RoofWindZoneElement;
                    // The sibling must have a type-2 edge within 0.001 of r1's origin or end. If
                    // neither is found, roofE0 stays null and the next line throws.
                    var roofE0 = sibling.RoofSurface.FindEdge(2, r1.Org, 0.001);
                    if (roofE0 == null)
                    {
                        roofE0 = sibling.RoofSurface.FindEdge(2, r1.End, 0.001);
                    }
                    var r0 = new RayXYZ(true, roofE0, roofE0.NextEdge);
                    bool topOrg = RoofSurface.FindEdge(4, r0.Org, 1e-06) != null;
                    bool topEnd = RoofSurface.FindEdge(4, r0.End, 1e-06) != null;
                    // The non-short-circuit & evaluates both lookups; strips are made unless both
                    // ends of r0 touch type-4 edges.
                    if (!(topOrg & topEnd))
                    {
                        var neigbourOrgE0 = sibling.RoofSurface.FindEdge(roofE0, r0.Org, 1e-05);
                        var neigbourEndE0 = sibling.RoofSurface.FindEdge(roofE0, r0.End, 1e-05);
                        double fHoneigbourCorrectOrgE0 = 0.0;
                        double fHoneigbourCorrectEndE0 = 0.0;
                        // Angles here are measured in the neighbour section's reference frame,
                        // unlike the L case.
                        var refEdge = crease0.SectionProperties.Data.ReferenceEdge;
                        var matDir = Matrix34.FromTwoPointsInvers(refEdge.p1, refEdge.p2);

                        if (neigbourOrgE0 != null && neigbourOrgE0.NextEdge != null)
                        {
                            Vector3 vDir0 = (Vector3)neigbourOrgE0.NextEdge - (Vector3)neigbourOrgE0;
                            // Dachschnittlinie holen
                            Vector2 v1 = new Vector2(matDir.MultNormal(vDir0));
                            if (v1.Length > 0.001)
                            {
                                var hAngle = Math.Atan2(v1.y, v1.x);
                                // Cosine scaling: an adjacent edge at 0° keeps the full
                                // EffectWidth_0 / 10, e.g. 1.0, and one at 60° gives 0.5.
                                fHoneigbourCorrectOrgE0 = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Cos(hAngle));
                            }
                        }
                        if (neigbourEndE0 != null && neigbourEndE0.NextEdge != null)
                        {
                            Vector3 vDir0 = (Vector3)neigbourEndE0.NextEdge - (Vector3)neigbourEndE0;
                            // Dachschnittlinie holen
                            Vector2 v1 = new Vector2(matDir.MultNormal(vDir0));
                            if (v1.Length > 0.001)
                            {
                                var hAngle = Math.Atan2(v1.y, v1.x);
                                fHoneigbourCorrectEndE0 = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Cos(hAngle));
                            }
                        }
                        // The larger of the two end corrections becomes the strip depth, so the
                        // deeper end decides.
                        double fHoneigbourCorrect = Math.Max(fHoneigbourCorrectOrgE0, fHoneigbourCorrectEndE0);
                        var fCorrect = 0.0;
                        ComputeInnerNeighbourStrips(WindProperties, fHoneigbourCorrect, fCorrect, fCorrect, fClipRange, p2, r1, RoofSurface, null, surfaceK);
                    }
                }
            }
        }
        /// <summary>
        /// Uses this surface's own depth with zero cuts, so the whole strip goes to surfaceK.
        /// </summary>
        private void AddSurfaceK(double[] widths, int k, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            double correct = 0.0;
            ComputeEdgeStrips(widths, k, correct, correct, fClipRange, p2, r1, RoofSurface, null, surfaceK);
        }
        /// <summary>
        /// Gives the K depth for ComputeSurfaces' first pass. If the neighbour's type-2 edge
        /// touches a type-4 edge of this surface at either end, the full EffectWidth_0 / 10 is
        /// used; otherwise the larger cosine-scaled value from the neighbour's adjacent edges. It
        /// returns 0 when no neighbour zone is found.
        /// </summary>
        private double CalcNeighbourWidthCos(BaseRoofShape cBaseRoofShape, BaseRoofSection section, BaseRoofCrease seg, 
                BaseObjectCollList list, RayXYZ r1, CyRoofEdgeInfo e1, Poly2Ex p2, double fClipRange)
        {
            double ret = 0.0;
            var sibling = GetSiblingWindZone(cBaseRoofShape, seg, list, r1, e1);
            if (sibling != null)
            {
                // Benachbarte Wind-Zone
                var crease = sibling.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease == null)
                    return 0.0;
                var crease0 = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (crease0 == null)
                    return 0.0;
                var children = crease.FindChildren(typeof(RoofWindZoneElement),false);
                if (children != null && children.Count > 0)
                {
                    var zone = children[0] as RoofWindZoneElement;
                    // As in AddNeighbourSurfaceK, a missing type-2 edge at both ends of r1 makes
                    // the dereference below throw, and ComputeSurfaces' catch then clears the
                    // areas.
                    var roofE0 = sibling.RoofSurface.FindEdge(2, r1.Org, 0.001);
                    if (roofE0 == null)
                    {
                        roofE0 = sibling.RoofSurface.FindEdge(2, r1.End, 0.001);
                    }
                    var r0 = new RayXYZ(true, roofE0, roofE0.NextEdge);
                    bool topOrg = RoofSurface.FindEdge(4, r0.Org, 1e-06) != null;
                    bool topEnd = RoofSurface.FindEdge(4, r0.End, 1e-06) != null;
                    // Here one touching end is enough (|), whereas AddNeighbourSurfaceK skips only
                    // when both ends touch.
                    if (topOrg | topEnd)
                    {
                        ret = zone.WindProperties.EffectWidth_0 / 10.0;
                    }
                    else 
                    {
                        var neigbourOrgE0 = sibling.RoofSurface.FindEdge(roofE0, r0.Org, 1e-05);
                        var neigbourEndE0 = sibling.RoofSurface.FindEdge(roofE0, r0.End, 1e-05);
                        double fHoneigbourCorrectOrgE0 = 0.0;
                        double fHoneigbourCorrectEndE0 = 0.0;
                        var refEdge = crease0.SectionProperties.Data.ReferenceEdge;
                        var matDir = Matrix34.FromTwoPointsInvers(refEdge.p1, refEdge.p2);
                        if (neigbourOrgE0 != null && neigbourOrgE0.NextEdge != null)
                        {
                            Vector3 vDir0 = (Vector3)neigbourOrgE0.NextEdge - (Vector3)neigbourOrgE0;
                            // Dachschnittlinie holen
                            Vector2 v1 = new Vector2(matDir.MultNormal(vDir0));
                            if (v1.Length > 0.001)
                            {
                                var hAngle = Math.Atan2(v1.y, v1.x);
                                fHoneigbourCorrectOrgE0 = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Cos(hAngle));
                            }
                        }
                        if (neigbourEndE0 != null && neigbourEndE0.NextEdge != null)
                        {
                            Vector3 vDir0 = (Vector3)neigbourEndE0.NextEdge - (Vector3)neigbourEndE0;
                            // Dachschnittlinie holen
                            Vector2 v1 = new Vector2(matDir.MultNormal(vDir0));
                            if (v1.Length > 0.001)
                            {
                                var hAngle = Math.Atan2(v1.y, v1.x);
                                fHoneigbourCorrectEndE0 = zone.WindProperties.EffectWidth_0 / 10.0 * Math.Abs(Math.Cos(hAngle));
                            }
                        }
                        ret = Math.Max(fHoneigbourCorrectOrgE0, fHoneigbourCorrectEndE0);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Finds the wind zone on the other side of edge r. It resolves the neighbour crease from
        /// the edge info, looks it up by guid and returns the first zone under it whose outline has
        /// the same edge running in the opposite direction. Any failure returns null.
        /// </summary>
        private static RoofWindZoneElement GetSiblingWindZone(BaseRoofShape shape, BaseRoofCrease crease, BaseObjectCollList list, RayXYZ r, CyRoofEdgeInfo info)
        {
            try
            {
                // The neighbour's crease data must be of the IxreTia Crease type; any other type
                // gives null and thus no neighbour.
                var neighbourCrease = info.NeighbourSurface.Crease.CreaseDataReference as FenviVan.MelvaTix.IxreTia.Crease;
                if (neighbourCrease == null)
                    return null;
                var guid = neighbourCrease.BaseObjectReference;
                // When no list is given, all creases under the shape are searched. The found list
                // is local to this call and is not handed back, so the next call searches again.
                if (list == null)
                {
                    list = ((AECElement)shape).FindChildren(typeof(BaseRoofCrease), true);
                }
                var foundCrease = list.GetByKey(guid) as BaseRoofCrease;
                if (foundCrease == null)
                    return null;
                var children = foundCrease.FindChildren(typeof(RoofWindZoneElement), false);
                var orgR = r.Org;
                var endR = r.End;
                foreach (IBaseObject iObj in children)
                {
                    RoofWindZoneElement zone = (RoofWindZoneElement)iObj;
                    Poly3 zoneSurface = zone.RoofSurface;
                    // Example: a zone edge from vertex i to vertex j matches when r.Org lies
                    // within 0.001 of vertex j and r.End within 0.001 of vertex i, that is, when
                    // both polygons share the edge with opposite directions.
                    for (int i = 0; i < zoneSurface.Points.Count; ++i)
                    {
                        int j = (i + 1) % zoneSurface.Points.Count;
                        Vector3 v1p = zoneSurface.Points[i];
                        Vector3 v2p = zoneSurface.Points[j];
                        if(orgR.GetDistanceTo(v2p) < 0.001 && endR.GetDistanceTo(v1p) < 0.001)
                        {
                            return zone;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the corner trim from two lines that meet at the corner. Each line is moved
        /// sideways by its own correction, and the quad spans from the true corner to the corner of
        /// the two moved lines. The flag startAtCorner sets which point is the start, and so which side the
        /// quad lies on. Lines that do not meet give an empty polygon, and nothing is trimmed.
        /// </summary>
        private static Poly2 ClipQuad(Line2 line1, double correct1, Line2 line2, double correct2, double relWidth, bool startAtCorner)
        {
            // Any exception gives an empty polygon, which callers treat as nothing to subtract.
            try
            {
                // Bilde parallele 
                Line2 line1Correct = line1.CreateParallel(correct1);
                Line2 line2Correct = line2.CreateParallel(correct2);

                // Both the original pair and the moved pair of lines must cross; parallel lines
                // leave the strip untouched.
                IntersectionResult inter = line1.Intersection(line2);
                IntersectionResult inter2 = line1Correct.Intersection(line2Correct);
                if(!inter.IsIntersecting)
                {
                    return new Poly2();                    
                }
                if (!inter2.IsIntersecting)
                {
                    return new Poly2();
                }
                // relWidth lengthens the quad past both corner points along their joining line,
                // and the quad is not shifted sideways.
                if (startAtCorner)
                {
                    return ClipQuad(inter.Intersection2, inter2.Intersection2, relWidth, 0.0);
                }
                return ClipQuad(inter2.Intersection2, inter.Intersection2, relWidth, 0.0);
            }
            catch
            {
                return new Poly2();
            }
        }

        /// <summary>
        /// Builds a rectangle on the left side of org to end, extended by relWidth at both ends,
        /// relWidth deep and shifted left by extendWidth. Example: org (0,0), end (2,0), relWidth 1
        /// and extendWidth 0 give (-1,0), (3,0), (3,1), (-1,1).
        /// </summary>
        private static Poly2 ClipQuad(Vector2 org, Vector2 end, double relWidth, double extendWidth)
        {
            Poly2 ret = new Poly2();
            Vector2 dir = end - org;
            double dist = dir.Length;
            const double cDiv = 0.00001;
            // Points closer than 1e-05 give no direction, so an empty polygon is returned and
            // nothing is subtracted.
            if (dist < cDiv)
            {
                return ret;
            }
            dir = dir * (1.0 / dist);
            // The normal is the direction turned 90° to the left, so the quad always lies left of
            // org to end; swapping org and end moves it to the other side.
            Vector2 dirNormal = new Vector2(-dir.y, dir.x);
            org = org - dir * relWidth;
            end = end + dir * relWidth;
            org = org + dirNormal * extendWidth;
            end = end + dirNormal * extendWidth;
            ret.AddPoint(new Vector2(org));
            ret.AddPoint(new Vector2(end));
            ret.AddPoint(end + dirNormal * relWidth);
            ret.AddPoint(org + dirNormal * relWidth);
            ret.Closed = true;
            return ret;
        }

        /// <summary>
        /// Makes the strip along edge r1 with depth widths[k], trims its corners against
        /// neighbouring strips of the same edge group, and splits it into a middle part between the
        /// cuts and end parts. The middle part goes to middleSurfaces and the end parts to
        /// endSurfaces, and a null list receives nothing.
        /// </summary>
        private static void ComputeEdgeStrips(double[] widths, int k, double earlyCut, double laterCut, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            // The surface is flattened onto XY, and all strip work happens in that plane.
            Poly2 rect = new Poly2((Poly3)srcSurf, AxisType.Z);

            var edge = r1.Tag as CyRoofEdge;
            Vector2 dir = new Vector2(r1.Dir.x, r1.Dir.y);
            double dirL = dir.Length;
            const double cDiv = 0.00001;
            if (dirL < cDiv)
            {
                return;
            }
            dir = dir * (1.0 / dirL);
            Vector2 dirNormal = new Vector2(-dir.y, dir.x);
            // The band reaches effectWidth past each end of the edge, from 0.01 behind it to k2 on
            // its left side. Example: edge (0,0) to (10,0), effectWidth 7.21, k2 1.0 gives corners
            // (-7.21,-0.01), (17.21,-0.01), (17.21,1), (-7.21,1). Clipping to the surface then
            // removes the overhang.
            Vector2 movA = dir * effectWidth;
            Vector2 orgM = new Vector2(r1.Org.x, r1.Org.y) - movA;
            Vector2 endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) + movA;
            double k2 = widths[k];
            var toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.01);
            toClips.AddPoint(endM - dirNormal * 0.01);
            toClips.AddPoint(endM + dirNormal * (k2));
            toClips.AddPoint(orgM + dirNormal * (k2));
            toClips.Closed = true;

            Poly2ExList strips = new Poly2ExList();
            Poly2List intersectPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, rect, toClips);
            if (intersectPoly != null && intersectPoly.Count > 0)
            {
                Vector2 org = new Vector2(r1.Org.x, r1.Org.y);
                Vector2 end = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y);
                // A concave outline can split the band. Only the piece that has the edge itself as
                // a side is kept, in either direction, and if none has, no strip is made.
                if (intersectPoly.Count > 1)
                {
                    Poly2 quad = null;
                    foreach (Poly2 iPoly in intersectPoly)
                    {
                        for (int i = 0; i < iPoly.Points.Count; ++i)
                        {
                            int j = (i + 1) % iPoly.Points.Count;
                            if (org.NearEqual(iPoly.Points[i]) && end.NearEqual(iPoly.Points[j]) ||
                                org.NearEqual(iPoly.Points[j]) && end.NearEqual(iPoly.Points[i]))
                            {
                                quad = iPoly;
                                break;
                            }
                        }
                        if (quad != null)
                        {
                            break;
                        }
                    }
                    intersectPoly = new Poly2List();
                    if (quad != null)
                    {
                        intersectPoly.Add(quad);
                    }
                }
                foreach (Poly2 iPoly in intersectPoly)
                {
                    //   Prüfe die Begrenzungen
                    var e0 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.Org, 1e-05);

                    if (e0 != null && IsSameEdgeGroup(edge, e0))
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE0 = new Vector2(e0.x, e0.y);
                        var correctDir = sLine.GetDistanceTo(pointOfE0);

                        if (correctDir < -0.0001 || correctDir > 0.0001)
                        {
                            var correctLine = new Line2(pointOfE0, org);
                            var idxOfEPoint = ((Poly3)srcSurf).Points.IndexOf(e0);
                            // The trim quad is the corner between the two strips' inner lines,
                            // each moved by its own edge's depth taken from widths by vertex
                            // index. The quad is subtracted only when the difference leaves
                            // exactly one polygon, so a trim that would split the strip is
                            // skipped.
                            var correct1 = widths[idxOfEPoint];
                            var e00 = r1.Tag as CyRoofEdge;
                            var idxOfE00Point = ((Poly3)srcSurf).Points.IndexOf(e00);
                            var correct2 = widths[idxOfE00Point];
                            Poly2 cutRayQuad = ClipQuad(correctLine, correct1, sLine, correct2, effectWidth, false);
                            if (iPoly.IsValid && cutRayQuad.IsValid)
                            {
                                Poly2List polyL = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                                if (polyL != null && polyL.Count == 1)
                                {
                                    iPoly.CopyValuesFrom(polyL[0]);
                                    iPoly.RemoveDuplicates();
                                }
                            }
                        }
                    }
                    // End corner: e1 is the edge found at r1.End and e2 is the point after it; the
                    // same test and trim are repeated with the flag flipped so the quad lands on
                    // the correct side.
                    var e1 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.End, 1e-05);
                    CyRoofEdge e2 = null;
                    if (e1 != null)
                    {
                        e2 = e1.NextEdge;
                    }
                    if (e2 != null && IsSameEdgeGroup(edge, e1))
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE2 = new Vector2(e2.x, e2.y);
                        var correctDir = sLine.GetDistanceTo(pointOfE2);

                        if (correctDir < -0.0001 || correctDir > 0.0001)
                        {
                            var e22 = r1.Tag as CyRoofEdge;
                            var idxOfEPoint = ((Poly3)srcSurf).Points.IndexOf(e22);
                            var correct1 = widths[idxOfEPoint];
                            var correctLine = new Line2(end, pointOfE2);
                            var idxOfE2Point = ((Poly3)srcSurf).Points.IndexOf(e1);
                            var correct2 = widths[idxOfE2Point];
                            Poly2 cutRayQuad = ClipQuad(sLine, correct1, correctLine, correct2, effectWidth, true);
                            Poly2List polyEPoint = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                            if (polyEPoint != null && polyEPoint.Count == 1)
                            {
                                iPoly.CopyValuesFrom(polyEPoint[0]);
                                iPoly.RemoveDuplicates();
                            }
                        }
                    }

                    var polusur = new Poly2Ex(iPoly.Clone() as Poly2);
                    strips.Add(polusur);
                }
            }
            #region Effektive Breiten abziehen
            // A strip is not split when the cuts use up the edge or both are about zero; it goes
            // whole to endSurfaces. Example: an edge 4 long with cuts 2.5 each gives 4 − 5 <
            // 0.001, so the whole strip becomes F.
            if (dirL - earlyCut - laterCut < 0.001 || earlyCut < 0.0001 && laterCut < 0.0001)
            {
                if (endSurfaces != null)
                {
                    foreach (Poly2Ex iPoly in strips)
                    {
                        endSurfaces.Add(iPoly);
                    }
                }
                return;
            }
            // A zero cut becomes −effectWidth, which pushes the middle rectangle past that end, so
            // the difference below leaves no end piece there.
            if (earlyCut < 0.0001)
            {
                earlyCut = -effectWidth;
            }
            if (laterCut < 0.0001)
            {
                laterCut = -effectWidth;
            }
            // Example: an edge 10 long with cuts 2.5 spans the middle rectangle from 2.5 to 7.5,
            // so the pieces 0–2.5 and 7.5–10 fall to endSurfaces. The depth of k2 + 1 and the 0.02
            // behind the edge make it cover the full strip thickness.
            movA = (dir * earlyCut);
            orgM = new Vector2(r1.Org.x, r1.Org.y) + movA;
            movA = (dir * laterCut);
            endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) - movA;

            toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.02);
            toClips.AddPoint(endM - dirNormal * 0.02);
            toClips.AddPoint(endM + dirNormal * (k2 + 1.0));
            toClips.AddPoint(orgM + dirNormal * (k2 + 1.0));
            toClips.Closed = true;

            // Intersection gives the middle part and difference gives the end parts; results
            // without contours are dropped.
            foreach (Poly2Ex iPoly in strips)
            {
                if (middleSurfaces != null)
                {
                    var s2 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, iPoly, new Poly2Ex(toClips));
                    if (s2 != null)
                    {
                        if (s2.Contours.Count > 0)
                        {
                            s2.RemoveUnnecessaryPoints();
                            middleSurfaces.Add(s2);
                        }
                    }
                }
                if (endSurfaces != null)
                {
                    var s1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, new Poly2Ex(toClips));
                    if (s1 != null)
                    {
                        if (s1.Contours.Count > 0)
                        {
                            s1.RemoveUnnecessaryPoints();
                            endSurfaces.Add(s1);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Puts types 1, 3 and 4 in one group and 2, 6, 7 and 8 in the other. The result is false
        /// only across the two groups, so a type outside both, e.g. 1 against 5, still counts as
        /// the same group. Example: 1 against 6 gives false.
        /// </summary>
        private static bool IsSameEdgeGroup(CyRoofEdge edge, CyRoofEdge other)
        {
            bool ret = true;
            switch (edge.Info.TypeID)
            {
                case 1:
                case 3:
                case 4:
                    switch (other.Info.TypeID)
                    {
                        case 2:
                        case 6:
                        case 7:
                        case 8:
                            ret = false;
                            break;
                    }
                    break;
                case 2:
                case 6:
                case 7:
                case 8:
                    switch (other.Info.TypeID)
                    {
                        case 1:
                        case 3:
                        case 4:
                            ret = false;
                            break;
                    }
                    break;
            }
            return ret;
        }

        private static void ComputeEdgeStrips(double[] widths, int k, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            // The cut is widths[k] × 10 / 4, a quarter of the width that was divided by ten.
            // Example: widths[k] 1.0 gives a cut of 2.5 at both ends.
            double cut = widths[k] * 10.0 / 4.0;
            ComputeEdgeStrips(widths, k, cut, cut, effectWidth, cSurf, r1, srcSurf, middleSurfaces, endSurfaces);
        }

        /// <summary>
        /// Works like ComputeEdgeStrips with a fixed depth widthClip. The corner trims always apply
        /// when the adjacent point is off the edge line, with no group check, and their depths come
        /// from p0.GetHoneyCombCorrect by edge type instead of the widths array.
        /// </summary>
        private static void ComputeNeighbourStrips(RoofWindZoneProperties p0, double widthClip, double earlyCut, double laterCut, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            Poly2 rect = new Poly2((Poly3)srcSurf, AxisType.Z);
            Vector2 dir = new Vector2(r1.Dir.x, r1.Dir.y);
            double dirL = dir.Length;
            const double cDiv = 0.00001;
            if (dirL < cDiv)
            {
                return;
            }
            dir = dir * (1.0 / dirL);
            Vector2 dirNormal = new Vector2(-dir.y, dir.x);
            Vector2 movA = dir * effectWidth;
            Vector2 orgM = new Vector2(r1.Org.x, r1.Org.y) - movA;
            Vector2 endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) + movA;
            Poly2 toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.01);
            toClips.AddPoint(endM - dirNormal * 0.01);
            toClips.AddPoint(endM + dirNormal * (widthClip));
            toClips.AddPoint(orgM + dirNormal * (widthClip));
            toClips.Closed = true;

            Poly2ExList polyUnion = new Poly2ExList();
            Poly2List intersectPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, rect, toClips);
            if (intersectPoly != null && intersectPoly.Count > 0)
            {
                Vector2 org = new Vector2(r1.Org.x, r1.Org.y);
                Vector2 end = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y);
                if (intersectPoly.Count > 1)
                {
                    Poly2 quad = null;
                    foreach (Poly2 iPoly in intersectPoly)
                    {
                        for (int i = 0; i < iPoly.Points.Count; ++i)
                        {
                            int j = (i + 1) % iPoly.Points.Count;
                            if (org.NearEqual(iPoly.Points[i]) && end.NearEqual(iPoly.Points[j]) ||
                                org.NearEqual(iPoly.Points[j]) && end.NearEqual(iPoly.Points[i]))
                            {
                                quad = iPoly;
                                break;
                            }
                        }
                        if (quad != null)
                        {
                            break;
                        }
                    }
                    intersectPoly = new Poly2List();
                    if (quad != null)
                    {
                        intersectPoly.Add(quad);
                    }
                }
                foreach (Poly2 iPoly in intersectPoly)
                {
                    var e0 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.Org, 1e-05);

                    if (e0 != null)
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE0 = new Vector2(e0.x, e0.y);
                        var correctDir = sLine.GetDistanceTo(pointOfE0);
                        if (correctDir < -0.0001 || correctDir > 0.0001)
                        {
                            var correctLine = new Line2(pointOfE0, org);
                            // Trim depths depend only on the edge type ids looked up in p0, not on
                            // the neighbours' computed strip depths.
                            double correct1 = p0.GetHoneyCombCorrect(e0.Info.TypeID);
                            var e00 = r1.Tag as CyRoofEdge;
                            double correct2 = p0.GetHoneyCombCorrect(e00.Info.TypeID);
                            Poly2 cutRayQuad = ClipQuad(correctLine, correct1, sLine, correct2, effectWidth, false);

                            Poly2List polyL = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                            if (polyL != null && polyL.Count == 1)
                            {
                                iPoly.CopyValuesFrom(polyL[0]);
                                iPoly.RemoveDuplicates();
                            }
                        }
                    }

                    var e1 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.End, 1e-05);
                    CyRoofEdge e2 = null;
                    if (e1 != null)
                    {
                        e2 = e1.NextEdge;
                    }
                    if (e2 != null)
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE2 = new Vector2(e2.x, e2.y);
                        var correctDir = sLine.GetDistanceTo(pointOfE2);
                        if (correctDir < -0.0001 || correctDir > 0.0001)
                        {
                            var e22 = r1.Tag as CyRoofEdge;
                            double correct1 = p0.GetHoneyCombCorrect(e22.Info.TypeID);
                            var correctLine = new Line2(end, pointOfE2);
                            double correct2 = p0.GetHoneyCombCorrect(e1.Info.TypeID);
                            Poly2 cutRayQuad = ClipQuad(sLine, correct1, correctLine, correct2, effectWidth, true);
                            Poly2List inter0 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                            if (inter0 != null && inter0.Count == 1)
                            {
                                iPoly.CopyValuesFrom(inter0[0]);
                                iPoly.RemoveDuplicates();
                            }
                        }
                    }

                    var polusur = new Poly2Ex(iPoly.Clone() as Poly2);
                    polyUnion.Add(polusur);
                }
            }
            #region Effektive Breiten abziehen
            // Same split rule as ComputeEdgeStrips: cuts that are too long or about zero send
            // every strip whole to endSurfaces.
            if (dirL - earlyCut - laterCut < 0.001 || earlyCut < 0.0001 && laterCut < 0.0001)
            {
                if (endSurfaces != null)
                {
                    foreach (Poly2Ex iPoly in polyUnion)
                    {
                        endSurfaces.Add(iPoly);
                    }
                }
                return;
            }
            if (earlyCut < 0.0001)
            {
                earlyCut = -effectWidth;
            }
            if (laterCut < 0.0001)
            {
                laterCut = -effectWidth;
            }
            movA = (dir * earlyCut);
            orgM = new Vector2(r1.Org.x, r1.Org.y) + movA;
            movA = (dir * laterCut);
            endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) - movA;

            toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.02);
            toClips.AddPoint(endM - dirNormal * 0.02);
            toClips.AddPoint(endM + dirNormal * (widthClip + 1.0));
            toClips.AddPoint(orgM + dirNormal * (widthClip + 1.0));
            toClips.Closed = true;

            foreach (Poly2Ex iPoly in polyUnion)
            {
                if (middleSurfaces != null)
                {
                    var s2 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, iPoly, new Poly2Ex(toClips));
                    if (s2 != null)
                    {
                        if (s2.Contours.Count > 0)
                        {
                            s2.RemoveUnnecessaryPoints();
                            middleSurfaces.Add(s2);
                        }
                    }
                }
                if (endSurfaces != null)
                {
                    var s1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, new Poly2Ex(toClips));
                    if (s1 != null)
                    {
                        if (s1.Contours.Count > 0)
                        {
                            s1.RemoveUnnecessaryPoints();
                            endSurfaces.Add(s1);
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Derives the cut and the depth from one width. Example: widthOld 10 gives cuts of 2.5 and
        /// a strip depth of 1.0.
        /// </summary>
        private static void ComputeNeighbourStrips(RoofWindZoneProperties p0, double widthOld, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            double width = widthOld / 4.0;
            double widthClip = widthOld / 10.0;
            ComputeNeighbourStrips(p0, widthClip, width, width, effectWidth, cSurf, r1, srcSurf, middleSurfaces, endSurfaces);
        }
        /// <summary>
        /// Works like ComputeNeighbourStrips, but a corner is trimmed only when the adjacent point
        /// lies on the negative side of the edge line. The trim is a plain offset rectangle built
        /// by the Vector2 ClipQuad.
        /// </summary>
        private static void ComputeInnerNeighbourStrips(RoofWindZoneProperties p0, double widthClip, double earlyCut, double laterCut, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            Poly2 rect = new Poly2((Poly3)srcSurf, AxisType.Z);
            Vector2 dir = new Vector2(r1.Dir.x, r1.Dir.y);
            double dirL = dir.Length;
            const double cDiv = 0.00001;
            if (dirL < cDiv)
            {
                return;
            }
            dir = dir * (1.0 / dirL);
            Vector2 dirNormal = new Vector2(-dir.y, dir.x);
            Vector2 movA = dir * effectWidth;
            Vector2 orgM = new Vector2(r1.Org.x, r1.Org.y) - movA;
            Vector2 endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) + movA;
            Poly2 toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.01);
            toClips.AddPoint(endM - dirNormal * 0.01);
            toClips.AddPoint(endM + dirNormal * (widthClip));
            toClips.AddPoint(orgM + dirNormal * (widthClip));
            toClips.Closed = true;

            Poly2ExList polyUnion = new Poly2ExList();
            Poly2List intersectPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, rect, toClips);
            if (intersectPoly != null && intersectPoly.Count > 0)
            {
                Vector2 org = new Vector2(r1.Org.x, r1.Org.y);
                Vector2 end = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y);
                if (intersectPoly.Count > 1)
                {
                    Poly2 quad = null;
                    foreach (Poly2 iPoly in intersectPoly)
                    {
                        for (int i = 0; i < iPoly.Points.Count; ++i)
                        {
                            int j = (i + 1) % iPoly.Points.Count;
                            if (org.NearEqual(iPoly.Points[i]) && end.NearEqual(iPoly.Points[j]) ||
                                org.NearEqual(iPoly.Points[j]) && end.NearEqual(iPoly.Points[i]))
                            {
                                quad = iPoly;
                                break;
                            }
                        }
                        if (quad != null)
                        {
                            break;
                        }
                    }
                    intersectPoly = new Poly2List();
                    if (quad != null)
                    {
                        intersectPoly.Add(quad);
                    }
                }
                foreach (Poly2 iPoly in intersectPoly)
                {
                    var e0 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.Org, 1e-05);

                    if (e0 != null)
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE0 = new Vector2(e0.x, e0.y);
                        // Only the negative distance sign triggers a trim; a point more than 1e-04
                        // to the other side leaves the corner as it is.
                        if (sLine.GetDistanceTo(pointOfE0) < -0.0001)
                        {
                            // A type-8 neighbour makes the whole method return, so this edge adds
                            // nothing to either list, including strips already collected.
                            if (e0.Info.TypeID == 8) // Unbehandelt bleiben
                            {
                                return;
                            }

                            // Nachbarpunkt e0
                            var e0P = new Vector2(pointOfE0);
                            var edgeVtx = new Vector2(org);
                            // The rectangle runs from the neighbour point to the corner, extended
                            // by effectWidth at both ends and shifted left by the type's honeycomb
                            // correction.
                            var cutRayQuad = ClipQuad(e0P, edgeVtx, effectWidth, p0.GetHoneyCombCorrect(e0.Info.TypeID));

                            Poly2List polyL = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                            if (polyL != null && polyL.Count == 1)
                            {
                                iPoly.CopyValuesFrom(polyL[0]);
                            }
                        }
                    }

                    var e1 = srcSurf.FindEdge(r1.Tag as CyRoofEdge, r1.End, 1e-05);
                    CyRoofEdge e2 = null;
                    if (e1 != null)
                    {
                        e2 = e1.NextEdge;
                    }
                    if (e2 != null)
                    {
                        var sLine = new Line2(org, end);
                        var pointOfE2 = new Vector2(e2.x, e2.y);
                        if (sLine.GetDistanceTo(pointOfE2) < -0.0001)
                        {
                            if (e1.Info.TypeID == 8) // Unbehandelt bleiben
                            {
                                return;
                            }

                            var edgeVtx2 = new Vector2(end);
                            var e2P = new Vector2(pointOfE2);
                            var cutRayQuad = ClipQuad(edgeVtx2, e2P, effectWidth, p0.GetHoneyCombCorrect(e1.Info.TypeID));

                            Poly2List inter0 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, cutRayQuad);
                            if (inter0 != null && inter0.Count == 1)
                            {
                                iPoly.CopyValuesFrom(inter0[0]);
                            }
                        }
                    }

                    var polusur = new Poly2Ex(iPoly.Clone() as Poly2);
                    polyUnion.Add(polusur);
                }
            }
            #region Effektive Breiten abziehen
            if (dirL - earlyCut - laterCut < 0.001 || earlyCut < 0.0001 && laterCut < 0.0001)
            {
                if (endSurfaces != null)
                {
                    foreach (Poly2Ex iPoly in polyUnion)
                    {
                        endSurfaces.Add(iPoly);
                    }
                }
                return;
            }
            if (earlyCut < 0.0001)
            {
                earlyCut = -effectWidth;
            }
            if (laterCut < 0.0001)
            {
                laterCut = -effectWidth;
            }
            movA = (dir * earlyCut);
            orgM = new Vector2(r1.Org.x, r1.Org.y) + movA;
            movA = (dir * laterCut);
            endM = new Vector2(r1.Org.x + r1.Dir.x, r1.Org.y + r1.Dir.y) - movA;

            toClips = new Poly2();
            toClips.AddPoint(orgM - dirNormal * 0.02);
            toClips.AddPoint(endM - dirNormal * 0.02);
            toClips.AddPoint(endM + dirNormal * (widthClip + 1.0));
            toClips.AddPoint(orgM + dirNormal * (widthClip + 1.0));
            toClips.Closed = true;

            // Unlike the other strip methods, results here go into the lists without
            // RemoveUnnecessaryPoints.
            foreach (Poly2Ex iPoly in polyUnion)
            {
                if (middleSurfaces != null)
                {
                    var s2 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, iPoly, new Poly2Ex(toClips));
                    if (s2 != null)
                    {
                        if (s2.Contours.Count > 0)
                        {
                            middleSurfaces.Add(s2);
                        }
                    }
                }
                if (endSurfaces != null)
                {
                    var s1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, iPoly, new Poly2Ex(toClips));
                    if (s1 != null)
                    {
                        if (s1.Contours.Count > 0)
                        {
                            endSurfaces.Add(s1);
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Example: widthOld 10 gives cuts of 2.5 and a strip depth of 1.0, as in the
        /// ComputeNeighbourStrips overload.
        /// </summary>
        private static void ComputeInnerNeighbourStrips(RoofWindZoneProperties p0, double widthOld, double effectWidth, Poly2Ex cSurf, RayXYZ r1, CyRoofSurface srcSurf, List<Poly2Ex> middleSurfaces, List<Poly2Ex> endSurfaces)
        {
            double width = widthOld / 4.0;
            double widthClip = widthOld / 10.0;
            ComputeInnerNeighbourStrips(p0, widthClip, width, width, effectWidth, cSurf, r1, srcSurf, middleSurfaces, endSurfaces);
        }
        /// <summary>
        /// Lifts every contour of a 2D region onto the plane point by point with the library's
        /// piercing call, so the hole structure is kept contour by contour.
        /// </summary>
        private static Poly3Ex ProjectToPlane(PlanePN plane, Poly2Ex srcSurface)
        {
            Poly3Ex ret = new Poly3Ex();
            foreach (Poly2 iContour in srcSurface.Contours)
            {
                ret.AddContour(ProjectToPlane(plane, iContour));
            }
            return ret;
        }
        private static Poly3 ProjectToPlane(PlanePN plane, Poly2 contour)
        {
            var ret = new Poly3();
            foreach (Vector2 iPoint in contour.Points)
            {
                Vector3 lP = Vector3.PiercingVertialWidthPlane(new Vector3(iPoint), plane.Point, plane.Normal);
                ret.Points.Add(lP);
            }
            return ret;
 
        }
        /// <summary>
        /// A null list adds nothing; every other region is projected and appended to main.
        /// </summary>
        private static void ProjectSurfaces(PlanePN plane, List<Poly2Ex> surfaceA, Poly3ExList main)
        {
            if (surfaceA!=null)
            {
                foreach (var iSurface in surfaceA)
                {
                    Poly3Ex poly = ProjectToPlane(plane, iSurface);
                    main.Add(poly);
                }
            }
        }

        /// <summary>
        /// Turns the surface lists into 3D areas. It builds the roof plane, lets the
        /// visible-surface pass resolve overlaps between the zone lists, and projects each visible
        /// piece back into the list it came from. On failure the areas are emptied.
        /// </summary>
        internal void ComputeAreas(double fZOffset)
        {
            try
            {
                ClearAreas();

                Matrix34 plumbM = null;
                // With a crease the plane comes from the crease matrix; otherwise from the
                // section's reference edge, which needs a parent section. Both are combined with a
                // translation of fZOffset along z.
                if(RoofSurface.Crease != null)
                {
                    // Dachfläche ist Teil einer Kante
                    plumbM = RoofSurface.Crease.ComputeMatrix();
                    plumbM = plumbM * Matrix34.Translation(0.0, 0.0, fZOffset);
                }
                else
                {
                    var refEdge = (FindParent(typeof(BaseRoofSection)) as BaseRoofSection).SectionProperties.Data.ReferenceEdge;
                    plumbM = Matrix34.FromTwoPoints(refEdge.p1, refEdge.p2);
                    plumbM = plumbM * Matrix34.Translation(0.0, 0.0, fZOffset);
                }
                // The plane passes through the matrix origin, and its normal is the matrix's z
                // axis left unnormalized.
                var plane = new PlanePN(plumbM.Origin, plumbM.MultNormalNotNormalize(new Vector3(0,0,1)));
                
                // For rung surfaces the normal is replaced by the surface polygon's own normal
                // when that is valid (length above 0.0001), while the plane point is kept.
                if (RoofSurface.IsRung)
                {
                    // Dachfläche ist gestaffelt
                    Plane polyPlane = ((Poly3)RoofSurface).GetPolygonPlane();
                    if(polyPlane != null && polyPlane.Normal.Length > 0.0001) 
                    {
                        plane.Normal.CopyValuesFrom(polyPlane.Normal);
                    }
                }

                var vsu = new VisibleSurfaceDetectionCpp();
                double fKLDistance = -10.0;
                double fFGDistance = -9.0;
                double fHDistance = -8.0;
                double fFDistance = -7.0;
                // Each zone list is entered with its own distance value, −10 for F, −9 for G, −8
                // for L and −7 for K; the visible-surface pass orders the overlapping regions by
                // these values.
                vsu.AddFace(surfaceF, fKLDistance, areaF);
                vsu.AddFace(surfaceG, fFGDistance, areaG);
                vsu.AddFace(surfaceK, fFDistance, areaK);
                vsu.AddFace(surfaceL, fHDistance, areaL);
                // The surface lists are emptied before Compute runs, so a second ComputeAreas
                // without a new ComputeSurfaces finds nothing.
                ClearSurfaces();
                foreach (VisibleSurface s in vsu.Compute())
                {
                    // Each visible piece carries the area list given to AddFace as its parent,
                    // which routes it back to the right zone; pieces without contours are dropped.
                    Poly3ExList result = s.ParentObject as Poly3ExList;
                    if (result != null)
                    {
                        if (s.Conturs.ContourCount > 0)
                        {
                            Poly2Ex poly = new Poly2Ex(s.Conturs);
                            result.Add(ProjectToPlane(plane, poly));
                        }
                    }
                }
            }
            catch
            {
                ClearAreas();
            }
        }

        public override void DoMutation()
        {
        }

        /// <summary>
        /// Builds a thin closed solid from one contour: the contour as one face and its reversed
        /// copy as the other. Fewer than three points, or any exception, gives null.
        /// </summary>
        internal Solid CreateSolid(Poly3 cSurf, Color cColor, int k)
        {
            try
            {
                if (cSurf.Points.Count < 3)
                {
                    return null;
                }
                var solid = new Solid();
                var poly = new Poly3List();
                AECRoofElement.AddFacePoly(poly, cSurf);
                var clone = new Poly3(cSurf);
                clone.Points.Reverse();
                AECRoofElement.AddFacePoly(poly, clone);
                solid.Construct(poly, k);
                // The tag holds the zone colour for GetVisualizationObject, and the texture matrix
                // is cleared so no texture mapping applies.
                solid.Tag = cColor;
                solid.TextureMatrixInverted = null;
                return solid;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Only outer contours become solids; hole contours are skipped, so a hole is not cut out
        /// of its outer solid.
        /// </summary>
        internal List<Solid> CreateSolids(Poly3Ex cSurface, Color cColor, int k)
        {
            List<Solid> hollow = new List<Solid>();
            for (int i = 0; i < cSurface.ContourCount; ++i)
            {
                if (!cSurface.ContourIsHole(i))
                {
                    var o = CreateSolid(cSurface.Contours[i], cColor, k);
                    if (o != null)
                    {
                        hollow.Add(o);
                    }
                }
            }
            return hollow;
        }
        internal void AddSolids(Poly3ExList cSurface, Color cColor, int k)
        {
            foreach (Poly3Ex solid in cSurface)
            {
                var s1 = CreateSolids(solid, cColor, k);
                foreach (var iSolid in s1)
                {
                    solids.Add(iSolid);
                }
            }
        }
        /// <summary>
        /// Rebuilds the solids from the five area lists. It disposes any cached scene first so
        /// GetVisualizationObject builds a new one, and passes each zone its colour and eAreaType
        /// index. Exceptions are swallowed, leaving whatever solids were added.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                if (visualizationObject != null)
                {
                    DisposeVisualizationObject(false);
                }
                solids.Clear();
                AddSolids(AreaF, ColorRed, 0);
                AddSolids(AreaG, ColorOrange, 1);
                AddSolids(AreaH, ColorYellow, 2);
                AddSolids(AreaK, ColorCynBlau, 4);
                AddSolids(AreaL, ColorGreen, 3);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the element's material list, then makes the property materials ready for the
        /// scene, resets their indices and copies them into that list. When WindProperties is null
        /// nothing changes.
        /// </summary>
        public void CreateVisuMaterials()
        {
            RoofWindZoneProperties WindProperties = this.WindProperties;
            if (WindProperties != null)
            {
                visualizationMaterials.Clear();
                WindProperties.Materials.CloneOrInstantiateVisuMaterials();
                WindProperties.Materials.ResetVisuMaterialIndices();
                WindProperties.Materials.UpdateVisuMaterials(visualizationMaterials);
            }
        }
        /// <summary>
        /// Builds the scene group once and caches it. Later calls return the cache until
        /// ConstructSolidGeometry disposes it.
        /// </summary>
        public override Brivelin.CyVisu.Public.ISceneNode GetVisualizationObject()
        {
            if (visualizationObject == null)
            {
                if (solids != null)
                {
                    var group = SceneManager.CreateGroupNode();
                    group.GUID = ObjectGuid;
                    foreach (Solid solid in Solids)
                    {
                        try
                        {
                            var c = (Color)solid.Tag;
                            // Fewer than two scene materials triggers default property materials
                            // when those are also fewer than two, and then a rebuild of the scene
                            // materials.
                            if (visualizationMaterials.Count < 2)
                            {
                                if (WindProperties.Materials.Count < 2)
                                {
                                    WindProperties.CreateDefaultMaterials();
                                }
                                CreateVisuMaterials();
                            }
                            var node = solid.VisualizationObject(VisualizationMaterials);

                            if (node.Material != null)
                            {
                                // Tag colours are 0–255 per channel and scaled to 0–1. Example:
                                // ColorRed (255, 90, 0) gives (1.0, 0.353, 0.0), drawn opaque and
                                // untextured.
                                double fR = (double)c.R / 255.0;
                                double fG = (double)c.G / 255.0;
                                double fB = (double)c.B / 255.0;
                                node.Material.BaseColor = new Color4(fR, fG, fB);
                                node.Material.BaseTexture = null;
                                node.Material.Transparency = 0.0;
                            }
                            // A solid that throws while building its node is skipped, and the
                            // remaining solids are still added.
                            group.AddChild(node);
                        }
                        catch
                        {
                        }
                    }
                    visualizationObject = group;
                    group.Selectable = true;
                    // Disposal is locked so the group survives until DisposeVisualizationObject is
                    // called.
                    group.LockDispose = true;
                }
            }
            return visualizationObject;
        }

        /// <summary>
        /// Clones src into world placement by moving it to the roof level height and applying
        /// trans, then tags the clone with this element. A null src gives null.
        /// </summary>
        internal Brivelin.CyRoof.CyRoofSurface CreateTransformedSurface(BaseRoofShape cRoofWindZone, CyRoofSurface src, Matrix34 trans)
        {
            if (src == null)
            {
                return null;
            }

            // The roof shape must be an AECRoofElement for the cast; its level height becomes a z
            // translation combined with trans.
            Matrix34 m0 = Matrix34.Translation(0.0, 0.0, ((AECRoofElement)cRoofWindZone).GetLevelZ());
            m0 = m0 * trans;

            CyRoofSurface sSurf = (CyRoofSurface)AECRoofSurface.SurfacePolyCloneFrom(src, m0);
            ((Poly3W)sSurf).Tag = this;
            return sSurf;
        }
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            try
            {
                CreateVisuMaterials();
            }
            catch
            {
            }
        }
        public override void InitDelegates(TreeMutationReason reason)
        {
            // The base setup runs only when the roof-rooted setup returns false.
            if (!BaseRoofShape.InitDelegatesWithRoofAsRoot(true, this, reason))
            {
                base.InitDelegates(reason);
            }
        }
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            base.UpdateModified(eventArgs);
        }
        public override void UpdateBough(AECElement treeElement, Document.UndoMode undoMode)
        {
            base.UpdateBough(treeElement, undoMode);
        }
        public override void Insert2DRep(ViewMan2D viewMan)
        {
        }
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }
        /// <summary>
        /// Returns the first RoofWindZoneProperties among the object properties and searches again
        /// on every call. UpdateLocalCoordSys and ComputeSurfaces use it inside their try blocks,
        /// so a null result there is swallowed with the rest of the step.
        /// </summary>
        public RoofWindZoneProperties WindProperties
        {
            get
            {
                foreach (var iProp in objectProps)
                {
                    if (iProp is RoofWindZoneProperties)
                    {
                        return iProp as RoofWindZoneProperties;
                    }
                }
                return null;
            }
        }
    }
}
