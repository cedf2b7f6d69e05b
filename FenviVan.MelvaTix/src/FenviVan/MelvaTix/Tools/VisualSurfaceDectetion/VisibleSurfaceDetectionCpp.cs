/*
 * Computes which parts of a set of faces can be seen from straight above, using the faces' own
 * planes to decide which face lies higher. Faces are registered with AddFace and kept in the
 * instance. Compute then splits each face into triangles, flattens every triangle onto the XY
 * plane and, in plan, subtracts from each triangle the projections of overlapping triangles that
 * rise above its plane. The pieces left over are stored per face in fpData, merged with
 * VisibleSurface.Union and lifted back onto the face's plane by vertical projection; any exception
 * in Compute yields an empty list.
 */
using System;
using System.Collections.Generic;

using Brivelin.CyVisu;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using Brivelin.CyRoof;

using FenviVan.MelvaTix.Tools.VisualSurfaceDectetion;

using Debug = System.Diagnostics.Debug;

namespace FenviVan.MelvaTix.Tools.VisualSurfaceDectetion
{
    /// <summary>
    /// 위에서 내려다볼 때 보이는 면(가시면)을 계산합니다.
    /// </summary>
    public class VisibleSurfaceDetectionCpp
    {
        #region Inner Classes
        
        /// <summary>
        /// Holds one registered face: its boundary, its plane and caller tag, the triangles of its
        /// boundary and the plan-view pieces found visible for it during Compute.
        /// </summary>
        private class fpData
        {
            public object tag;
            /// <summary>
            /// Boundary as given to AddFace; Tessel splits it into triangles.
            /// </summary>
            public Poly3Ex border3D;
            /// <summary>
            /// Plane used for every vertical projection onto this face: front tests in Compute and
            /// lifting the merged visible outline back into 3D.
            /// </summary>
            public PlanePN plane;
            public Plane planeGlobal;
            /// <summary>
            /// Filled by Tessel; each triangle's Tag points back to this fpData so
            /// triArg.ParentFace can find the face.
            /// </summary>
            public Triangle3List triList = new Triangle3List();
            public Triangle2List visTriList = new Triangle2List();
            /// <summary>
            /// Visible pieces in plan (z = 0), appended to by Compute for every triangle of this
            /// face and merged at the end of Compute.
            /// </summary>
            public List<Poly3Ex> visPoly2ExList = new List<Poly3Ex >();

            public fpData(Poly3Ex border3D, Plane plane, Plane planeGlobal, object tag)
            {
                this.tag = tag;
                this.border3D = border3D;
                // The PlanePN is built from the point Normal * D and the normal; all later
                // projections use this form rather than the Plane passed in.
                this.plane = new PlanePN(plane.Normal * plane.D, plane.Normal);
                this.planeGlobal = planeGlobal;
            }

            /// <summary>
            /// Distance in the XY plane only, ignoring z, so two points stacked vertically count as
            /// coincident.
            /// </summary>
            double Disatnce(Vector3 a, Vector3 b)
            {
                double dx = b.x - a.x;
                double dy = b.y - a.y;
                return Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// 경계 다각형을 삼각형분할하여 퇴화되지 않은 삼각형을 저장한다.
            /// </summary>
            public void Tessel()
            {
                // A face whose tessellation throws ends up with no triangles, so it takes no part
                // in Compute rather than aborting it.
                try
                {
                    Triangle3List tl = Tesselator.Tesselate(border3D);
                    triList = new Triangle3List();
                    foreach (Triangle3 tri in tl)
                    {
                        // Drops triangles that collapse in plan: an edge from (0,0,0) to (0,0,5)
                        // has XY length 0, so a triangle from a vertical wall is skipped.
                        if (Disatnce(tri.p1, tri.p2) < 0.00001) continue;
                        if (Disatnce(tri.p2, tri.p3) < 0.00001) continue;
                        if (Disatnce(tri.p3, tri.p1) < 0.00001) continue;
                        // The back reference lets Compute reach the owning face and its plane from
                        // a single triangle.
                        tri.Tag = this;
                        triList.Add(tri);
                    }
                }
                catch { triList.Clear(); }
            }
        }

