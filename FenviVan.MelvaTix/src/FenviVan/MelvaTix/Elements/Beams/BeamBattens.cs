/*
 * Builds the batten solids of a roof crease as a partial roof element. ConstructSolidGeometry
 * finds the parent BaseRoofCrease and reads its Crease data and batten settings. It returns with
 * no geometry when battens are switched off or the crease is a verge. It lays out lath rays in the
 * crease's local frame, clips them against the roof surfaces (or against the double-roof object's
 * surfaces when that option is on), and turns the pieces into boxes and swept profiles placed by
 * the crease's global matrix. When the crease has drag children, extra passes add laths below the
 * drag contours and swept laths along matching roof edges.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyGUI.Base;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

using Brivelin.CyCore;
using Brivelin.CyNcStruct.Lib3D;

using Brivelin.CySolid;

using Brivelin.CyRoof;

using Brivelin.CyUtil;

using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.GeoTools;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.Beams {

    /// <summary>
    /// Partial roof element whose solids are derived entirely from its parent crease's batten
    /// settings.
    /// </summary>
    [Serializable]
    public class BeamBattens : AECRoofPartialElement {

        #region constructors

        public BeamBattens(Document doc, BaseNcBeamProperties properties)
            : base(doc) {

            // The properties are registered first, then their visual materials are prepared and
            // applied to this element's visualization materials.
            objectProps.Add(properties);

            // 0045 FenviVan update visu materials
            properties.Materials.CloneOrInstantiateVisuMaterials();
            properties.Material.UpdateVisuMaterials(this.visualizationMaterials);
        }

        /// <summary>
		/// The copy constructor
		/// </summary>
        public BeamBattens(BeamBattens src)
            : base(src) {
        }

        public BeamBattens(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        #region serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
        #endregion

        /// <summary>Returns a deep copy of the BeamBattens object</summary>
        public override Object Clone() {
            // Clone gives the copy a new GUID. CloneUndo does not assign one.
            return new BeamBattens(this) { objectGuid = Guid.NewGuid() };
        }

        /// <summary>Returns a deep copy of the BeamBattens object</summary>
        public override object CloneUndo() {
            return new BeamBattens(this);
        }
        public override string GetTypeName(TypeNameCase nameCase) {
            switch (nameCase) {
                case TypeNameCase.Multi:
                    return ResourceHelper.GetString("strBeamBattens");
                default:
                    return ResourceHelper.GetString("strBeamBatten");
            }
        }

        public static void CreateAndInsert(FenviVan.MelvaTix.Tools.ToolMulti3D theTool, BeamValleyBoardProperties properties, CyRoofEdge edge)
        {
            try
            {
                Document doc = theTool.Document;
                var foil = theTool.FoilRef;
                var undoText = theTool.UndoTextRef;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Warning);
            }
        }

        #region construction methods
        public override void ConstructSolidGeometry() {
            // Note: do not call base.ConstructSolidGeometry()! Else we can't manipulate object independently
            // Important, see AECNcNodeElement.ConstructSolidGeometry()!
            try {
                if (visualizationObject != null) this.DisposeVisualizationObject(false);

                // delete all solids
                base.ClearSolidGeometry();

                // Without a parent crease there is nothing to lay out, and the element stays empty
                // after the clear.
                BaseRoofCrease candidate = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (candidate == null)
                    return;

                Crease crProps = candidate.CreaseProperties.Data as Crease;
                // All later sizes and distances (lath width and height, lathing distances, roof
                // distance) come from this Battens object.
                Battens battens = crProps.Battens;
                if (!battens.CreateBattens)
                    return;

				if (crProps.IsVerge)
                    return;

                // Double Roof
                Matrix34 matrix = (Matrix34)candidate.GetGlobalMatrix();
                if (crProps.WithDoubleRoof) {
                    // For a double roof the whole frame is lifted by GetVertWood of the
                    // double-roof height plus distance. Every solid below is placed with this
                    // lifted matrix.
                    double offset = crProps.GetVertWood(crProps.DoubleRoofHeight+crProps.DoubleRoofDistance);   // double vertical roof offset
                    matrix = matrix * Matrix34.Translation(new Vector3(0, 0, offset));
                }
                // Transformation is set to the same frame that is used to place the solids.
                Transformation.Matrix = new Matrix4(matrix);
                Transformation.InverseMatrix.GetMatrix34();

                // Read before Compute is called and used only to shift xValue.
                double distanceTO2Batten = battens.GetDistanceEavespointToSecendBatten();

                // The laths reach up to the crease's surfaces (their highest point plus the overhang
                // along the slope) and run across their whole width: ClippAxisList keeps a ray only
                // from its origin to origin + direction.
                double minX = 0.0, widthX = 1.0, maxY = 0.0;
                if (candidate.roofSurfaces != null && candidate.roofSurfaces.Count > 0) {
                    BBox3 surfacesBox = new BBox3();
                    foreach (Poly3 surface in candidate.roofSurfaces)
                        foreach (Vector3 point in surface.Points)
                            surfacesBox.Add(point);
                    minX = surfacesBox.min.x;
                    widthX = surfacesBox.max.x - surfacesBox.min.x;
                    maxY = surfacesBox.max.y;
                }
                // Battens are computed up to maxY plus the overhang measured along the slope. For
                // example, overhang 0.5 at a pitch whose cosine is 0.5 adds 1.0.
                battens.Compute(maxY + crProps.Overhang / Util.Cos(crProps.Pitch));

                Poly2List lattenList = new Poly2List();
                // CreateLocal fills lattenList with one profile per lath. Index 0 is handled
                // separately as the eaves lath, and the loop below takes only the first point of
                // each later profile as that lath's position.
                battens.CreateLocal(battens.LathWidth, battens.LathHeight, lattenList);
                // The overhang along the slope moves the lath row downslope. It is then shifted by
                // the distance to the second batten minus the first lathing distance.
                double xValue = (-crProps.Overhang / Util.Cos(crProps.Pitch)); // fabrication overhang = construction overhang
                xValue = xValue + distanceTO2Batten - battens.FirstLathingDistance;
                double zValue = battens.RoofDistance;

                RayXYZArray lattRays = new RayXYZArray();
                for (int i = 1; i < lattenList.Count; i++) {
                    Vector2 tmpPt = lattenList[i].Points[0];
                    // Each ray starts at minX and spans widthX along X, at the profile point's Y
                    // (shifted by xValue) and Z.
                    lattRays.Add(new RayXYZ(minX, tmpPt.x + xValue, tmpPt.y, widthX, 0, 0));
                }

                // The crease's own surfaces are used unless a double roof with an existing upper
                // object supplies its surfaces.
                Poly3List roofSurfaces = candidate.roofSurfaces;

                // Double Roof
                if (crProps.WithDoubleRoof) {
                    BaseRoofCreaseObj uperObject = candidate.DoubleRoofObj;
                    if (uperObject != null) {
                        roofSurfaces = uperObject.roofSurfaces;
                    }
                }

                // Rays are clipped against each surface and all pieces are collected. With no
                // surfaces the unclipped rays are kept.
                if (roofSurfaces.Count > 0) {
                    RayXYZArray newCreatedLattenRays = new RayXYZArray();

                    foreach (CyRoofSurface roofSurface in roofSurfaces) {
                        RayXYZArray rays = AxisClipping.ClippAxisList(lattRays, roofSurface);
                        if (rays != null) {
                            newCreatedLattenRays.AddRange(rays);
                        }
                    }
                    lattRays = newCreatedLattenRays;
                }

                EavesBoard eavesBoard = crProps.EavesBoard;
                double eavesBoardWidth = eavesBoard.Width;

                // The eaves lath ray is positioned eavesBoardWidth further upslope than its
                // profile for clipping, and the drag contours also clip it.
                Vector2 firstPoint = lattenList[0].Points[0];
                RayXYZ tiefenRay = new RayXYZ(minX, firstPoint.x + xValue + eavesBoardWidth, firstPoint.y, widthX, 0, 0);
                Poly3List axisClippPolies = new Poly3List();
                // Contours of the direct drag children, each tagged with its drag, act as extra
                // clip polygons.
                foreach (BaseRoofDragg roofDragg in candidate.FindChildren(typeof(BaseRoofDragg), false)) {
                    Poly2 visdraggKurve = BaseRoofDragg.GetContourPoly(roofDragg.DraggProps, candidate, true);
                    if (visdraggKurve != null) {
                        Poly3 fdraggKurve = new Poly3(visdraggKurve);
                        fdraggKurve.Tag = roofDragg;
                        axisClippPolies.Add(fdraggKurve);
                    }
                }
                RayXYZArray lattenRays = new RayXYZArray();
                lattenRays.Add(tiefenRay);
                if (roofSurfaces.Count > 0) {
                    RayXYZArray newCreatedLattenRays = new RayXYZArray();
                    foreach (CyRoofSurface roofSurface in roofSurfaces) {
                        RayXYZArray rays = AxisClipping.ClippAxisList(lattenRays, roofSurface, axisClippPolies);
                        if (rays != null) {
                            newCreatedLattenRays.AddRange(rays);
                        }
                    }
                    lattenRays = newCreatedLattenRays;
                }

                double eavesBoardHeight = zValue;
                // Swept laths sit at RoofDistance height, or at height 0 when an eaves board is
                // created.
                if (eavesBoard.WithCreateEavesBoard) eavesBoardHeight = 0;

                // The first profile's 2D points become a polygon in the YZ plane at X 0. This
                // polygon is the cross-section swept along each ray.
                Poly3 lattenPoly3 = new Poly3();
                foreach (Vector2 point in lattenList[0].Points) {
                    lattenPoly3.Points.Add(new Vector3(0.0, point.x, point.y));
                }

                foreach (RayXYZ ray in lattenRays.Rays) {
                    Solid tiefenlatte = new Solid();
                    tiefenlatte.Sweep(lattenPoly3, ray.Dir);

                    // eavesBoardWidth is subtracted again here, so the solid sits at the profile's
                    // own position although clipping used the shifted one.
                    Matrix4 mtxL = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y - eavesBoardWidth, ray.Org.z + eavesBoardHeight) * matrix);
                    tiefenlatte.Transform(mtxL);
                    tiefenlatte.Tag = ray;
                    solids.Add(tiefenlatte);
                }

                // The box size is set per ray: X is the ray length, Y the lath height and Z the
                // lath width. Pieces shorter than 0.001 are skipped.
                Vector3 lattenSize = new Vector3(1.0, battens.LathHeight, battens.LathWidth);
                for (int i = 0; i < lattRays.Count; i++) {
                    RayXYZ ray = lattRays.Item(i);

                    Solid latte = new Solid();
                    lattenSize.x = ray.Dir.Length;
                    if (lattenSize.x < 0.001)
                        continue;

                    latte.Box(lattenSize);

                    Matrix4 mtxL = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y, ray.Org.z + zValue) * matrix);
                    latte.Transform(mtxL);
                    latte.Tag = ray;
                    solids.Add(latte);
                }

                // This pass runs only when drag contours exist.
                if (axisClippPolies.Count > 0) {
                    // The large start value lets any contour lower it. kofMin ends as the smallest
                    // Y among all contour bounding boxes.
                    double kofMin = 100000000.0;
                    foreach (Poly3 p in axisClippPolies) {
                        BBox3 bbox = p.GetBBox();
                        kofMin = Util.Min(kofMin, bbox.min.y);
                    }
                    // The first extra lath lies one lathing distance plus one lath height below
                    // the eaves ray's Y plus the first lathing distance. The following laths step
                    // down by the lathing distance until kofMin is reached.
                    double firstLattY = tiefenRay.Org.y + battens.FirstLathingDistance - battens.LathingDistance - battens.LathHeight;
                    // Example: firstLattY 2.0, kofMin 0.5, lathing distance 0.3 gives (1.5 / 0.3)
                    // + 1 = 6 rays; a non-positive count gives none.
                    int numRays = (int)((firstLattY - kofMin) / battens.LathingDistance) + 1;
                    lattenRays = new RayXYZArray();
                    if (numRays > 0) {
                        double lattY = firstLattY;
                        for (int i = 0; i < numRays; i++) {
                            lattenRays.Add(new RayXYZ(minX, lattY, 0, widthX, 0, 0));
                            lattY -= battens.LathingDistance;
                        }
                    }

                    // The extra rays are clipped against the surfaces only, not against the drag
                    // contours.
                    if (roofSurfaces.Count > 0) {
                        RayXYZArray newCreatedLattenRays = new RayXYZArray();
                        foreach (CyRoofSurface roofSurface in roofSurfaces) {
                            RayXYZArray rays = AxisClipping.ClippAxisList(lattenRays, roofSurface);
                            if (rays != null) {
                                newCreatedLattenRays.AddRange(rays);
                            }
                        }
                        lattenRays = newCreatedLattenRays;
                    }

                    // Placed like the main laths: a box of ray length at zValue above the ray
                    // origin, skipping pieces shorter than 0.001.
                    for (int i = 0; i < lattenRays.Count; i++) {
                        RayXYZ ray = lattenRays.Item(i);

                        Solid latte = new Solid();
                        lattenSize.x = ray.Dir.Length;
                        if (lattenSize.x < 0.001)
                            continue;

                        latte.Box(lattenSize);

                        Matrix4 mtx = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y, ray.Org.z + zValue) * matrix);
                        latte.Transform(mtx);
                        latte.Tag = ray;
                        solids.Add(latte);
                    }

                    RayXYZArray cutRays = new RayXYZArray();
                    foreach (CyRoofSurface roofSurface in roofSurfaces) {
                        foreach (CyRoofEdge edge in roofSurface.GetEdgeList(false)) {
                            // Only edges whose info TypeID equals 1 become cut rays.
                            if (edge.Info.TypeID == 1)
                                cutRays.Add(new RayXYZ(true, edge, edge.P2, edge));
                        }
                    }

                    // zuAchse is the tolerance for treating a contour segment as level in Y and
                    // for the line test.
                    double zuAchse = 0.0001;
                    double zuTiefe = 0.0;
                    foreach (Poly3 polyTraufe in axisClippPolies) {
                        for (int i = 0; i < polyTraufe.Points.Count; ++i) {
                            int icn = i + 1;
                            // The index wraps to 0, so the last contour point pairs with the first
                            // and the contour is treated as closed.
                            if (icn >= polyTraufe.Points.Count) icn = 0;

                            // Only contour segments whose two end points have Y values within
                            // zuAchse of each other are compared with the cut edges.
                            if (Util.Abs(polyTraufe.Points[i].y - polyTraufe.Points[icn].y) < zuAchse) {
                                RayXYZ rayTraufe = new RayXYZ(true, polyTraufe.Points[i], polyTraufe.Points[icn]);
                                foreach (RayXYZ ray in cutRays.Rays) {
                                    // When a cut edge with non-zero length lies along the level
                                    // segment within tolerance, a profile is swept along that edge
                                    // at eaves-board height.
                                    if (ray.Dir.Length > 0.0001 && RayXYZ.LineAboutLine(rayTraufe, ray, zuAchse, ref zuTiefe)) {
                                        Solid tiefenlatte = new Solid();
                                        tiefenlatte.Sweep(lattenPoly3, ray.Dir);

                                        Matrix4 mtxL = new Matrix4(Matrix34.Translation(ray.Org.x, ray.Org.y, ray.Org.z + eavesBoardHeight) * matrix);
                                        tiefenlatte.Transform(mtxL);
                                        tiefenlatte.Tag = ray;
                                        solids.Add(tiefenlatte);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any failure in the layout is logged as a warning, and the solids created up to
                // that point remain in the list.
                Logging.Log(this, ex.StackTrace, LoggingType.Warning);
            }
        }

        #endregion
    }
}
