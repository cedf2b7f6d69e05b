/*
 * Inserts tie pieces and trimmer joists into the roof and places end saw cuts on roof-edge beams;
 * every method reads the shared `roof` field or works on nodes taken from it.
 * `TiePiecesInsertIntoRoof` matches new tie axes against existing tie pieces. It then rebuilds or
 * creates `BeamTiePiece` objects and deletes leftovers that carry no manual flags.
 * `TiePiecesInsertTrimmerJoists` does the same reconciliation for tie-piece trimmer joints, crease
 * by crease, through `ValidateTies`. `AddNcNodeToSaw` finds the crease edges touching a beam's
 * lower and upper end points, builds cutting planes from them and passes them to
 * `CncSaws.CNC_PlaceSaw`. For paired edges it calls `MergeRoofEdgePairs`, which uses
 * `CreateNCLinesPlaneExact` and `IsSawerInRoofEdge` to align a plane with a neighbouring node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Messages;
using Brivelin.CyAEC.Project;
using Brivelin.CyAEC.Project.Layout;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Tools;
using Brivelin.CyRoof;
using Brivelin.CyRoof.Structure;
using Brivelin.CySolid.Shapes;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using FenviVan.MelvaTix.StringText;
using FenviVan.MelvaTix.CommonUtils;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Walls;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Openings;
using FenviVan.MelvaTix.CommonUtils.Roof;
using FenviVan.MelvaTix.Messages;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Structure;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class RoofStaticalStructure
    {
		/// <summary>
		/// Returns only the tie pieces created in this call, and only those attached to a roof
		/// surface. Reused tie pieces are updated in place and are not returned. Existing tie
		/// pieces left unmatched are deleted unless they carry a manual flag. Any exception is
		/// logged and yields null instead of a list.
		/// </summary>
		public BaseObjectCollList TiePiecesInsertIntoRoof(RayXYZArray axisList, BaseObjectCollList existTieList, 
			              bool alwaysOverride)
		{
            try
            {
                BaseObjectCollList newTiePices = new BaseObjectCollList();
                // Vorhandene Hilfsaxen mit den Axen ùberschreiben, falls eine Ûbereinstimmung besteht.
                RayXYZArray newTieAxes = axisList;
                if (!alwaysOverride)
                {
                    if (existTieList.Count > 0)
                    {
                        // In this branch only new axes lying on an existing tie axis go into
                        // `newTieAxes`; new axes without a match are not processed at all.
                        newTieAxes = new RayXYZArray();
                        double lambda = 0;
						// Each ray built from an existing tie carries that `BeamTiePiece` in its
						// Tag, which is read back when the parent tie is recorded.
						RayXYZArray existTieAxes = TiePieces2RayList(existTieList);

						foreach (RayXYZ newAx in axisList.Rays)
                        {
							RayXYZ existAx = null;
                            foreach (RayXYZ existRays in existTieAxes.Rays)
                            {
                                // The first existing axis that passes the line-on-line test within
                                // a tolerance of 0.1 wins, and the search stops there.
                                if (RayXYZ.LineAboutLine(newAx, existRays, 0.1, ref lambda))
                                {
                                    existAx = existRays;
                                    break;
                                }
                            }
                            if (existAx != null)
                            {
                                newTieAxes.Add(newAx);
                                TiePieceAxData axData = newAx.Tag as TiePieceAxData;
                                if (axData != null)
                                {
                                    axData.parentTiePice = existAx.Tag as BeamTiePiece;
                                    // An unclipped match is taken out of the pool, so no later new
                                    // axis can bind to the same tie. A clipped match stays in the
                                    // pool, so several clipped axes can name one parent tie.
                                    if (!axData.IsClipped)
                                    {
                                        existTieAxes.Rays.Remove(existAx);
                                    }
                                }
                            }
                        }
                    }
                }
                // A failure to read the material (for example, an index outside the collection) is
                // only logged; new ties then copy from a null material.
                AECMaterial tieMaterial = null;
                try
                {
                    int mm_tiePiece = 7;
                    tieMaterial = roof.RoofProps.Materials[mm_tiePiece] as AECMaterial;
                }
                catch (Exception ex)
                {
                    Logging.Log(this, ex);
                }
                BaseNcBeamProperties txp = new BaseNcBeamProperties(typeof(BeamTiePiece),
														             eNcBeamTypes.FreeTimber, true);

                // Starts with every existing tie. Each tie reused below is struck off, and what
                // remains is deleted after the loop.
                BaseObjectCollList removableTiePiecesList = new BaseObjectCollList(existTieList);
                // Records ties already rebuilt. A second axis pointing at the same parent tie
                // falls through to the else branch and gets a new tie instead of rebuilding the
                // same one twice.
                BaseObjectCollList scannedList = new BaseObjectCollList();

                for (int i = 0; i < newTieAxes.Rays.Count; i++)
                {
                    RayXYZ axis = newTieAxes.Item(i);

                    // Axes for which no NC node can be built are skipped entirely, so their parent
                    // ties stay in the removal list.
                    NcNode tiePieceNode = TiePieceGetNcNode(axis);
                    if (tiePieceNode != null)
                    {
                        TiePieceAxData axData = axis.Tag as TiePieceAxData;
                        BeamTiePiece existTie = axData.parentTiePice;
						if (existTie != null && !scannedList.Contains(existTie))
                        {
                            scannedList.Add(existTie);
							
							// A tie without manual geometry gets a fresh tree with the new node as
							// its root child, and its solid is rebuilt. A geometrically manual tie
							// only takes over the node's Tag, so the user's geometry is kept.
							if (!existTie.IsManuel(ComponentManuelFlags.geometrical))
                            {
                                NcTree tree = new NcTree();
                                existTie.Bough = tree.Root.AddClient(tiePieceNode);
                                existTie.ConstructSolidGeometry();
                            }
                            else
                            {
                                existTie.Bough.Tag = tiePieceNode.Tag; 
                                // do not build geometry !!!
                            }
                            removableTiePiecesList.Remove(existTie);
                        }
                        else
                        {
							// Each new tie gets its own copy of the shared template properties,
							// bound to this axis's node.
							BaseNcBeamProperties cloned_txp = new BaseNcBeamProperties(txp, tiePieceNode);
							
							// With no roof, the tie is created without a document.
							Document doc = null;
                            if (roof != null)
                            {
                                doc = roof.Document;
                            }
                            BeamTiePiece tie = new BeamTiePiece(doc, cloned_txp);
                            tie.CopyMaterialFrom(tieMaterial);
							
                            // The crease and beam references come from the first cut plane's Tag,
                            // with the second plane as fallback. If neither carries
                            // `CutPlaneData`, the new tie is dropped silently.
                            CutPlaneData cData = axData.cutInfo.mPlane1.Tag as CutPlaneData;
                            if (cData == null)
                            {
                                cData = axData.cutInfo.mPlane2.Tag as CutPlaneData;
                            }
                            if (cData != null)
                            {
                                BaseRoofSurface parentSurface =
                                    cData.parentBeam.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;
                                if (parentSurface != null)
                                {
                                    Crease rc = cData.parentCrease.CreaseProperties.Data;
                                    if (rc != null)
                                    {
                                        // Stores the position of the axis's template in the
                                        // crease's tie-piece list as the `TempIndex` attribute.
                                        // When IndexOf returns -1, no attribute is written.
                                        int tpByDefaultIdx = rc.TiePieces.IndexOf(axData.tiePieceTemplate);
                                        if (tpByDefaultIdx >= 0)
                                        {
                                            tiePieceNode.Attributes.Set(new NcAttribute("TempIndex", tpByDefaultIdx.ToString(), false));
                                        }
                                    }
                                    // A new tie is returned and attached only when its beam has a
                                    // `BaseRoofSurface` ancestor. Otherwise it is discarded after
                                    // a debug log entry.
                                    newTiePices.Add(tie);
                                    parentSurface.AddChildElement(tie, false);
                                }
                                else
                                {
                                    Logging.Log(this, "--> no referece to a roof surface", LoggingType.Debug);
                                }
                            }
                        }
                    }
                }
				// remove not longer used TiePieces
                foreach (IBaseObject o in removableTiePiecesList)
                {
                    // Deletes leftover ties from their parent, but keeps any tie flagged as
                    // copied, geometrical, transformed or rotated. Ties whose parent is not an
                    // `AECElement` are left untouched.
                    BeamTiePiece tiePield = (BeamTiePiece)o;
                    AECElement parent = tiePield.Parent as AECElement;
                    if (parent != null)
                    {
                        if (!(tiePield.IsManuel(ComponentManuelFlags.copied) ||
                              tiePield.IsManuel(ComponentManuelFlags.geometrical) ||
                              tiePield.IsManuel(ComponentManuelFlags.transformed) ||
                              tiePield.IsManuel(ComponentManuelFlags.rotated)
                              )
                            )
                        {
                            parent.RemoveChildElement(tiePield, false);
                        }
                    }
                }
                return newTiePices;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
		}

        /// <summary>
        /// Reconciles trimmer joints for every crease found below the roof. Exceptions are logged,
        /// and processing stops for the creases not yet visited.
        /// </summary>
        public void TiePiecesInsertTrimmerJoists(RayXYZArray trimmerAxArray)
        {
            try
            {
                foreach (IBaseObject roofPartObject in roof.FindChildren(typeof(BaseRoofCrease), true))
                {
                    BaseRoofCrease bp = (BaseRoofCrease)roofPartObject;
                    // Collects only trimmer joints without geometric manual edits, then keeps only
                    // those marked as tie-piece trimmers. Other trimmer joints are never touched
                    // here.
                    BaseObjectCollList oldElements = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(bp,
																			typeof(BeamTrimmerJoint), true);
                    BaseObjectCollList oldTrimmers = new BaseObjectCollList();
                    foreach (IBaseObject oldElement in oldElements)
                    {
                        BeamTrimmerJoint gp = (BeamTrimmerJoint)oldElement;
                        if (gp.IsTiePieceTrimmer)
                        {
                            oldTrimmers.Add(gp);
                        }
                    }
					
                    RayXYZArray newTrimmers = new RayXYZArray();
                    // Picks the axes whose tag names this crease as parent; axes without
                    // `ITrimmerJointAxData` are ignored.
                    foreach (RayXYZ rd in trimmerAxArray.Rays)
                    {
						ITrimmerJointAxData trimmerData = rd.Tag as ITrimmerJointAxData;
						
						if (trimmerData != null)
						{
							if (trimmerData.parentCrease.Equals(bp))
							{
								newTrimmers.Add(rd);
							}
						}
                    }
					
                    // `ValidateTies` receives `oldTrimmers` by ref and can shrink it. When a
                    // crease has no matching axes, the call is skipped and all of its old
                    // tie-piece trimmers are deleted below.
                    if (newTrimmers.Count > 0)
                    {
                        ValidateTies(bp, newTrimmers, ref oldTrimmers);
                    }
                    // Whatever is still in `oldTrimmers` at this point is removed from the crease.
                    foreach (IBaseObject old in oldTrimmers)
                    {
                        BeamTrimmerJoint old_TP = (BeamTrimmerJoint)old;
                        bp.RemoveChildElement(old_TP, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

		/// <summary>
		/// Returns the edge's own NC node when its Typ equals `previewSaw`, otherwise the neighbour
		/// edge's node when that one matches. It returns null when neither matches, when Info or
		/// the neighbour is missing, or when an exception is logged.
		/// </summary>
		private NcNode IsSawerInRoofEdge(CyRoofEdge roofEdge, int previewSaw)
        {
            try
            {
                CyRoofEdgeInfo info = roofEdge.Info;
                if (info == null)
                {
                    return null;
                }
                NcNode n = info.NcComponent as NcNode;
                if (n != null && n.Typ == previewSaw)
                {
                    return n;
                }
                CyRoofEdge otherLine = info.NeighbourEdge;
                if (otherLine == null)
                {
                    return null;
                }
                info = otherLine.Info;
                if (info == null)
                {
                    return null;
                }
                n = info.NcComponent as NcNode;
                if (n != null && n.Typ == previewSaw)
                {
                    return n;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }

		private bool CreateNCLinesPlaneExact(Vector3 a, Vector3 b, CyRoofEdge roofEdge, double xOffset, 
											NcPage page3D, ref PlanePN correctPlane)
        {
            try
            {
                // Proceeds only when this edge or its neighbour carries a node of type 10019;
                // otherwise it returns false and the caller builds a fallback plane.
                NcNode otherSide = IsSawerInRoofEdge(roofEdge, 10019);
                if (otherSide != null)
                {
                    // Places an xz plane at `xOffset` times the page width. With -0.5 or 0.5 this
                    // is one side face of the current beam.
                    PlanePN xzPlane = new PlanePN(page3D.GetPlaneXZ(xOffset * page3D.sizeY));
                    NcPage outerPage = new NcPage(otherSide, eRefPageTyp.yzPlane, true);
                    // Intersects the neighbour node's two extreme rays, at half its width on each
                    // side, with that side plane.
                    RayXYZ upperRay_yz = new RayXYZ(outerPage.GetRay(-0.5 * outerPage.sizeY, 0));
                    RayXYZ lowerRay_yz = new RayXYZ(outerPage.GetRay(0.5 * outerPage.sizeY, 0));
                    Vector3 upper_xz_P0 = upperRay_yz.InterSection(xzPlane);
                    if (upper_xz_P0 != null)
                    {
                        Vector3 lower_xz_P0 = lowerRay_yz.InterSection(xzPlane);
                        if (lower_xz_P0 != null)
                        {
                            Vector3 chosenP0 = new Vector3(upper_xz_P0);
                            // Of the two intersection points, keeps the one with the smaller
                            // `GetLambdaPlumb` value along a→b.
                            double upper_lambda = Vector3.GetLambdaPlumb(a, b, upper_xz_P0);
                            double lower_lambda = Vector3.GetLambdaPlumb(a, b, lower_xz_P0);
                            if (lower_lambda < upper_lambda)
                            {
                                chosenP0 = lower_xz_P0;
                            }
                            Vector3 aBDist = b - chosenP0;
                            // The plane passes through the chosen point. Its horizontal normal is
                            // the xy part of (b − point) turned by 90°, so the plane is vertical
                            // and contains that direction. For example, point (0,0,0) and b
                            // (2,1,5) give the normal (−1,2,0)/√5.
                            correctPlane = new PlanePN(chosenP0, Vector3.Normalize(new Vector3(-aBDist.y, aBDist.x, 0)));
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }

	    private void MergeRoofEdgePairs(bool createFinalSaws,
                                               NcNode ncPage, Vector3 a, Vector3 b,
                                               ref CyRoofEdge achse1, ref CyRoofEdge achse2,
                                               ref RayXYZ xAchse_1, ref RayXYZ xAchse_2,
                                               ref PlanePN achse_1_VPlane, ref PlanePN achse_2_VPlane)
        {
            // Expresses both edge rays in the local frame of a→b, so their y values measure their
            // sideways offset from the beam axis.
            Matrix34 matrix = Matrix34.Invert(Matrix34.FromTwoPoints(a, b));
            Vector3 zeroA = matrix.MultPoint(xAchse_1.Org);
            Vector3 oneA = matrix.MultPoint(xAchse_1.Org + xAchse_1.Dir);
            Vector3 zeroB = matrix.MultPoint(xAchse_2.Org);
            Vector3 oneB = matrix.MultPoint(xAchse_2.Org + xAchse_2.Dir);
            double ymin = (Util.Min(zeroA.y, oneA.y));
            // Swaps the edges and rays so that `achse1` is the one reaching the smaller local y.
            // For example, edge 1 spans y 0.3..0.8 and edge 2 reaches −0.2, so they swap. The
            // output planes are assigned after the swap and follow the new order.
            if (Util.Min(zeroB.y, oneB.y) < ymin)
            {
                CyRoofEdge xy = achse1;
                achse1 = achse2;
                achse2 = xy;

                RayXYZ xay = xAchse_1;
                xAchse_1 = xAchse_2;
                xAchse_2 = xay;
            }
            // `a` and `b` are locals, so this reversal affects only the plane computation below,
            // not the caller's points.
            if (!createFinalSaws)
            {
                Vector3 xx = a;
                a = b;
                b = xx;
            }
            NcPage page3D = new NcPage(ncPage, eRefPageTyp.yzPlane, true);

            // Edge 1 is matched against the beam's −0.5 side face and edge 2 against the +0.5 side
            // face. If no neighbour node is found, each plane is vertical through the midpoint of
            // its edge ray, with a horizontal normal perpendicular to that ray.
            if (!CreateNCLinesPlaneExact(a, b, achse1, -0.5, page3D, ref achse_1_VPlane))
            {
                achse_1_VPlane = new PlanePN(xAchse_1.Org + xAchse_1.Dir * 0.5, Vector3.Normalize(new Vector3(-xAchse_1.Dir.y, xAchse_1.Dir.x, 0)));
            }
            if (!CreateNCLinesPlaneExact(a, b, achse2, 0.5, page3D, ref achse_2_VPlane))
            {
                achse_2_VPlane = new PlanePN(xAchse_2.Org + xAchse_2.Dir * 0.5, Vector3.Normalize(new Vector3(-xAchse_2.Dir.y, xAchse_2.Dir.x, 0)));
            }
        }
	
		/// <summary>
		/// Returns false for beams with manual geometry or when an exception is logged. Otherwise
		/// it returns true, even when no saw could be placed.
		/// </summary>
		private bool AddNcNodeToSaw(CyRoofEdge roofEdge, AECNcNodeElement pBeam)
        {
            try
            {
                if (pBeam.IsManuel(ComponentManuelFlags.geometrical))
                {
                    return false;
                }

                NcNode ncPage = pBeam.Bough;

                // Distance tolerance used to decide whether a crease edge endpoint touches one of
                // the beam's end points.
                double lOffset = 0.001;
                CyRoofEdgeInfo roofEdgeInfo = roofEdge.Info;
                CyRoofEdge otherSide = roofEdgeInfo.NeighbourEdge;

                CyRoofCreaseBase achse1 = roofEdgeInfo.ParentSurface.Crease;
                CyRoofCreaseBase achse2 = roofEdgeInfo.NeighbourSurface.Crease;
                RayXYZArray xArray_a1 = achse1.GetEdges(true);
                RayXYZArray xArray_a2 = achse2.GetEdges(true);

                CyRoofEdge a1_1 = null, a1_2 = null, a2_1 = null, a2_2 = null;
                RayXYZ x_a1_1 = null, x_a1_2 = null, x_a2_1 = null, x_a2_2 = null;
                Vector3 lowerEdgeP0 = null, lowerEdgeP2 = null;

				// Without curve points, the end points come from the roof edge itself. Otherwise
				// they come from the ray in the node's Tag, or from the page ray at half width and
				// half height offset.
				if (achse1.CurvePoints == null)    
				{
                    lowerEdgeP0 = new Vector3((Vector3)roofEdge);
                    lowerEdgeP2 = new Vector3(roofEdge.P2);
				}
				else
                {
					if (pBeam.Bough.Tag is RayXYZ)
					{
						RayXYZ myNodeAx = (pBeam.Bough.Tag as RayXYZ);
						lowerEdgeP0 = new Vector3(myNodeAx.Org);
						lowerEdgeP2 = myNodeAx.End;
					}
					else
					{
						NcPage page3D = new NcPage(ncPage, eRefPageTyp.xyPlane);
						RayXYZ rayXZPlane0 = page3D.GetRay(0.5 * page3D.sizeY, -0.5 * page3D.sizeZ);
						lowerEdgeP0 = new Vector3(rayXZPlane0.Org);
						lowerEdgeP2 = rayXZPlane0.End;
					}
				}				

                // Orders the points so that `lowerEdgeP0` has the smaller z. For example, z values
                // 3 and 1 are swapped, making the point with z 1 the lower end.
                if (lowerEdgeP0.z > lowerEdgeP2.z)
                {
                    // z_0 < z_2 richtig orientiert
                    Vector3 xx = new Vector3(lowerEdgeP0);
                    lowerEdgeP0 = lowerEdgeP2;
                    lowerEdgeP2 = xx;
                }

                foreach (RayXYZ x in xArray_a1.Rays)
                {
                    Vector3 x1 = x.Org, xEnd = x.Org + x.Dir;
                    bool x1_Lower = lowerEdgeP0.GetDistanceTo(x1) < lOffset;
                    bool x2_Lower = lowerEdgeP0.GetDistanceTo(xEnd) < lOffset;
                    bool x1_Upper = lowerEdgeP2.GetDistanceTo(x1) < lOffset;
                    bool x2_Upper = lowerEdgeP2.GetDistanceTo(xEnd) < lOffset;
                    // Skips the edge that runs from the lower to the upper end point in either
                    // direction, because that is the beam's own edge.
                    if (x1_Lower && x2_Upper || (x2_Lower && x1_Upper))
                    {
                        continue;
                    }
                    // On a crease with curve points, only side-1 edges whose type differs from
                    // this edge's type are considered; side 2 has no such filter.
                    if (achse1.CurvePoints == null || ((x.Tag as CyRoofEdge).Info.TypeID != roofEdgeInfo.TypeID))
                    {
                        // An edge touching either end point can fill that slot. A later match
                        // overwrites an earlier one until both slots are filled.
                        if (x1_Lower || x2_Lower)
                        {
                            a1_1 = x.Tag as CyRoofEdge;
                            x_a1_1 = x;
                        }
                        if (x1_Upper || x2_Upper)
                        {
                            a1_2 = x.Tag as CyRoofEdge;
                            x_a1_2 = x;
                        }
                        if (a1_1 != null && a1_2 != null)
                        {
                            break;
                        }
                    }
                }

                foreach (RayXYZ x in xArray_a2.Rays)
                {
                    Vector3 x1 = x.Org, xEnd = x.Org + x.Dir;
                    bool x1_Lower = lowerEdgeP0.GetDistanceTo(x1) < lOffset;
                    bool x2_Lower = lowerEdgeP0.GetDistanceTo(xEnd) < lOffset;
                    bool x1_Upper = lowerEdgeP2.GetDistanceTo(x1) < lOffset;
                    bool x2_Upper = lowerEdgeP2.GetDistanceTo(xEnd) < lOffset;
                    if (x1_Lower && x2_Upper || (x2_Lower && x1_Upper))
                    {
                        continue;
                    }
                    if (x1_Lower || x2_Lower)
                    {
                        a2_1 = x.Tag as CyRoofEdge;
                        x_a2_1 = x;
                    }
                    if (x1_Upper || x2_Upper)
                    {
                        a2_2 = x.Tag as CyRoofEdge;
                        x_a2_2 = x;
                    }
                    if (a2_1 != null && a2_2 != null)
                    {
                        break;
                    }
                }

                // Machining durch Richtungschneiden für Fase1 a1_1 - a2_1
                if (a1_1 != null || a2_1 != null)
                {
                    CyRoofEdge edge_1 = null, edge_2 = null;
                    RayXYZ ax_1 = null, ax_2 = null;
                    Vector3 aDir = null, aSecondDir = null;
                    Vector3 bDir = null;
                    Vector3 cDir = null, cSecondDir = null;
					Vector3 dSecondDir = null;

                    RoofCrease c1 = achse1.CreaseDataReference as RoofCrease;
                    RoofCrease c2 = achse2.CreaseDataReference as RoofCrease;

                    // No lower-end cut is placed unless both creases supply rafter head plane
                    // directions. Note that the ref arguments for the second crease are passed in
                    // a different order than for the first.
                    if (c1.GetRafterHeadPlaneDirs(ref aDir, ref aSecondDir, ref bDir)
                        && c2.GetRafterHeadPlaneDirs(ref cDir, ref dSecondDir, ref cSecondDir))
                    {
                        RayXYZ rayz = new RayXYZ(false, lowerEdgeP0, lowerEdgeP2 - lowerEdgeP0);
                        PlanePN axeA = null;
                        PlanePN axeC = null;
                        PlanePN Axe_3 = null, Axe_4 = null;

                        double xoffsetA = 0;
                        if (c1.Rafter.CutType1 == eRafterCutType.Birdsmouth)
                        {
                            xoffsetA = 0;
                        }

                        double xoffsetC = 0;
                        if (c2.Rafter.CutType1 == eRafterCutType.Birdsmouth)
                        {
                            xoffsetC = 0;
                        }

                        // A hip on side 1 gets a vertical plane through the hip's start point,
                        // with a horizontal normal perpendicular to the hip.
                        if (a1_1 != null && a1_1.IsTyp(RoofEdgeTypeID.Hip))
                        {
                            // At a lower verge point the plane is shifted by `topHeight`.
                            // `topHeight` is non-zero only if the adjacent surface's overhang is
                            // below the default verge visible length. For example, overhang 0.4,
                            // visible length 0.6 and wall 0.3 give a shift of 0.7. Lookup failures
                            // are swallowed and leave the shift at 0.
                            if (roofEdge.IsTyp(RoofEdgeTypeID.LowerVergePoint))
                            {
                                Vector3 pd = Vector3.Normalize(new Vector3(-x_a1_1.Dir.y, x_a1_1.Dir.x, 0));
                                double topHeight = 0;
                                try
                                {
                                    Vector3 toTopP = a1_1.P2;
                                    if (toTopP.z < ((Vector3)a1_1).z)
                                    {
                                        toTopP = a1_1;
                                    }
                                    CyRoofEdge hipPeek = a1_1.Info.ParentSurface.FindEdge(a1_1, RoofEdgeTypeID.FullEdge, toTopP, 0.0001);
                                    if (hipPeek != null)
                                    {
                                        CyRoofEdge adjacentTop = hipPeek.Info.NeighbourSurface.FindEdge(hipPeek, RoofEdgeTypeID.UnteresSeitenoffset, toTopP, 0.0001);
                                        if (adjacentTop != null)
                                        {
                                            double verticalWidth = roof.RoofProps.DefaultVergeProps.VisibleLength;
                                            double reachFindet = adjacentTop.Info.ParentSurface.Crease.Overhang;
                                            if (reachFindet < verticalWidth)
                                            {
                                                topHeight = reachFindet + adjacentTop.Info.ParentSurface.Crease.ParentSection.WallThickness;
                                            }
                                        }
                                    }
                                }
                                catch { }

                                axeA = new PlanePN(new Vector3((Vector3)a1_1), pd);
                                axeA.InParallelDisplace(topHeight);
                            }
                            else
                            {
                                Vector3 pd = Vector3.Normalize(new Vector3(-x_a1_1.Dir.y, x_a1_1.Dir.x, 0));
                                axeA = new PlanePN(new Vector3((Vector3)a1_1), pd);
                                axeA.InParallelDisplace(-xoffsetA);
                            }
                        }
                        else if (a1_1 != null && a1_1.IsTyp(RoofEdgeTypeID.UnteresSeitenoffset))
                        {
                            // A lower side offset edge yields a plane through its midpoint along
                            // `aDir`. When `bDir` is set, it also yields a second plane shifted by
                            // `aSecondDir`.
                            axeA = new PlanePN(x_a1_1.Org + x_a1_1.Dir * 0.5, aDir);
                            axeA.InParallelDisplace(-xoffsetA);

                            if (bDir != null)
                            {
                                Axe_3 = new PlanePN(axeA.Point + aSecondDir, bDir);
                            }
                        }
                        else if (a1_1 != null)
                        {
                            // These edge types are not cut on their own here; they are held for
                            // the paired handling below.
                            if (a1_1.IsTyp(RoofEdgeTypeID.SlopedHip) ||
                                  a1_1.IsTyp(RoofEdgeTypeID.FullEdge) ||
                                  a1_1.IsTyp(RoofEdgeTypeID.VergePoint) ||
                                  a1_1.IsTyp(RoofEdgeTypeID.ObererDachfirst) ||
                                  a1_1.IsTyp(RoofEdgeTypeID.LowerVergePoint))
                            {
                                edge_1 = a1_1;
                                ax_1 = x_a1_1;
                            }
                        }
                        if (a2_1 != null && a2_1.IsTyp(RoofEdgeTypeID.UnteresSeitenoffset))
                        {
                            axeC = new PlanePN(x_a2_1.Org + x_a2_1.Dir * 0.5, cDir);
                            axeC.InParallelDisplace(-xoffsetC);

                            if (cSecondDir != null)
                            {
                                Axe_4 = new PlanePN(axeC.Point + dSecondDir, cSecondDir);
                            }
                        }
                        else if (a2_1 != null)
                        {
                            if (a2_1.IsTyp(RoofEdgeTypeID.SlopedHip) ||
                                 a2_1.IsTyp(RoofEdgeTypeID.FullEdge) ||
                                 a2_1.IsTyp(RoofEdgeTypeID.VergePoint) ||
                                 a2_1.IsTyp(RoofEdgeTypeID.ObererDachfirst) ||
                                 a2_1.IsTyp(RoofEdgeTypeID.LowerVergePoint))
                            {
                                edge_2 = a2_1;
                                ax_2 = x_a2_1;
                            }
                        }
                        // When both sides hold pair-type edges, one combined saw is placed: a
                        // single vertical plane for an upper ridge meeting a sloped hip, otherwise
                        // the two merged planes.
                        if (edge_1 != null && edge_2 != null)
                        {
                            CyRoofEdge topFirst = null;
                            if (edge_1.IsTyp(RoofEdgeTypeID.ObererDachfirst) && edge_2.IsTyp(RoofEdgeTypeID.SlopedHip))
                            {
                                topFirst = edge_1;
                                ax_1 = ax_2;
                            }
                            if (edge_2.IsTyp(RoofEdgeTypeID.ObererDachfirst) && edge_1.IsTyp(RoofEdgeTypeID.SlopedHip))
                            {
                                topFirst = edge_2;
                            }
                            if (topFirst != null)
                            {
                                axeA = new PlanePN(ax_1.Org + ax_1.Dir * 0.5, Vector3.Normalize(new Vector3(-ax_1.Dir.y, ax_1.Dir.x, 0)));
                                CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP0, axeA, null, 0.2, true);
                            }
                            else
                            {
                                MergeRoofEdgePairs(false, ncPage, lowerEdgeP0, lowerEdgeP2, ref edge_1, ref edge_2, ref ax_1, ref ax_2, ref axeA, ref axeC);
                                CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP0, axeA, axeC, 0, true);
                            }
                        }
                        else
                        {
                            // CNC_PlaceSaw always receives a non-null first plane; a lone second
                            // plane is moved into the first slot. The `Axe_3`/`Axe_4` pair is
                            // placed as a separate cut.
                            if (axeA != null || axeC != null)
                            {
                                if (axeA == null)
                                {
                                    axeA = axeC;
                                    axeC = null;
                                }
                                CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP0, axeA, axeC, 0, true);
                            }
                            if (Axe_3 != null || Axe_4 != null)
                            {
                                if (Axe_3 == null)
                                {
                                    Axe_3 = Axe_4;
                                    Axe_4 = null;
                                }
                                CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP0, Axe_3, Axe_4, 0, true);
                            }
                        }
                    }
                }

                // Machining durch Richtungschneiden für Fase2 a1_2 - a2_2
                if (a1_2 != null || a2_2 != null)
                {
                    CyRoofEdge edge_1 = null, edge_2 = null;
                    RayXYZ ax_1 = null, ax_2 = null;
                    // At the upper end, only sloped hip, full edge and verge point edges lead to a
                    // cut.
                    if (a1_2 != null)
                    {
                        if (a1_2.IsTyp(RoofEdgeTypeID.SlopedHip) ||
                            a1_2.IsTyp(RoofEdgeTypeID.FullEdge) ||
                            a1_2.IsTyp(RoofEdgeTypeID.VergePoint))
                        {
                            edge_1 = a1_2;
                            ax_1 = x_a1_2;
                        }
                    }
                    if (a2_2 != null)
                    {
                        if (a2_2.IsTyp(RoofEdgeTypeID.SlopedHip) ||
                            a2_2.IsTyp(RoofEdgeTypeID.FullEdge) ||
                            a2_2.IsTyp(RoofEdgeTypeID.VergePoint))
                        {
                            edge_2 = a2_2;
                            ax_2 = x_a2_2;
                        }
                    }
                    PlanePN achse_1_VPlane = null;
                    PlanePN achse_2_VPlane = null;
                    if (edge_1 != null && edge_2 != null)
                    {
                        // Both sides present: the pair is merged without reversing a and b, and
                        // the cut is placed at the upper point `lowerEdgeP2`.
                        MergeRoofEdgePairs(true, ncPage, lowerEdgeP0, lowerEdgeP2, ref edge_1, ref edge_2, ref ax_1, ref ax_2, ref achse_1_VPlane, ref achse_2_VPlane);
                        CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP2, achse_1_VPlane, achse_2_VPlane, 0, true);
                    }
                    else if (edge_1 != null || edge_2 != null)
                    {
                        achse_2_VPlane = null;
                        achse_1_VPlane = null;
                        // One side only: a vertical plane is built through the midpoint of that
                        // edge, and it is moved into the first plane slot if needed.
                        if (edge_1 != null)
                        {
                            achse_1_VPlane = new PlanePN(ax_1.Org + ax_1.Dir * 0.5, Vector3.Normalize(new Vector3(-ax_1.Dir.y, ax_1.Dir.x, 0)));
                        }
                        if (edge_2 != null)
                        {
                            achse_2_VPlane = new PlanePN(ax_2.Org + ax_2.Dir * 0.5, Vector3.Normalize(new Vector3(-ax_2.Dir.y, ax_2.Dir.x, 0)));
                        }
                        if (achse_1_VPlane != null || achse_2_VPlane != null)
                        {
                            if (achse_1_VPlane == null)
                            {
                                achse_1_VPlane = achse_2_VPlane;
                                achse_2_VPlane = null;
                            }
                        }
                        CncSaws.CNC_PlaceSaw(ncPage, lowerEdgeP2, achse_1_VPlane, achse_2_VPlane, 0, true);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }
    }
}