        /// <summary>
        /// Per-triangle working data for Compute: the 3D triangle, its bounding box and its outline
        /// flattened to z = 0.
        /// </summary>
        private class triArg
        {
            public Triangle3 tri;
            public BBox3 box;
            /// <summary>
            /// Checked in both loops of Compute so that a hidden triangle is neither processed nor
            /// used as an occluder; only its default false is set here.
            /// </summary>
            public bool isHidden;
            /// <summary>
            /// Flattened copy of the triangle; it is the shape used in the plan-view intersection,
            /// union and difference calls.
            /// </summary>
            public Poly3 p2ex;
            
            /// <summary>
            /// 파라미터로 받은 삼각형을 층고 정보를 제거하여 평면 삼각형으로 생성한다.
            /// </summary>
            /// <param name="tri">3차원 삼각형 정보</param>
            public triArg(Triangle3 tri)
            {
                // The box gives MaxZ for the sort and the XY extent for CheckBBoxOverlap.
                this.tri = tri;
                box = tri.GetBBox();

                p2ex = new Poly3();
                p2ex.Points.Add(new Vector3(tri.p1.x, tri.p1.y, 0));
                p2ex.Points.Add(new Vector3(tri.p2.x, tri.p2.y, 0));
                p2ex.Points.Add(new Vector3(tri.p3.x, tri.p3.y, 0));
            }

            /// <summary>
            /// 삼각형의 최대 z 값
            /// </summary>
            public double MaxZ { get { return box.max.z; } }

            /// <summary>
            /// 삼각형이 속한 면
            /// </summary>
            public fpData ParentFace { get { return tri.Tag as fpData; } }

            /// <summary>
            /// 겹침 검사를 수행할 Poly3List로 변환하여 리턴한다
            /// </summary>
            public Poly3List TriPolyList
            {
                // Builds a new one-element list on each access, as the polygon operations take
                // lists.
                get
                {
                    Poly3List rv = new Poly3List();
                    rv.Add(p2ex);
                    return rv;
                }
            }
        }

        #endregion

        #region  static

        /// <summary>
        /// Tolerance used by the bounding-box test and by the above-plane test.
        /// </summary>
        const double Epsilon = 0.000001;

        #endregion

        /// <summary>
        /// Faces from every AddFace call; Compute reads all of them and nothing here removes them.
        /// </summary>
        private List<fpData> faces = new List<fpData>();


        #region Constrctors

        public VisibleSurfaceDetectionCpp() { }
        #endregion Constructor

        #region Member Functions

        /// <summary>
        /// 면을 추가한다.
        /// </summary>
        public void AddFace(Poly3Ex polyEx, object tag)
        {
            // The plane is derived from the polygon itself and no global plane is stored.
            faces.Add(new fpData(polyEx, polyEx.GetPolygonPlane(), null, tag));
        }
        public void AddFace(Poly3Ex polyEx, Plane plane, Plane planeGlobal, object tag)
        {
            faces.Add(new fpData(polyEx, plane, planeGlobal, tag));
        }

