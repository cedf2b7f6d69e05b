/*
 * Builds the roof surface report. For each roof and each of its dormers it creates a ValueSurRoof
 * that lists every non-verge surface with its area, the parts of that area inside and outside the
 * story outline, its openings' areas and 64 by 64 preview bitmaps, all grouped by story.
 * GetRoofSurfaceList walks the collection and calls GetValsSurRoof per roof or dormer, which gets
 * polygons through ListAll. For the inside and outside parts, ListAll runs CreateInnerPoly or
 * CreateOutrPoly; these flatten a surface to XY, clip it against the outline in CutPoly2, and
 * raise the pieces back onto the roof plane. Clipped openings are tagged by index so
 * GetDormerAreaSum can total them. Errors are logged and turned into empty or null results.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.IxreTia
{
    public class RoofSurfaceListElements
    {
        #region Fields

        /// <summary>
        /// Each item of this collection is cast to BaseRoofShape, so any other element type makes
        /// the cast throw and the whole list come back empty.
        /// </summary>
        private Brivelin.CyCore.Collections.BaseObjectCollList allRoofs;
        /// <summary>
        /// Filled and returned by GetRoofSurfaceList; it belongs to the instance, so its contents
        /// remain after the call.
        /// </summary>
        private List<ValueSurStory> vaules = new List<ValueSurStory>();

        #endregion Fields

        #region Constructors

        public RoofSurfaceListElements(BaseObjectCollList roofCollection)
        {
            this.allRoofs = roofCollection;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns story groups in the order stories first appear, each holding roof and dormer
        /// entries in traversal order: a roof followed by its dormers. Any exception is logged with
        /// its stack trace and yields an empty list. This includes reading the story of a null
        /// entry left by a GetValsSurRoof failure.
        /// </summary>
        public List<ValueSurStory> GetRoofSurfaceList()
        {
            try
            {
                ArrayList tmpValues = new ArrayList();
                // iD numbers roofs across the whole collection, while iD1 restarts at 0 for each
                // roof's dormers. GetValsSurRoof turns both into 1-based labels: the third roof
                // gets the strRoof text followed by 3, and its first dormer the strDormer text
                // followed by 1.
                int iD = 0;
                foreach (IBaseObject ibo in allRoofs)
                {
                    BaseRoofShape roof = (BaseRoofShape)ibo;
                    tmpValues.Add(GetValsSurRoof(roof, iD));
                    // Dormers are searched among all descendants and listed as entries of their
                    // own, placed after their roof rather than inside it.
                    BaseObjectCollList doList = roof.FindChildren(
                       typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape), true);
                    int iD1 = 0;
                    foreach (IBaseObject ible in doList)
                    {
                        BaseDormerShape doOb = (BaseDormerShape)ible;
                        tmpValues.Add(GetValsSurRoof(doOb, iD1));
                        iD1++;
                    }
                    iD++;
                }
                // Stories are matched by exact dialog title.
                foreach (ValueSurRoof r in tmpValues)
                {
                    ValueSurStory s = new ValueSurStory(r.story);
                    if (!StoryExist(vaules, s.name))
                    {
                        vaules.Add(s);
                    }
                }
                foreach (ValueSurStory s in vaules)
                {
                    foreach (ValueSurRoof r in tmpValues)
                    {
                        if (s.name == r.story)
                        {
                            s.roofs.Add(r);
                        }
                    }
                }
                return vaules;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return new List<ValueSurStory>();
            }
        }

        private bool StoryExist(List<ValueSurStory> liste, string story)
        {
            foreach (ValueSurStory v in liste)
            {
                if (v.name == story)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the entry for one roof or dormer; iD is its 0-based position, and the label uses
        /// iD + 1. The element needs a ParentStory; without one, as with any failure here, the
        /// error is logged and null is returned.
        /// </summary>
        private ValueSurRoof GetValsSurRoof(AECRoofElement roof, int iD)
        {
            try
            {
                BaseDormerShape dormer = roof as BaseDormerShape;
                string roofName = "";
                if (dormer != null)
                {
                    roofName = ResourceHelper.GetString("strDormer") + " " +
                        (iD + 1).ToString();
                }
                else
                {
                    roofName = ResourceHelper.GetString("strRoof") + " " +
                        (iD + 1).ToString();
                }
                // The story's outline contours are the 2D clip region: the living area is the part
                // of a surface inside them, and the outside area is the part beyond them.
                Poly2List bound = roof.ParentStory.GetOutlineContours();
                ValueSurRoof value = new ValueSurRoof(roofName
                    , roof.ParentStory.DialogTitle);

                //claddingArea
                //============
                ArrayList coll = ListAll(roof, bound, eFinishRoofSurfaceTyp.claddingArea);

                //roofElementes
                //=============
                int iD3 = 0;
                // iP follows every polygon from GetRoofPolygons, verges included, while iD3 counts
                // only listed surfaces. With polygons [surface, verge, surface], the listed
                // surfaces are numbered 1 and 2, and iP reaches 2 for the second one.
                int iP = -1;
                foreach (Brivelin.CyMath.Geo3D.Poly3 poly3 in (Brivelin.CyMath.Collections.Poly3List)coll[0])
                {
                    iP++;
                    CyRoofSurface roofSur = (CyRoofSurface)poly3;
                    // Verge polygons get no entry of their own.
                    if (!roofSur.Crease.IsVerge)
                    {
                        //living_;Outside_Area
                        //=======================
                        ArrayList lvList = ListAll(roof, bound, eFinishRoofSurfaceTyp.livingArea);
                        // Both lists are rebuilt for every listed surface and cover all polygons
                        // of the roof, one Poly3List per polygon.
                        ArrayList ouList = ListAll(roof, bound, eFinishRoofSurfaceTyp.outsideArea);

                        //roofSurface
                        string surfName = "";
                        if (dormer != null)
                        {
                            surfName = ResourceHelper.GetString("strDormerSurface") + " " +
                                (iD3 + 1).ToString();
                        }
                        else
                        {
                            surfName = ResourceHelper.GetString("strRoofSurface") + " " +
                                (iD3 + 1).ToString();
                        }
                        ValueSurCommon common = new ValueSurCommon(surfName);

                        // valCompArea is the full surface area. valInnrArea and valOutrArea total
                        // the clipped pieces and are 0 when the clip produced none.
                        common.valCompArea = roofSur.Area;
                        // lvList and ouList hold one Poly3List per polygon returned by
                        // GetRoofPolygons, verges included, so they are indexed by iP, the
                        // position of the current surface in that list.
                        common.valInnrArea = GetAreaSum((Poly3List)lvList[iP]);
                        common.valOutrArea = GetAreaSum((Poly3List)ouList[iP]);
                        common.parent = roofName;
                        // Main view: all polygons of the roof in light gray with gray lines, plus
                        // the current surface with a red outline drawn after them.
                        Poly2List drawList = DrawPoly_Attributes(GetPolyList((Poly3List)coll[0]),
                            Color.LightGray, Color.Gray);
                        Poly2 drawPoly = new Poly2(roofSur, AxisType.XY);
                        drawPoly.Points[0].Tag = Color.Red;
                        drawList.Add(drawPoly);
                        Bitmap mainViewBitmp = RoofSurfaceListData.DrawIt(drawList
                            , Color.Transparent, 64, 64);
                        common.BitmapMainView(mainViewBitmp);

                        // The computed-area view shows only the current surface, and DrawIt gets
                        // Color.Red here instead of Transparent.
                        Poly2List finishArea = new Poly2List();
                        finishArea.Add(new Poly2(roofSur, AxisType.XY));
                        Bitmap compAreaBitmp = RoofSurfaceListData.DrawIt(finishArea
                            , Color.Red, 64, 64);
                        common.BitmapCompArea(compAreaBitmp);
                        // i and o are this surface's living and outside pieces flattened to XY.
                        // They are null when the clip step failed, and DrawPoly_Attributes turns
                        // null into an empty list.
                        Poly2List i = GetPolyList((Poly3List)lvList[iP]);
                        Poly2List o = GetPolyList((Poly3List)ouList[iP]);
                        // The outside-area bitmap draws the inside pieces white with dark gray
                        // lines and the outside pieces light sky blue. The inside-area bitmap
                        // below swaps the roles and uses chartreuse.
                        Poly2List inactInnr = DrawPoly_Attributes(i, Color.White, Color.DarkGray);
                        inactInnr.AddRange(DrawPoly_Attributes(o, Color.LightSkyBlue));
                        Bitmap outnBitmp = RoofSurfaceListData.DrawIt(inactInnr
                            , Color.Transparent, 64, 64);

                        common.BitmapOutrArea(outnBitmp);

                        Poly2List inactOutr = DrawPoly_Attributes(o, Color.White, Color.DarkGray);
                        inactOutr.AddRange(DrawPoly_Attributes(i, Color.Chartreuse));
                        Bitmap innrBitmp = RoofSurfaceListData.DrawIt(inactOutr
                            , Color.Transparent, 64, 64);
                        common.BitmapInnrArea(innrBitmp);

                        // Each opening gets its own ValueSurHole, numbered from 1 per surface and
                        // parented to the surface label.
                        if (roofSur.Holes != null)
                        {
                            int j = 0;
                            foreach (Poly3 item in roofSur.Holes)
                            {
                                CyRoofSurface holeSur = (CyRoofSurface)item;
                                ValueSurHole holeVal = new ValueSurHole(ResourceHelper.GetString("strRoofOpening")
                                    + " " + (j + 1).ToString());

                                //surfaceHole
                                holeVal.valCompArea = holeSur.Area;
                                // j is the opening's position in roofSur.Holes. GetDormerAreaSum
                                // adds up the clipped hole pieces whose first point tag equals j.
                                holeVal.valInnrArea = GetDormerAreaSum(
                                    (Poly3List)lvList[iP], j);
                                holeVal.valOutrArea = GetDormerAreaSum(
                                    (Poly3List)ouList[iP], j);
                                holeVal.parent = surfName;

                                Poly2List poly2d = new Poly2List();
                                poly2d.Add(new Poly2(holeSur, AxisType.XY));
                                // Opening main view: roof polygons in gray, the current surface in
                                // light coral, the opening in red.
                                Poly2List drawSurf = DrawPoly_Attributes(GetPolyList((Poly3List)coll[0])
                                    , Color.LightGray, Color.Gray);
                                drawPoly = new Poly2(roofSur, AxisType.XY);
                                drawPoly.Points[0].Tag = Color.LightCoral;
                                drawSurf.Add(drawPoly);
                                Poly2List drawHole = new Poly2List(drawSurf);
                                drawHole.AddRange(DrawPoly_Attributes(poly2d, Color.Red));
                                mainViewBitmp = RoofSurfaceListData.DrawIt(drawHole
                                    , Color.Transparent, 64, 64);
                                holeVal.BitmapMainView(mainViewBitmp);

                                Poly2List poly2dH = new Poly2List();
                                poly2dH.AddRange(DrawPoly_Attributes(finishArea, Color.LightGray));
                                poly2dH.AddRange(DrawPoly_Attributes(poly2d, Color.Red));
                                compAreaBitmp = RoofSurfaceListData.DrawIt(poly2dH
                                    , Color.Transparent, 64, 64);
                                holeVal.BitmapCompArea(compAreaBitmp);
                                // The opening is intersected with the surface's outside pieces to
                                // show the part lying there. This bitmap, like the inside one
                                // below, is drawn only when the surface has pieces on that side;
                                // otherwise the slot stays unset.
                                if (o != null && o.Count > 0)
                                {
                                    Poly2List cutOutr = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection
                                        , new Poly2Ex(poly2d), o);
                                    Poly2List outnHole = new Poly2List(DrawPoly_Attributes(o, Color.White, Color.DarkGray));
                                    outnHole.AddRange(DrawPoly_Attributes(cutOutr, Color.Red));
                                    outnBitmp = RoofSurfaceListData.DrawIt(outnHole
                                        , Color.Transparent, 64, 64);

                                    holeVal.BitmapOutrArea(outnBitmp);
                                }

                                if (i != null && i.Count > 0)
                                {
                                    Poly2List cutInnr = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection
                                        , new Poly2Ex(poly2d), i);
                                    Poly2List innrHole = new Poly2List(DrawPoly_Attributes(i, Color.White, Color.DarkGray));
                                    innrHole.AddRange(DrawPoly_Attributes(cutInnr, Color.Red));
                                    innrBitmp = RoofSurfaceListData.DrawIt(innrHole
                                        , Color.Transparent, 64, 64);
                                    holeVal.BitmapInnrArea(innrBitmp);
                                }

                                common.holes.Add(holeVal);
                                j++;
                            }
                        }

                        value.surfaces.Add(common);
                        iD3++;
                    }
                }

                return value;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Adds Area over the list; a null or empty list gives 0.
        /// </summary>
        private double GetAreaSum(Poly3List polyList)
        {
            try
            {
                if (polyList == null)
                {
                    return 0;
                }
                double sum = 0;
                foreach (Poly3 p in polyList)
                {
                    sum += p.Area;
                }
                return sum;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return 0;
            }
        }

        /// <summary>
        /// Totals, across all pieces in polyList, the holes whose first point tag as a string
        /// equals iD. CreateOutrPoly and CreateInnerPoly set those tags as ints, so tag 2 matches
        /// iD 2. A hole without a tag makes ToString throw, which is logged and gives 0.
        /// </summary>
        private double GetDormerAreaSum(Poly3List polyList, int iD)
        {
            try
            {
                if (polyList == null)
                {
                    return 0;
                }
                string mID = iD.ToString();
                double sum = 0;

                foreach (Poly3 p in polyList)
                {
                    CyRoofSurface r = (CyRoofSurface)p;
                    if (r.Holes != null)
                    {
                        foreach (Poly3 h in r.Holes)
                        {
                            CyRoofSurface s = (CyRoofSurface)h;
                            if (s[0].Tag.ToString() == mID)
                            {
                                sum += s.Area;
                            }
                        }
                    }
                }
                return sum;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return 0;
            }
        }

        /// <summary>
        /// Flattens each 3D polygon to XY. A null input gives null, so callers can tell missing
        /// data from an empty list.
        /// </summary>
        private Poly2List GetPolyList(Brivelin.CyMath.Collections.Poly3List polys)
        {
            if (polys == null)
            {
                return null;
            }
            Poly2List list = new Poly2List();
            foreach (Poly3 p in polys)
            {
                list.Add(new Poly2(p, AxisType.XY));
            }
            return list;
        }

        /// <summary>
        /// Overload that sets only the outline colour, because Black as the line colour leaves the
        /// second point's tag alone.
        /// </summary>
        private Poly2List DrawPoly_Attributes(Poly2List list, Color outlineColors)
        {
            return DrawPoly_Attributes(list, outlineColors, Color.Black);
        }

        /// <summary>
        /// Stores colours on point tags: the first point gets outlineColors, and the second gets
        /// linesColor unless it is Black. A null input yields an empty list. A polygon with too few
        /// points for those indices makes the call log the error and return null.
        /// </summary>
        private Poly2List DrawPoly_Attributes(Poly2List list, Color outlineColors,
             Color linesColor)
        {
            try
            {
                if (list == null)
                {
                    return new Poly2List();
                }
                Poly2List listTMP = new Poly2List(list);
                foreach (Poly2 p in listTMP)
                {
                    p.Points[0].Tag = outlineColors;
                    if (linesColor != Color.Black)
                    {
                        p.Points[1].Tag = linesColor;
                    }
                }

                return listTMP;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Returns an ArrayList of Poly3List. For claddingArea it holds one item: all of the roof's
        /// polygons. For livingArea and outsideArea it holds one item per polygon, in the same
        /// order, so index k belongs to polygon k. Other types and errors give null.
        /// </summary>
        private ArrayList ListAll(AECRoofElement roof, Poly2List poly2List, eFinishRoofSurfaceTyp areaType)
        {
            try
            {
                ArrayList value = new ArrayList();
                Brivelin.CyMath.Collections.Poly3List allRoofSur = roof.GetRoofPolygons(roof.Roof);

                switch (areaType)
                {
                    case eFinishRoofSurfaceTyp.claddingArea:
                        value.Add(allRoofSur);
                        return value;

                    case eFinishRoofSurfaceTyp.livingArea:
                        foreach (Poly3 p in allRoofSur)
                        {
                            CyRoofSurface s = (CyRoofSurface)p;
                            Poly3List liste = CreateInnerPoly(poly2List, s);
                            // Pieces with fewer than three points are dropped before being stored.
                            FilterCrapPolys(liste);
                            value.Add(liste);
                        }
                        return value;

                    case eFinishRoofSurfaceTyp.outsideArea:
                        foreach (Poly3 p in allRoofSur)
                        {
                            CyRoofSurface s = (CyRoofSurface)p;
                            Poly3List liste = CreateOutrPoly(poly2List, s);
                            FilterCrapPolys(liste);
                            value.Add(liste);
                        }
                        return value;

                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Polygons with fewer than three points are gathered first and removed afterwards, so the
        /// list isn't changed while it is being enumerated.
        /// </summary>
        private void FilterCrapPolys(Poly3List list)
        {
            if (list != null)
            {
                Poly3List removeList = new Poly3List();
                foreach (Poly3 p in list)
                {
                    if (p.PointCount < 3)
                    {
                        removeList.Add(p);
                    }
                }
                foreach (Poly3 p in removeList)
                {
                    list.Remove(p);
                }
            }
        }

        /// <summary>
        /// Returns the parts of roofSur outside bound as CyRoofSurfaces on the roof plane, each
        /// carrying the parts of the surface's openings that fall inside that piece.
        /// </summary>
        private Poly3List CreateOutrPoly(Poly2List bound, CyRoofSurface roofSur)
        {
            try
            {
                Brivelin.CyMath.Collections.Poly3List polyList = new Brivelin.CyMath.Collections.Poly3List();
                // The plane passes through the crease matrix origin and uses the matrix's image of
                // the Z axis as its normal; clipped 2D points are turned back into 3D against it.
                Matrix34 roofMatrix = roofSur.Crease.ComputeMatrix();
                PlanePN planeViewMatrix = new PlanePN(roofMatrix.Origin,
                        roofMatrix.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                // Flattening drops z, so the clipping works on the surface's plan view.
                Poly2 roofPoly = ConvertRoofSurfaceToPoly2(roofSur);
                Poly2List listePoly = CutPoly2(eFinishRoofSurfaceTyp.outsideArea,
                    roofPoly, bound);
                foreach (Poly2 p in listePoly)
                {
                    CyRoofSurface v = new CyRoofSurface();
                    foreach (Vector2 item in p.Points)
                    {
                        v.Points.Add(Vector3.PiercingVertialWidthPlane(new Vector3(item),
                            planeViewMatrix.Point, planeViewMatrix.Normal));
                    }

                    if (roofSur.Holes != null)
                    {
                        Poly2List listeHoles = new Poly2List();
                        foreach (Poly3 item in roofSur.Holes)
                        {
                            CyRoofSurface hole = (CyRoofSurface)item;
                            Poly2 hoPo = ConvertRoofSurfaceToPoly2(hole);
                            // Openings with fewer than three plan points are not clipped.
                            if (hoPo != null && hoPo.Points.Count > 2)
                            {
                                listeHoles.Add(hoPo);
                            }
                        }
                        // i is the opening's index in listeHoles. It advances even when the clip
                        // returns null, so later openings keep their positions.
                        int i = 0;
                        foreach (Poly2 holePoly in listeHoles)
                        {
                            Poly2List cutHoles = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection,
                                p, holePoly);
                            if (cutHoles == null)
                            {
                                i++;
                                continue;
                            }
                            // Each piece of the clipped hole becomes its own hole polygon with the
                            // same index, so the pieces' areas are summed by GetDormerAreaSum.
                            foreach (Poly2 k in cutHoles)
                            {
                                CyRoofSurface holeSur = new CyRoofSurface();
                                foreach (Vector2 item in k.Points)
                                {
                                    holeSur.Points.Add(Vector3.PiercingVertialWidthPlane(new Vector3(item),
                                   planeViewMatrix.Point, planeViewMatrix.Normal));
                                }
                                holeSur[0].Tag = i;
                                v.AddHole(holeSur);
                            }
                            i++;
                        }
                    }
                    polyList.Add(v);
                }
                return polyList;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Same steps as CreateOutrPoly, but CutPoly2 is asked for livingArea, so the pieces are
        /// the parts of the surface inside bound.
        /// </summary>
        private Poly3List CreateInnerPoly(Poly2List bound, CyRoofSurface roofSur)
        {
            try
            {
                Poly3List polyList = new Poly3List();
                Matrix34 roofMatrix = roofSur.Crease.ComputeMatrix();
                PlanePN planeViewMatrix = new PlanePN(roofMatrix.Origin,
                        roofMatrix.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                Poly2 roofPoly = ConvertRoofSurfaceToPoly2(roofSur);
                Poly2List listePoly = CutPoly2(eFinishRoofSurfaceTyp.livingArea,
                    roofPoly, bound);
                foreach (Poly2 p in listePoly)
                {
                    CyRoofSurface v = new CyRoofSurface();
                    foreach (Vector2 item in p.Points)
                    {
                        v.Points.Add(Vector3.PiercingVertialWidthPlane(new Vector3(item),
                            planeViewMatrix.Point, planeViewMatrix.Normal));
                    }

                    if (roofSur.Holes != null)
                    {
                        Poly2List listeHoles = new Poly2List();
                        foreach (Poly3 item in roofSur.Holes)
                        {
                            CyRoofSurface hole = (CyRoofSurface)item;
                            Poly2 hoPo = ConvertRoofSurfaceToPoly2(hole);
                            if (hoPo != null && hoPo.Points.Count > 2)
                            {
                                listeHoles.Add(hoPo);
                            }
                        }
                        int i = 0;
                        foreach (Poly2 holePoly in listeHoles)
                        {
                            Poly2List cutHoles = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection,
                                p, holePoly);
                            if (cutHoles == null)
                            {
                                i++;
                                continue;
                            }
                            foreach (Poly2 k in cutHoles)
                            {
                                CyRoofSurface holeSur = new CyRoofSurface();
                                foreach (Vector2 item in k.Points)
                                {
                                    holeSur.Points.Add(Vector3.PiercingVertialWidthPlane(new Vector3(item),
                                   planeViewMatrix.Point, planeViewMatrix.Normal));
                                }
                                holeSur[0].Tag = i;
                                v.AddHole(holeSur);
                            }
                            i++;
                        }
                    }
                    polyList.Add(v);
                }
                return polyList;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Plan view of a 3D polygon: x and y are kept and z is dropped; holes are not carried
        /// over.
        /// </summary>
        private Poly2 ConvertRoofSurfaceToPoly2(Poly3 roofSur)
        {
            Poly2 polyTmp = new Poly2();
            foreach (Vector3 v in roofSur.Points)
            {
                polyTmp.Points.Add(new Vector2(v.x, v.y));
            }
            return polyTmp;
        }

        /// <summary>
        /// Clips a plan-view surface against the story outline: livingArea keeps the intersection
        /// and outsideArea the difference. A 10 by 4 rectangle whose right half lies over the
        /// outline gives one 5 by 4 piece for each. claddingArea, other types, an empty surface or
        /// an empty outline give an empty list. If only one input is null, the property access
        /// throws and the catch returns the empty list.
        /// </summary>
        private Poly2List CutPoly2(eFinishRoofSurfaceTyp areaType, Poly2 roofSur, Poly2List coll)
        {
            Poly2List cutPolyList = new Poly2List();
            if (roofSur == null && coll == null)
            {
                return cutPolyList;
            }

            try
            {
                switch (areaType)
                {
                    case eFinishRoofSurfaceTyp.claddingArea:
                        break;

                    case eFinishRoofSurfaceTyp.livingArea:
                        if (roofSur.PointCount > 0 && coll.Count > 0)
                        {
                            Poly2List tmpPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection
                                , new Poly2Ex(roofSur), coll);

                            if (tmpPoly != null)
                                cutPolyList.AddRange(tmpPoly);
                        }
                        break;

                    case eFinishRoofSurfaceTyp.outsideArea:
                        if (roofSur.PointCount > 0 && coll.Count > 0)
                        {
                            Poly2List tmpPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference
                                , new Poly2Ex(roofSur), coll);

                            if (tmpPoly != null)
                                cutPolyList.AddRange(tmpPoly);
                        }
                        break;

                    default:
                        break;
                }
                return cutPolyList;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
                return cutPolyList;
            }
        }

        #endregion Methods
    }
}
