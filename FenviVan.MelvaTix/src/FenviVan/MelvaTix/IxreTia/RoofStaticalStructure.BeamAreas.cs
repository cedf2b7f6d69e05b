/*
 * Builds rafter and tie-piece geometry for roof creases. CreateCreaseRafters maps surface axes
 * into the crease frame with GetCreaseAxes and clips them for each roof surface. It then passes
 * each non-empty set to CreateBeamArea, which builds a divided beam area and adds one rafter per
 * ray that ComputeRafterRays returns. CreateRaftersToCopy projects one surface's rafters into
 * another crease's frame and returns copies that have no parent. GetSettingRafters groups roof
 * sections into paired and single entries, and the remaining helpers place tie-piece axes, find
 * neighbouring rafters and adjust joints and nodes. Most methods catch exceptions, and those with
 * a result then return null or false.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Linear;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyNcStruct.Geometry;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements.Beams.Trimmers;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Beams;
using Brivelin.CyUtil;

using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.GeoTools;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.IxreTia {
	public partial class RoofStaticalStructure {

        /// <summary>
        /// Builds a beam area on the surface's roof-surface tag, sized from the ray origins, and
        /// fills it with rafters. The rays must be non-empty, because AxisMeasure divides by
        /// rays.Count; CreateCreaseRafters only calls it when Count &gt; 0.
        /// </summary>
        internal BaseBeamArea CreateBeamArea(RayXYZArray rays, BaseRoofCrease rc, CyRoofSurface si, int manuelStatus) {
            try {
                BaseRoofSurface prs = ((Poly3W)si).Tag as BaseRoofSurface;
                double beamWidth = rc.CreaseProperties.Data.Rafter.Width;
                double beamHeight = rc.CreaseProperties.Data.Rafter.Height;
                // The span runs from the leftmost ray's left beam edge to the rightmost ray's
                // right beam edge. For example, rays at x = 0, 1, 2 with width 0.1 give minX =
                // -0.05 and maxX = 2.05.
                double minX = 1e+99;
                double maxX = -1e+99;
                foreach (RayXYZ ri in rays.Rays) {
                    minX = Util.Min(minX, ri.Org.x - 0.5 * beamWidth);
                    maxX = Util.Max(maxX, ri.Org.x + 0.5 * beamWidth);
                }
                BeamDivideProperties pd = new BeamDivideProperties(eDivideType.between_variable, typeof(BaseBeamArea), 0);
                pd.ManuelStatus |= manuelStatus;
                ParamFieldDivider dv = pd.Divider;
                // With the example above, AxisMeasure = (2.1 - 0.1) / 3 ≈ 0.667.
                dv.AxisMeasure = (maxX - minX - beamWidth) / rays.Count;
                dv.mStartPos = minX;
                dv.mEndPos = maxX;
                dv.mBeamHeight = beamHeight;
                dv.mBeamWidthLeft=dv.mBeamWidthRight=dv.mBeamWidth=beamWidth;
                dv.mAngleZ = 0;
                BaseBeamArea ba = new BaseBeamArea(roof.Document, pd, rc.BeamAreaBase);
                prs.AddChildElement(ba, false);
                ba.ConstructSolidGeometry ();
                AECElementList pages = ba.GetBeams ();
                // bojc is passed to ComputeRafterRays with no entries, and borjc receives every
                // beam of the new area.
                BaseObjectCollList bojc = new BaseObjectCollList ();
                BaseObjectCollList borjc = new BaseObjectCollList ();
                foreach (IAECElement ie in pages) {
                    BaseObject bo = (BaseObject)ie;
                    borjc.Add (bo);
                }
                RayXYZArray rs = new RayXYZArray ();
                // Each returned ray carries an AxisRayDistance tag, whose source beam properties
                // and NC node become the new rafter's properties.
                foreach (RayXYZ r in ComputeRafterRays (rc, bojc, borjc, rs).Rays) {
                    BaseNcBeamProperties np = new BaseNcBeamProperties (
                        (r.Tag as AxisRayDistance).parentBeam.BeamProperties, 
                        (r.Tag as AxisRayDistance).ncNode);
                    BeamRafter br = rc.CreateRafter (roof.Document, np);
                    ba.AddChildElement (br, false);
               }
                return ba;
            }
            catch (Exception ex) {
                Logging.Log (this, ex);
                return null;
            }
        }

        internal bool CreateCreaseRafters(BaseRoofCrease rc, RayXYZArray surAxis) {
			try {
				// Verge creases get no rafters but still count as success.
				if (rc.CreaseProperties.Data.IsVerge) {
					return true;
				}
                RayXYZArray clipped = GetCreaseAxes (rc, surAxis);
                foreach (Poly3 sur in rc.RoofSurfaces) {
                   
                    CyRoofSurface rs = (CyRoofSurface)sur;
                    RayXYZArray ca = AxisClipping.ClippAxisList(clipped, rs);
                    // A null result from CreateBeamArea has already been logged there and does not
                    // change the true returned here.
                    if (ca != null && ca.Count > 0) {
                        CreateBeamArea(ca, rc, rs, 0x40);
                    }
				}
				return true;
			}
			catch (Exception ex) {
				Logging.Log(this, ex);
				return false;
			}
		}
        /// <summary>
        /// Returns the surface axes that lie in the crease's local frame, either at rafter-axis
        /// height or on the bottom plane, with duplicates removed. A null input gives an empty
        /// array.
        /// </summary>
        internal RayXYZArray GetCreaseAxes(BaseRoofCrease rc, RayXYZArray surAxis) {
            if (surAxis == null) {
                return new RayXYZArray();
            }
            double bottomPlaneHeight = (rc.ParentRoofShape as AECRoofElement).GetLevelZ();

            // The crease matrix is combined with a shift down by the roof level, so local z = 0 is
            // the roof's bottom plane; the inverse maps global axis points into that frame.
            Matrix34 normalTransform = BaseBeamArea.GetCreaseMatrix(rc) * Matrix34.Translation(0.0, 0.0, -bottomPlaneHeight);
            Matrix34 invNT = Matrix34.Invert(normalTransform);
            double epsilon = 1e-4;
            RayXYZArray nrays = new RayXYZArray ();
            foreach (RayXYZ ri in surAxis.Rays) {
                Vector3 v3 = invNT.MultPoint(ri.Org);
                Vector3 v32 = invNT.MultPoint(ri.End);
                // Axes that rise or fall in the local frame (endpoint z differs by more than 1e-4)
                // are dropped.
                if (Util.Abs(v3.z-v32.z) > epsilon)continue;
                // An axis with constant local x is kept only if its local height matches
                // GetAxisHeight to within 0.001, after that height is scaled by the horizontal
                // fraction of the ray's direction.
                if (Util.Abs(v3.x - v32.x) < epsilon) {
                    double coef = Util.Sqrt(ri.Dir.x*ri.Dir.x + ri.Dir.y*ri.Dir.y)/ri.Dir.Length;
                    double axisHeight = GetAxisHeight(rc.CreaseProperties.Data.Rafter.Width, normalTransform, ri) * coef;
                    if (Util.Abs(v3.z - axisHeight) <= 0.001) {
                        nrays.Add(new RayXYZ(true,v3,v32));
                    }
                }
                else if ((Util.Abs(v3.z)<epsilon) && (Util.Abs(v32.z) < epsilon)) {
                    nrays.Add(new RayXYZ(true,v3,v32));
                }
            }
            RayXYZArray filtered;
            filtered = new RayXYZArray();
            // The first axis of each group that FindAxis matches is kept, and later matches are
            // skipped.
            foreach(RayXYZ r in nrays.Rays){
                if (FindAxis(r, filtered) == null) {
                    filtered.Add(r);
                }
            }
            nrays = filtered;
            return nrays;
        }
		/// <summary>
		/// Projects the rafters of src onto the crease frame of des and returns new, unparented
		/// BeamRafter objects, each tagged with its placed ray. A missing crease parent ends in the
		/// catch and gives null; a null clip result gives an empty list.
		/// </summary>
		public static BaseObjectCollList CreateRaftersToCopy(BaseRoofSurface src,BaseRoofSurface des, bool cutRafters) {
			try {
				BaseObjectCollList res = new BaseObjectCollList(); //list of rafters
                BaseRoofCrease rcSrc = src.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                BaseRoofCrease rcDes = des.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
				BaseObjectCollList srcRafters = src.FindChildren(typeof(BeamRafter),true);
                Matrix34 mxs = rcSrc.GetGlobalMatrix ();
                Matrix34 mxd = rcDes.GetGlobalMatrix ();
                Vector3 vx = new Vector3 (1, 0, 0);
                Vector3 vz = new Vector3 (0, 0, 1);
                Vector3 vxs = mxs.MultNormalNotNormalize (vx);
                Vector3 vxd = mxd.MultNormalNotNormalize (vx);
                // The creases count as reversed when their global x-axes point against each other;
                // the small negative threshold keeps near-perpendicular axes from counting as
                // reversed.
                bool reverse = Vector3.DotProduct (vxs, vxd) < -0.0017;

				RayXYZArray ra = new RayXYZArray();
				foreach(BeamRafter br in srcRafters){
                    AxisRayDistance ard = new AxisRayDistance ();
                    ard.parentBeam = br;
					Matrix34 mx = br.Bough.ComputeGlobalMatrix ();
					// Each source rafter becomes a horizontal ray from its bough origin along the
					// bough's x-axis, tagged with the source rafter.
					RayXYZ r = new RayXYZ(false,mx.Origin, mx.MultNormalNotNormalize(vx), ard);
					r.Dir.z = 0;
					r.Dir.Normalize ();
					ra.Add (r);
				}
                // A reversed destination flips each copied direction.
                double scale = 1;
                if (reverse) {
                    scale = -1;
                }
                Matrix34 mxdi = Matrix34.Invert (mxd);
                RayXYZArray rd = new RayXYZArray();
                // ri is the destination crease's x-axis line in global space, and each rafter ray
                // is cut with it to find where the copy starts.
                RayXYZ ri = new RayXYZ(false, mxd.Origin,vxd);
                Vector3 nd = mxd.MultNormalNotNormalize (vz); 
                foreach (RayXYZ r in ra.Rays) {
                    Vector3 inter = RayXYZ.InterSectionTwoRays(ri,r);
                    if (inter != null) {
                        RayXYZ nr = new RayXYZ(false,inter,r.Dir*scale,r.Tag);
                        nr.Dir.z = 0;
                        nr.Dir.Normalize ();
                        // The copy's far point is pierced through the vertical plane at the
                        // destination origin, and that point sets the new direction before the ray
                        // is moved into destination-local coordinates and flattened again.
                        Vector3 ninter = Vector3.PiercingVertialWidthPlane (nr.End, mxd.Origin, nd);
                        if (ninter != null) {
                            nr.Dir = ninter - inter;
                            nr = RayXYZ.TransCoordinates (nr, mxdi);
                            nr.Dir.z = 0;
                            nr.Dir.Normalize ();
                            rd.Add (nr);
                        }
                    }
                }
                CyRoofSurface desSurface = des.GetRoofSurface (mxdi);
                Poly3List l = new Poly3List ();
                l.Add (desSurface as Poly3);
                // Clipping runs against the destination surface alone, in destination-local
                // coordinates, through a structure for the destination's roof.
                RoofStaticalStructure rss = new RoofStaticalStructure(des.FindParent(typeof(AECRoofElement)) as AECRoofElement);
                RayXYZArray ryp = rss.ClipRafterRays (rcDes, rd, null, l, cutRafters);
                if (ryp != null) {
                    double levelZ = rss.roof.GetLevelZ ();
                    foreach (RayXYZ r in ryp.Rays) {
                        (r.Tag as AxisRayDistance).ncNode.Movements.Add (new NcMovementTranslation (new Vector3(0, 0, levelZ)));
                        BaseNcBeamProperties np = new BaseNcBeamProperties (
                            (r.Tag as AxisRayDistance).parentBeam.BeamProperties, 
                            (r.Tag as AxisRayDistance).ncNode);
                        BeamRafter ra1 = new BeamRafter(src.Document,np);
                        r.Org.z += levelZ;
                        ra1.Tag = r;
                        res.Add(ra1);
                    }

                }
                return res;
            }
            catch (Exception ex) {
                Logging.Log(null, ex);
                return null;
            }
        }
        /// <summary>
        /// Groups roof sections for rafter setting: first each section that has an opposite section
        /// is paired, then every section without one becomes a single entry.
        /// </summary>
        internal RoofStaticalStructure.ForSettingRafter GetSettingRafters() {
            try {
                ForSettingRafter fsr = new ForSettingRafter();
                BaseObjectCollList creaseList = roof.FindChildren(typeof(BaseRoofSection), true);
                foreach (BaseRoofSection rs in creaseList) {
                    BaseRoofSection ros = rs.OpposideSection;
                    if (ros != null) {
                        // If the pair already exists and is a dormer entry, any section other than
                        // its mSec2 is added to it as an extra section.
                        ForSetting fst = fsr.IsExistObjWithSameSection(rs, ros);
                        if (fst == null) {
                            fsr.Add(rs, ros);
                        } else {
                            ForSettingDormer fsd = (fst as ForSettingDormer);
                            if (fsd != null) {
                                if (!rs.Equals(fsd.mSec2)) {
                                    fsd.AddExtSection(rs);
                                }
                            }
                        }
                    }
                }
                foreach (BaseRoofSection rs in creaseList) {
                    if (rs.OpposideSection == null) {
                        fsr.Add(new ForSettingSimple(rs));
                    }
                }
                return fsr;
            } catch (Exception ex) {
                Logging.Log(this, ex);
                return null;
            }
        }
        /// <summary>
        /// Moves a tie-piece end plane onto the purlin whose support height matches the tie piece
        /// to within 0.001. If no purlin matches or di is null, res stays unchanged.
        /// </summary>
        private void AlignPlaneToPurlin(bool source, AxisRayDistance di, TiePiece tp,RayXYZ aa, ref PlanePN res) {
            try {
                if (di == null) {
                    return;
                }
                double prec = .001;
                double suppHeight = tp.SupportHeight;
                Crease crease = di.parentCrease.CreaseProperties.Data;
                TemplatePurlin tpu = null;
                foreach (TemplatePurlin tpl in crease.Purlins) {
                    double sh = tpl.SuppHeight;
                    if (Util.Abs(suppHeight - sh) < prec) {
                        tpu = tpl;
                        break;
                    }
                }
                if (tpu == null) {
                    return;
                }
                Line3 l3 = (di.parentCrease.FindParent(typeof (BaseRoofSection)) as BaseRoofSection).SectionProperties.Data.ReferenceEdge;
                Vector3 vt = l3.p2-l3.p1;
                // vn is the reference edge's horizontal left normal. For an edge from (0,0) to
                // (10,0), vn = (0,1,0); with GroundDist 2 and Size.x 0.1 the plane point is (0,
                // 2.1, aa.Org.z) and its normal is (0,-1,0).
                Vector3 vn = Vector3.Normalize(new Vector3(-vt.y,vt.x,0));
                res.Point = l3.p1 + vn*(tpu.GroundDist+tpu.Size.x);
                res.Point.z = aa.Org.z;
                res.Normal = vn*-1;
            }
            catch (Exception ex) {
                Logging.Log(this, ex);
            }
        }
        /// <summary>
        /// Adds one or two tie-piece axes to res, running along the trimmer's base axis at the tie
        /// piece's top height between its two end planes.
        /// </summary>
        void AddTiePieceAxes(TrimmerFl tfl, TiePiece tp, ref RayXYZArray res) {
            try {
                double width = tp.Width;
                // ss is the absolute bottom of the tie piece and eh its top.
                double ss = tp.SupportHeight+roof.GetLevelZ();
                double eh = ss + tp.Height;
                PlanePN pn1 = tfl.GetPlane(tfl.mRafters1, eh, ss, tp);
                PlanePN pn2 = tfl.GetPlane(tfl.mRafters2, eh, ss, tp);
                if (pn1 == null && pn2 == null) {
                    return;
                }
                RayXYZ aa = new RayXYZ(tfl.mBaseAxis);
                aa.Org.z = eh;
                // half marks that one side had no rafter plane, so that side falls back first to
                // the trimmer's own plane and then to a plane through the axis end.
                bool half = pn1 == null || pn2 == null;
                if (pn1 == null) {
                    pn1 = tfl.GetPlane(true, eh, ss, roof.GetLevelZ());
                }
                if (pn2 == null) {
                    pn2 = tfl.GetPlane(false, eh, ss, roof.GetLevelZ());
                }
                // Last fallbacks are planes perpendicular to the axis, at its origin and at its
                // end point.
                if(pn1 == null) {
                    pn1 = new PlanePN(aa.Org,Vector3.Normalize(aa.Dir*-1));
                }
                if(pn2 == null) {
                    pn2 = new PlanePN(aa.Org+aa.Dir,Vector3.Normalize(aa.Dir*1));
                }
                // Untagged planes borrow the tag of the first rafter on their side, so purlin
                // alignment and width averaging can find a rafter.
                if (pn1.Tag == null && tfl.mRafters1 != null && tfl.mRafters1.Count > 0) {
                    pn1.Tag = tfl.mRafters1.Item(0).Tag;
                }
                if (pn2.Tag == null && tfl.mRafters2 != null && tfl.mRafters2.Count > 0) {
                    pn2.Tag = tfl.mRafters2.Item(0).Tag;
                }
                if (tp.Location == eTiePieceLocation.eBetween) {
                AxisRayDistance rd1 = pn1.Tag as AxisRayDistance;
                AxisRayDistance rd2 = pn2.Tag as AxisRayDistance;
                AlignPlaneToPurlin(true,rd1, tp,aa, ref pn1);
                AlignPlaneToPurlin(true,rd2, tp, aa, ref pn2);
                }
                Vector3 vs = aa.InterSection(pn1);
                Vector3 ve = aa.InterSection(pn2);
                AxisRayDistance rg = pn1.Tag as AxisRayDistance;
                if (rg == null) {
                    rg = pn2.Tag as AxisRayDistance;
                }
                if (rg != null) {
                    // The offset width is the mean of the tie piece and rafter widths. For
                    // example, 0.08 and 0.12 give 0.1; if the rafter width can't be read, the tie
                    // piece width stays.
                    try {
                        width = 0.5 * (width + rg.parentBeam.NcBeamProperties.Width);
                    }
                    catch {
                    }
                }
                aa = new RayXYZ(true,vs,ve);
                // Axes of 0.1 or shorter are dropped.
                if (aa.Dir.Length > 0.1) {
                    bool exist = false;
                    // A half-supported axis is skipped when it meets any axis already in res
                    // within 0.02.
                    if (half) {
                        foreach (RayXYZ r in res.Rays) {
                            if (RayXYZ.InterSectionTwoLines(aa, r, 0.02) != null) {
                                exist = true;
                                break;
                            }
                        }
                    }
                    if (!exist) {
                        switch (tp.Alignment) {
                        case eTiePieceAlignment.eMiddle:
                            aa.Tag = new TiePieceAttachInf(tp,pn1,pn2);
                            res.Add(aa);
                            break;
                        // Two axes are placed at ± width along the trimmer plane normal, so they
                        // end up 2 × width apart, and each attach record points to the other.
                        case eTiePieceAlignment.eDoubleSided:
                            RayXYZ aa1 = new RayXYZ(aa);
                            aa1.Org = aa.Org + tfl.mPlane.Normal * width;
                            aa.Org = aa.Org - tfl.mPlane.Normal * width;
                            TiePieceAttachInf tpa1 = new TiePieceAttachInf(tp,pn1,pn2);
                            TiePieceAttachInf tpa2 = new TiePieceAttachInf(tp,pn1,pn2);
                            aa.Tag = tpa1;
                            res.Add(aa);
                            aa1.Tag = tpa2;
                            res.Add(aa1);
                            tpa1.neighBour = tpa2;
                            tpa2.neighBour = tpa1;
                            break;
                        case eTiePieceAlignment.eLeft:
                            aa.Org = aa.Org + tfl.mPlane.Normal * width;
                            aa.Tag = new TiePieceAttachInf(tp,pn1,pn2);
                            res.Add(aa);
                            break;
                        default:
                            aa.Org = aa.Org - tfl.mPlane.Normal * width;
                            aa.Tag = new TiePieceAttachInf(tp,pn1,pn2);
                            res.Add(aa);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex) {
                Logging.Log(this, ex);
            }
        }
        /// <summary>
        /// Finds the rafters just outside the span from minX to maxX and the clear gaps to them.
        /// Only rays with near-zero x-direction are tested, and rs is read in list order.
        /// </summary>
        private void FindNeighbourRafters(double beamWidth, RayXYZArray rs, double minX, double maxX, out RayXYZ brLPre, out RayXYZ brRPre, out double dpm, out double dpp) {
            dpp = 0;
            dpm = 0;
            brLPre = null;
            brRPre = null;
            for (int i = 0; i < rs.Rays.Count; i++) {
                RayXYZ r = rs.Rays [i] as RayXYZ;
                if (Math.Abs (r.Dir.x) <= 0.0001) {
                    double dm = r.Org.x + 0.5 * beamWidth - 0.00000001;
                    // At the first tested ray whose right edge passes minX, the left neighbour is
                    // the entry just before it in the list, whatever its direction; at index 0
                    // there is none.
                    if (brLPre == null && dm > minX) {
                        if (i > 0) {
                            brLPre = rs.Rays [i - 1] as RayXYZ;
                        }
                    }
                    dm = r.Org.x - 0.5 * beamWidth + 0.00000001;
                    // The first tested ray whose left edge lies beyond maxX is the right
                    // neighbour, and the search stops there.
                    if (brRPre == null && dm > maxX) {
                        brRPre = r;
                        break;
                    }
                }
            }
            if (brLPre != null) {
                // Gaps are clamped at zero. For example, with width 0.1, rays at x = 0 and 1, minX
                // = 0.3 and maxX = 0.7, both dpm and dpp are 0.25.
                dpm = Math.Max (0, minX - (brLPre.Org.x + 0.5 * beamWidth));
            }
            if (brRPre != null) {
                dpp = Math.Max (0, brRPre.Org.x - 0.5 * beamWidth - maxX);
            }
            // Gaps below 1e-6 count as touching.
            if (dpm < 0.000001) {
                dpm = 0;
            }
            if (dpp < 0.000001) {
                dpp = 0;
            }
        }
        /// <summary>
        /// A missing joint counts as automatic; only a joint marked as manually set in geometry
        /// does not.
        /// </summary>
        private bool IsJointAutomatic(BeamTrimmerJoint bj) {
            if (bj == null) {
                return true;
            }
            if (bj.IsManuel (ComponentManuelFlags.geometrical)) {
                    return false;
            }return true;
        }
        /// <summary>
        /// Applies mx after the node's own matrix and returns the same node, or null if the
        /// transform throws.
        /// </summary>
        private NcNode  TransformNode(Matrix34 mx, RayXYZ r,NcNode node) {
            try {
                node.TransformCoordinates (true, node.Matrix * mx);
                return node;
            }
            catch {
                return null;
            }
        }
	}
}