        /// <summary>
        /// Lifts 2D outlines to the height zCoord and registers each usable one as a separate
        /// horizontal face; the list passed in is cleaned in place, so the caller sees invalid
        /// contours and empty polygons removed.
        /// </summary>
        public void AddFace(List<Poly2Ex> poly2exList, double zCoord, object tag)
        {
            if (poly2exList == null) return;

            //remove invalid contours and empty polygons from list
            for (int i = 0; i < poly2exList.Count; i++)
            {
                Poly2Ex p2ex = poly2exList[i];

                //polygon 무효화시 리스트에 제거
                for (int j = 0; j < p2ex.Contours.Count; j++)
                {
                    Poly2 p2 = p2ex.Contours[j];

                    // Removing shifts later contours down one slot, so j is stepped back to look
                    // at the same index again.
                    if (!p2.IsValid)
                    {
                        p2ex.Contours.Remove(p2);
                        j--;
                    }
                }

                //null polygon인 경우에는 제거
                if (p2ex.Contours.Count == 0)
                {
                    // i is stepped back for the same reason, since Remove shifts the remaining
                    // polygons.
                    poly2exList.Remove(p2ex);
                    i--;
                }
            }

            //polygon 추가
            foreach (Poly2Ex p2ex in poly2exList)
            {
                Poly3Ex poly3Ex = new Poly3Ex(p2ex, zCoord);

                //polygon 무효화시 리스트에 제거
                for (int j = 0; j < poly3Ex.Contours.Count; j++)
                {
                    Poly3 p3 = poly3Ex.Contours[j];

                    // Contours are checked again after lifting, since a 2D contour that passed may
                    // still be invalid once built in 3D.
                    if (!p3.IsValid)
                    {
                        poly3Ex.Contours.Remove(p3);
                        j--;
                    }
                }

                // Polygons with area at most 0.00001 are not added, which also skips ones whose
                // contours were all removed above.
                if (poly3Ex.Area <= 0.00001)
                    continue;

                AddFace(poly3Ex, tag);
            }
        }


        /// <summary>
        /// Plan-view box test with a tolerance: boxes that only touch, or overlap by less than
        /// Epsilon, count as apart. For a.max.x = 1.0 and b.min.x = 0.9999995, 1.0 &lt; 1.0000005
        /// so it returns false.
        /// </summary>
        private bool CheckBBoxOverlap(triArg a, triArg b)
        {
            if (a.box.max.x < b.box.min.x + Epsilon) return false;
            if (a.box.max.y < b.box.min.y + Epsilon) return false;
            if (a.box.min.x > b.box.max.x - Epsilon) return false;
            if (a.box.min.y > b.box.max.y - Epsilon) return false;
            return true;
        }
        /// <summary>
        /// Poly3의 점들을 PlanePN.Intersection을 이용해 평면에 수직 투영한다.
        /// </summary>
        /// <param name="plane">투영에 이용하는 3D 평면</param>
        /// <param name="ori">투영할 Poly3</param>
        /// <returns>층고정보가 포함된 Poly3</returns>
        static Poly3 Poly3Planepn3Plus(PlanePN plane, Poly3 ori)
        {
            // Gives each point the height of the plane directly above or below it, keeping x and
            // y; the flat overlap is lifted onto a face this way.
            Poly3 rv = new Poly3();
            foreach (Vector3 p in ori.Points)
            {
                rv.Points.Add(plane.Intersection(p, p + Vector3.unitZ));
            }
            rv.Closed = ori.Closed;
            return rv;
        }
        /// <summary>
        /// Poly3Ex의 점들을 평면에 수직 투영한다.
        /// </summary>
        static Poly3Ex Poly3ExPlanepn3Plus(PlanePN plane, Poly3Ex poly3Ex)
        {
            // Same vertical projection as Poly3Planepn3Plus, done for every contour so holes are
            // kept.
            Poly3Ex rvExpoly = new Poly3Ex();
            foreach (Poly3 ori in poly3Ex.Contours)
            {
                Poly3 rvPoly = new Poly3();
                foreach (Vector3 p in ori.Points)
                {
                    rvPoly.Points.Add(plane.Intersection(p, p + Vector3.unitZ));
                }
                rvPoly.Closed = ori.Closed;
                rvExpoly.Contours.Add(rvPoly);
            }

            return rvExpoly;
        }
        /// <summary>
        /// Poly2Ex를 받아서 평면 PlanePn으로 Poly3Ex를 계산하여 구한다.
        /// </summary>
        static Poly3Ex Poly2ExPlanepn3Plus(PlanePN plane, Poly2Ex poly2Ex)
        {
            // Lifts a merged plan outline back onto the face's plane; used at the end of Compute
            // to build each VisibleSurface.
            Poly3Ex rvExpoly = new Poly3Ex();
            foreach (Poly2 ori in poly2Ex.Contours)
            {
                Poly3 rvPoly = new Poly3();
                foreach (Vector2 p in ori.Points)
                {
                    // The 2D point becomes a 3D point before the vertical line through it is cut
                    // with the plane.
                    var tmp = new Vector3(p);
                    tmp = plane.Intersection(tmp, tmp + Vector3.unitZ);
                    rvPoly.Points.Add(tmp);
                }
                rvPoly.Closed = ori.Closed;
                rvExpoly.Contours.Add(rvPoly);
            }

            return rvExpoly;
        }
       

        /// <summary>
        /// True when at least one point of poly lies more than Epsilon above the given plane at the
        /// same x and y; a point where the intersection is null is skipped.
        /// </summary>
        static bool IsPolyPn3InFront(PlanePN plane, Poly3 poly)
        {
            //check poly points
            foreach (Vector3 pos in poly.Points)
            {
                Vector3 intersectPos = plane.Intersection(pos, pos + Vector3.unitZ);
                if (intersectPos != null && pos.z > intersectPos.z + Epsilon)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// poly2를 planePoly에 투영한 점들 중 planeFront보다 위에 있는 점이 있는지 검사한다.
        /// </summary>
        /// <param name="planeFront">비교 기준 평면</param>
        /// <param name="planePoly">poly2가 놓인 평면</param>
        /// <param name="poly2">검사할 폴리곤</param>
        static bool IsPolyPn3InFront(PlanePN planeFront, PlanePN planePoly, Poly3 poly2)
        {
            // The flat overlap is first placed on the other face's plane (planePoly), then
            // compared with planeFront, so the test asks whether that face rises above planeFront
            // somewhere inside the overlap.
            Poly3 oriPoly = Poly3Planepn3Plus(planePoly, poly2);
            return IsPolyPn3InFront(planeFront, oriPoly);
        }

        /// <summary>
        /// 가시면을 검사하여 리턴한다. 
        /// </summary>
        /// <returns>가시면을 리턴한다.</returns>
        public List<VisibleSurface> Compute()
        {
            try
            {
                List<VisibleSurface> rv = new List<VisibleSurface>();

                //각 면의 Tessellation을 수행한다.
                List<triArg> triArgList = new List<triArg>();
                //tessel start to save triList
                foreach (fpData face in faces)
                {
                    // Every face is tessellated before any triangle is compared, because each
                    // triangle is tested against triangles of all faces.
                    face.Tessel();
                }
                //save triangle in each faces
                foreach (fpData face in faces)
                {
                    foreach (Triangle3 tri in face.triList)
                    {
                        triArgList.Add(new triArg(tri));
                    }
                }

                // sort by z ascending
                int n = triArgList.Count;
                // Shell sort with gaps n/2, n/4, ..., 1: for n = 5 the gaps are 2 and 1, each pass
                // swapping pairs i apart until MaxZ is ascending.
                for (int i = n / 2; i > 0; i /= 2)
                {
                    for (int j = i; j < n; j++)
                    {
                        for (int k = j - i; k >= 0 && triArgList[k].MaxZ > triArgList[k + i].MaxZ; k -= i)
                        {
                            int n1 = k + i;
                            triArg t = triArgList[k];
                            triArgList[k] = triArgList[n1];
                            triArgList[n1] = t;
                        }
                    }
                }

                // Each triangle a is compared with every other triangle b, not only those after it
                // in sorted order.
                for (int i = 0; i < n; i++)
                {
                    triArg a = triArgList[i];
                    if (a.isHidden) continue;

                    // jointList gathers overlaps where b lies fully inside a in plan and above a's
                    // plane; they become holes in a's visible pieces.
                    Poly3List jointList = new Poly3List();
                    // spList gathers whole flattened triangles b that rise above a somewhere over
                    // a; their union is removed from a.
                    Poly3List spList = new Poly3List();
                    for (int j = 0; j < n; j++)
                    {
                        triArg b = triArgList[j];
                        if (b.isHidden) continue;
                        if (i == j) continue;
                        if (!CheckBBoxOverlap(a, b)) continue;
                        // The overlap is found in plan only, on the z = 0 copies; heights are
                        // judged afterwards with the face planes.
                        Poly3List sl = Poly3W.Intersection(a.TriPolyList, b.TriPolyList);
                        if (sl == null || sl.Count == 0) continue;

                        // b counts as fully covered by a in plan only when the overlap area equals
                        // b's own projected area. If it also lies above a's plane, that overlap is
                        // kept in jointList and later cut out of a as a hole.
                        if (Math.Abs(sl[0].Area - b.p2ex.Area) < 0.000000000001
                            && IsPolyPn3InFront(a.ParentFace.plane, b.ParentFace.plane, sl[0]))
                        {
                            //add relative surface to jointList
                            jointList.Add(sl[0]);
                        }

                        foreach (Poly3 jp in sl)
                        {
                            // One point of the overlap lying above a's plane is enough to mark b
                            // as in front. In that case b's whole projected triangle goes into
                            // spList, not just the overlap, and the loop stops after the first
                            // such piece. Otherwise b is skipped here.
                            if (IsPolyPn3InFront(a.ParentFace.plane, b.ParentFace.plane, jp))
                            {
                                // A b with plan area at most 1e-12 is not added to spList, and the
                                // loop stops.
                                if (Math.Abs(b.p2ex.Area) <= 0.000000000001) break;

                                //가시면 계산을 위한 2D 폴리라인 추가
                                spList.Add(b.p2ex);
                                break;
                            }
                        }
                    }
                    //need visible check for jointList
                    if (spList.Count > 0)
                    {
                        // Several occluders may overlap each other, so they are merged into one
                        // set before the subtraction.
                        if (spList.Count > 1)
                        {
                            //따로 겹치는 부분이 있어 union을 수헹
                            spList = Poly3W.Union(spList);
                        }

                        // If the union returns null, a contributes no visible piece at all.
                        if (spList == null)
                            continue;

                        //겹치는 부분을 빼고 남은 영역이 가시면
                        foreach (Poly3 poly in spList)
                        {
                            // a's plan outline minus all occluders in spList; the difference does
                            // not depend on the loop variable poly.
                            Poly3List visArea = Poly3W.Difference(a.p2ex, spList);
                            if (visArea == null || visArea.Count == 0) continue;

                            //jointList가 있을 때
                            if (jointList.Count > 0)
                            {
                                foreach (Poly3 visPoin in visArea)
                                {
                                    if (Math.Abs(visPoin.Area) <= 0.000000000001) continue;

                                    //intersection check visArea and jointList
                                    int jointCnt = 0;
                                    // Each visible piece starts as an outline without holes;
                                    // jointList entries lying wholly inside it are added as holes.
                                    Poly3Ex headPoly = new Poly3Ex(visPoin);
                                    foreach (Poly3 jp in jointList)
                                    {
                                        Poly3List visiblePolys = new Poly3List();
                                        visiblePolys.Add(visPoin);
                                        Poly3List jointPolys = new Poly3List();
                                        jointPolys.Add(jp);
                                        Poly3List isects = Poly3W.Intersection(visiblePolys, jointPolys);
                                        // A joint becomes a hole only when all of its area falls
                                        // inside this visible piece, judged by the intersection
                                        // area matching the joint's area within 1e-12.
                                        if (isects != null && isects.Count > 0 && Math.Abs(isects[0].Area - jp.Area) < 0.000000000001)
                                        {
                                            headPoly.AddHole(jp);
                                            jointCnt += 1;
                                        }
                                    }

                                    // With no hole added the piece is stored as is; with holes it
                                    // is split into triangles and each triangle stored.
                                    if (jointCnt == 0)
                                    {
                                        a.ParentFace.visPoly2ExList.Add(headPoly);
                                    }
                                    else
                                    {
                                        // Pieces with holes are stored as separate triangles, each
                                        // added as its own polygon, and the face union at the end
                                        // of Compute joins them again.
                                        Triangle3List tris = Tesselator.Tesselate(headPoly);
                                        if (tris != null && tris.Count > 0)
                                        {
                                            foreach (Triangle3 tri in tris)
                                            {
                                                if (Math.Abs(tri.Area) > 0.0000000001)
                                                {
                                                    a.ParentFace.visPoly2ExList.Add(new Poly3Ex(tri.CreatePolygon()));
                                                }
                                            }
                                        }
                                    }
                                }

                                continue;
                            }

                            //jointList가 없을 때
                            foreach (Poly3 visPoin in visArea)
                            {
                                if (Math.Abs(visPoin.Area) <= 0.000000000001) continue;

                                a.ParentFace.visPoly2ExList.Add(new Poly3Ex(visPoin));
                            }
                        }
                    }
                    else
                    {
                        // With nothing above a, the whole flattened triangle is visible, minus any
                        // joints cut out as holes.
                        Poly3Ex headPoly = new Poly3Ex(a.p2ex);
                        if (jointList.Count > 0)
                        {
                            foreach (Poly3 jp in jointList)
                            {
                                headPoly.AddHole(jp);
                            }

                            // As above, a shape with holes is stored as its triangles, skipping
                            // those with area at most 1e-10.
                            Triangle3List tris = Tesselator.Tesselate(headPoly);
                            if (tris != null && tris.Count > 0)
                            {
                                foreach (Triangle3 tri in tris)
                                {
                                    if (Math.Abs(tri.Area) > 0.0000000001)
                                    {
                                        a.ParentFace.visPoly2ExList.Add(new Poly3Ex(tri.CreatePolygon()));
                                    }
                                }
                            }
                        }
                        else
                        {
                            a.ParentFace.visPoly2ExList.Add(headPoly);
                        }
                    }
                }

                //Union
                foreach (fpData face in faces)
                {
                    // A face with no visible piece produces no VisibleSurface.
                    if (face.visPoly2ExList.Count < 1) continue;
                    List<Poly2Ex> inputs = new List<Poly2Ex>();
                    foreach (Poly3Ex poly in face.visPoly2ExList)
                    {
                        // Only the first contour's area is checked; pieces at or below 1e-10 are
                        // left out of the union.
                        if (Math.Abs(poly.Contours[0].Area) > 0.0000000001) inputs.Add(new Poly2Ex(poly));
                    }

                    // The per-triangle pieces of one face are merged into larger plan outlines
                    // before lifting.
                    List<Poly2Ex> outputs = VisibleSurface.Union(inputs);
                    if (outputs != null && outputs.Count > 0)
                    {
                        foreach (Poly2Ex poly2Ex in outputs)
                        {
                            // The merged outline is still flat; it is projected vertically onto
                            // the face's plane and paired with the face's tag.
                            Poly3Ex poly3Ex = Poly2ExPlanepn3Plus(face.plane, poly2Ex);
                            if (poly3Ex != null)
                                rv.Add(new VisibleSurface(face.tag, poly3Ex));
                        }
                    }

                }
                return rv;
            }
            catch
            {
                // Any exception, from tessellation or the polygon operations, ends Compute with an
                // empty list instead of partial results.
                return new List<VisibleSurface>();
            }
        }
        #endregion Member Function
    }
}
