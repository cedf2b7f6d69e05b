/*
 * Builds a roof's automatic timber structure. CreateRoofStructure is the entry point and, for a
 * BaseRoofShape roof, constructs sections and dormers first. It then runs, in order, ridge-area
 * creation, per-crease rafter placement, hall purlins, sheet cladding, rafter cutting, and tie
 * pieces or obstacles. Rafter and purlin placement each remove the earlier areas of a roof
 * surface, fill a BeamDivideProperties divider from ray positions or crease settings, attach a new
 * beam area to the surface and construct its geometry. The crease's axisSurfaceRays and
 * claddingSurfaces lists are read by matching index, and cladding creation removes entries from
 * claddingSurfaces, which is why purlins are built before cladding. The shape's IsFreeTimberWork
 * flag is switched during the run and restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CySolid;
using Brivelin.CyVisu;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Dialog;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof.Cladding;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.GeoTools;
using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// This class is a base static structure class,
    /// which provides methods to compute beam-production-rows for a ray-span
    /// or a row set to delegate the result to the rafter creator
    /// </summary>
    public class RoofStructureAutomatic :
        RoofStaticalStructure 
    {        
        public RoofStructureAutomatic(AECRoofElement roof) : base(roof)
        {
        }

        #region RafterPlacement

        /// <summary>
        /// Places rafters on one roof surface. It computes the x-range the rafters cover,
        /// configures a divider, builds a BaseBeamArea under the surface, then adds extra rafters
        /// for split supports. The result is null when the crease does not use rafters or when any
        /// step throws. Rays for the added rafters are appended to roofCrease.axisSurfaceRayList,
        /// which CreateParalRafters resets to null before it processes the crease's surfaces.
        /// </summary>
        internal BaseBeamArea CreateAutomaticRafterPlacement(
               RayXYZArray roofAxisProdProd, BaseRoofCrease roofCrease,
                CyRoofSurface poly,  int solidGeometryIdent)
        {
            // Creases whose data does not enable the rafter component get no area, and nothing is
            // removed or added here.
            if (!roofCrease.CreaseProperties.Data.IsComponentUsed(RoofComponentType.Rafter))
            {
                return null;
            }

            try
            {
                // A Tag that is not a BaseRoofSurface gives null here; the AddChildElement call
                // below then throws, so the method logs and returns null.
                BaseRoofSurface roofSurface = poly.Tag as BaseRoofSurface;

                // The list is created only when missing because CreateParalRafters sets it to null
                // once per crease; later surfaces of the same crease keep appending to the list
                // made by the first.
                roofCrease.axisSurfaceRayList = roofCrease.axisSurfaceRayList ?? new RayXYZArray();

                //--- compute beam area

                double beamWidth = roofCrease.CreaseProperties.Data.Rafter.Width;
                double beamHeight = roofCrease.CreaseProperties.Data.Rafter.Height;
                // The bounds start at opposite extremes so that the first point processed sets
                // both of them.
                double startBound = 1e+99;
                double endBound = -1e+99;
                BeamDivideProperties divideProps = null;

                //--- compute axis values
                if (roof.RoofProps.DefaultRafterDivideType == ePlacementType.Standard)
                {
                    foreach (RayXYZ ray in roofAxisProdProd.Rays)
                    {
                        // Standard placement bounds the rafters by the outer ray origins widened
                        // by half a rafter: rays at x = 0, 600 and 1200 with width 80 give
                        // startBound -40 and endBound 1240.
                        startBound = Util.Min(startBound, ray.Org.x - 0.5 * beamWidth);
                        endBound = Util.Max(endBound, ray.Org.x + 0.5 * beamWidth);
                    }
                    // These ray-based bounds are paired with a between_variable divider, so
                    // set_BeamDivideProperties_Divider_Variable takes its spacing from the ray
                    // positions.
                    divideProps = new BeamDivideProperties(eDivideType.between_variable,
                        typeof(BaseBeamArea), 0);
                }
                else
                {
                    // Other placement types bound the rafters by the surface polygon's own
                    // x-extent instead of the ray positions, again widened by half a rafter on
                    // each side.
                    foreach (Vector3 point in poly.Points)
                    {
                        startBound = Util.Min(startBound, point.x - 0.5 * beamWidth);
                        endBound = Util.Max(endBound, point.x + 0.5 * beamWidth);
                    }
                    // A between_invariable divider is used here;
                    // set_BeamDivideProperties_Divider_Variable handles it in its second branch,
                    // which takes the spacing from the middle rays.
                    divideProps = new BeamDivideProperties(eDivideType.between_invariable,
                        typeof(BaseBeamArea), 1);
                }

                //--- setup division parameter
                set_BeamDivideProperties_Divider_Variable(
                    divideProps, roofAxisProdProd,
                    solidGeometryIdent,
                    beamWidth, beamHeight,
                    startBound, endBound);
                
                //--- create area (for data management) 
                BaseBeamArea area = new BaseBeamArea(
                    roof.Document, divideProps, roofCrease.CreaseBaseMatrix);                

                //--- add it to roof
                roofSurface.AddChildElement(area, false);
                // The area is attached to the surface before its geometry is constructed, and
                // GetBeams is called only after this construction.
                area.ConstructSolidGeometry();

                area.DivideProperties.Divider.mBeamHeightOrientation =
                    BeamTools.ePlacePosHeightTyp.top;
                AECElementList beams = area.GetBeams();

                // The area's beams are copied into a BaseObjectCollList for SplitSuppRays. The
                // same container is then cleared and reused to collect the added rafters.
                BaseObjectCollList container = new BaseObjectCollList();
                foreach (BaseObject beam in beams)
                {
                    container.Add(beam);
                }

                //--- Create additional beams on demand
                RayXYZArray doubleSuppRays = new RayXYZArray();
                // SplitSuppRays receives the area's beams and an empty doubleSuppRays. Each
                // returned ray is read as carrying a RafterProductionSupport that names a parent
                // beam and node; whatever it leaves in doubleSuppRays is handled further down.
                RayXYZArray doubleSuppAdditionalRays = SplitSuppRays(roofCrease, container, null, null,
                    doubleSuppRays);
                container.Clear();
                foreach (RayXYZ ray in doubleSuppAdditionalRays.Rays)
                {
                    // A ray without a RafterProductionSupport tag makes supp null, and the next
                    // statement throws into the catch.
                    RafterProductionSupport supp = ray.Tag as RafterProductionSupport;

                    // The new rafter copies the parent beam's properties combined with the
                    // support's node and is built through the crease's CreateRafter.
                    BaseNcBeamProperties bShP = new BaseNcBeamProperties(
                        supp.parentBeam.BeamProperties, supp.ncNode);
                    BeamRafter newBeam = roofCrease.CreateRafter(roof.Document, bShP);
                    area.AddChildElement(newBeam, false);
                    container.Add(newBeam);
                    newBeam.ConstructSolidGeometry();

                    // The support is repointed to the new rafter and its Bough, so later readers
                    // of these rays in axisSurfaceRayList refer to the added rafter rather than
                    // the one it was split from.
                    supp.ncNode = newBeam.Bough;
                    supp.parentBeam = newBeam;
                }

                // Only the rays of added rafters go into the crease list here; rays for the area's
                // own rafters are not appended.
                roofCrease.axisSurfaceRayList.AddRange(doubleSuppAdditionalRays);

                //--- rest of double supp rays or whole list will be insert into roof
                if (doubleSuppRays != null && doubleSuppRays.Count > 0)
                {
                    BaseObjectCollList restAreaChildren =
                        new BaseObjectCollList();
                    // Rays left in doubleSuppRays are inserted directly into the roof with an
                    // empty child list instead of being placed in this area.
                    InsertIntoRoof(roofCrease, doubleSuppRays, restAreaChildren);
                }

                return area;
            }
            catch (Exception ex)
            {
                // Any exception is logged and becomes a null result; children already added to the
                // surface or area before the failure stay where they are.
                Logging.Log(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Fills the area's divider from the rafter axis rays. A ParamDivideVariable gets either
        /// explicit border and inner spacings or an even spacing derived from the bounds. A
        /// ParamDivideInvariable gets the bounds and, for more than three rays, the gap between the
        /// two middle rays. Any other divider type only receives the manual-status bits.
        /// </summary>
        static private void set_BeamDivideProperties_Divider_Variable(
            BeamDivideProperties divideProps,
            RayXYZArray roofAxisProdProd,
           int manuelIdent, double beamWidth, double beamHeight, 
           double startBound, double endBound) 
        {
            // The caller's flag bits are ORed in, so bits already set on the properties are kept;
            // CreateParalRafterPlacement passes 0x40.
            divideProps.ManuelStatus |= manuelIdent;

            ParamFieldDivider divider = divideProps.Divider;

            bool useBorderMeasures = false;
            double borderAxisMeasureBegin = 0;
            double borderAxisMeasureEnd = 0;
            double AxisMeasure = 0;

            ParamDivideVariable divider_ = divider as ParamDivideVariable;

            if (divider_ != null)
            {
                // Border spacings need at least four rays, so that a first gap, a separate inner
                // gap and a last gap exist. With three or fewer rays the even spacing below is
                // used.
                if (roofAxisProdProd.Count > 3)
                {
                    // Example: rays at x = 0, 500, 1300, 2100, 2900 give borderAxisMeasureBegin
                    // 500, AxisMeasure 800 and borderAxisMeasureEnd 800.
                    borderAxisMeasureBegin =
                        roofAxisProdProd.Item(1).Org.x -
                        roofAxisProdProd.Item(0).Org.x;

                    AxisMeasure =
                        roofAxisProdProd.Item(2).Org.x -
                        roofAxisProdProd.Item(1).Org.x;

                    int lastIndex = roofAxisProdProd.Count - 1;
                    borderAxisMeasureEnd =
                        roofAxisProdProd.Item(lastIndex ).Org.x -
                        roofAxisProdProd.Item(lastIndex -1).Org.x;

                    // Border measures are used when either end gap differs from the second gap by
                    // more than 1e-3; in the example the first gap differs by 300. Only rays 1 and
                    // 2 define the inner gap, and the other inner gaps are not compared.
                    useBorderMeasures =
                        Math.Abs(borderAxisMeasureBegin - AxisMeasure) > 1.0E-3 ||
                        Math.Abs(borderAxisMeasureEnd - AxisMeasure) > 1.0E-3;                    
                }

                if (useBorderMeasures)
                {
                    // With border measures the divider keeps the measured gaps and takes the ray
                    // count as its separation count.
                    divider_.useBorderMeasures = true;
                    divider_.borderAxisMeasureBegin = borderAxisMeasureBegin;
                    divider_.borderAxisMeasureEnd = borderAxisMeasureEnd;
                    divider_.AxisMeasure = AxisMeasure;
                    divider_.mStartPos = startBound;
                    divider_.mEndPos = endBound;
                    divider_.mBeamHeight = beamHeight;
                    divider.mBeamWidthLeft = divider.mBeamWidthRight = divider_.mBeamWidth =
                        beamWidth;
                    divider_.mAngleZ = 0.0;
                    divider_.mCntSep = roofAxisProdProd.Count;
                }
                else
                {
                    divider_.useBorderMeasures = false;
                    // Even spacing spreads the span minus one rafter width over the ray count:
                    // bounds -40 and 1240 with width 80 and three rays give (1280 - 80) / 3 = 400.
                    // CreateParalRafters only starts placement for non-empty clipped ray lists, so
                    // the count is not zero on that path.
                    divider.AxisMeasure = (endBound - startBound - beamWidth) / roofAxisProdProd.Count;
                    divider.mStartPos = startBound;
                    divider.mEndPos = endBound;
                    divider.mBeamHeight = beamHeight;
                    divider.mBeamWidthLeft = divider.mBeamWidthRight = divider_.mBeamWidth =
                        beamWidth;
                    divider_.mAngleZ = 0.0;
                    divider_.mCntSep = roofAxisProdProd.Count;
                }

                // Both variable branches copy the resulting spacing into mAboutAxisMeasure and
                // return, so the invariable branch below runs only for other divider types.
                divider_.mAboutAxisMeasure = divider.AxisMeasure;
                return;
            }

            ParamDivideInvariable divider__ = divider as ParamDivideInvariable;
            if (divider__ != null)
            {
                divider.mStartPos = startBound;
                divider.mEndPos = endBound;
                divider.mBeamHeight = beamHeight;
                divider.mBeamWidthLeft = divider.mBeamWidthRight = divider.mBeamWidth = beamWidth;
                divider.mAngleZ = 0.0;
                divider.mCntSep = -1;

                if (roofAxisProdProd.Count > 3)
                {
                    // For more than three rays the spacing is the gap between the two middle rays:
                    // six rays give itr2 = 3 and itr1 = 2, and five rays give 2 and 1. With three
                    // or fewer rays, AxisMeasure keeps whatever the divider already held.
                    int itr2 = roofAxisProdProd.Count / 2;
                    int itr1 = (itr2 - 1);

                    AxisMeasure =
                        roofAxisProdProd.Item(itr2).Org.x -
                        roofAxisProdProd.Item(itr1).Org.x;

                    divider__.AxisMeasure = AxisMeasure;
                }
            }
        }

        #endregion

        #region CreateAutomaticRafter

        /// <summary>
        /// Replaces the rafter area of one surface. If the surface already holds an area that is
        /// geometrically manual or lacks the roofAutoPlaced flag,
        /// RemoveAutomaticCreatedChildElements runs on the crease and no new rafters are placed.
        /// Otherwise, all BaseBeamArea children of the surface are removed, along with the crease's
        /// trimmer joints returned by FindChildrenOnlyNotGeometricManuel. A new area is then built
        /// with flag 0x40.
        /// </summary>
        internal BaseBeamArea CreateParalRafterPlacement(RayXYZArray paralAxes,
            RayXYZArray roofAxisProdProd,
            BaseRoofCrease roofCrease, CyRoofSurface poly)
        {
            try
            {
                BaseRoofSurface roofSurface = poly.Tag as BaseRoofSurface;

                //------------------------------------
                //--- First step looking for areas which are
                //--- geometrically manual or not automatically placed
                BaseObjectCollList areas = roofSurface.FindChildren(typeof(BaseBeamArea), false);
                // This holds the index of the first area that blocks replacement, or -1 when every
                // area may be replaced.
                int manuelAreaIndex = -1;
                foreach (BaseBeamArea iterArea in areas)
                {
                    if (iterArea.DivideProperties.IsManuel(ComponentManuelFlags.geometrical) ||
                        !iterArea.DivideProperties.IsManuel(ComponentManuelFlags.roofAutoPlaced))
                    {
                        manuelAreaIndex = areas.IndexOf(iterArea);
                        break;
                    }
                }

                // One blocking area is enough to skip rafter placement on the whole surface.
                if (manuelAreaIndex >= 0)
                {
                    //--- Remove all automatic created area
                    roofCrease.RemoveAutomaticCreatedChildElements();
                    return null;
                }

                //------------------------------------
                //--- Second step remove 
                //--- all automatic created area
                foreach (BaseBeamArea childArea in areas)
                {
                    // Removes every direct BaseBeamArea child of the surface; the search above was
                    // non-recursive, so deeper areas are not touched.
                    roofSurface.RemoveChildElement(childArea, false);
                }
                areas.Clear();

                // Trimmer joints are searched recursively on the crease rather than on the
                // surface, so this runs again for each surface the crease places.
                foreach (BeamTrimmerJoint joint in
                    ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(roofCrease,
                    typeof(BeamTrimmerJoint), true))
                {
                    roofCrease.RemoveChildElement(joint, false);
                }


                if (areas.Count < 1)
                {
                    //------------------------------------
                    //--- Third step create new area
                    return CreateAutomaticRafterPlacement(roofAxisProdProd, roofCrease, poly, 0x40);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Creates all automatic parallel rafter placements. 
        /// </summary>
        /// <param name="roofCrease">The roof crease object.</param>
        /// <param name="roofAxisList">The roof axis list.</param>
        /// <returns></returns>
        internal bool CreateParalRafters(BaseRoofCrease roofCrease,
            RayXYZArray roofAxisList)
        {
            try
            {
                // Reset so that CreateAutomaticRafterPlacement starts a fresh list for this
                // crease; a verge crease keeps it null.
                roofCrease.axisSurfaceRayList = null;

                //--------------------------------------------
                //--- first remove old automat created children
                //--- ok. in this case only verge created
                if(roofCrease.CreaseProperties.Data.IsVerge)
                {
                    // Verge creases get no rafters: their automatic children are removed and the
                    // call counts as success.
                    roofCrease.RemoveAutomaticCreatedChildElements();
                    return true;
                }

                //--------------------------------
                //--- compute
                RayXYZArray axisProdRays =
                    CreateRafterProduceAsRaysList(roofCrease,
                    roofAxisList);

                //--- compute. In hall roofs are verges used for transitions
                //--- garage to hall
                BaseRoofShape shape = roof as BaseRoofShape;
                // In hall constructions each surface is cloned and the clone's holes are emptied
                // before clipping. The clone, not the crease's stored surface, is passed on to
                // placement.
                if (shape != null && shape.ShapeProps.IsHallConstruction)
                {
                    foreach (Poly3 poly in roofCrease.axisSurfaceRays)
                    {
                        CyRoofSurface roofPoly = AECRoofSurface.SurfacePolyCloneFrom((CyRoofSurface)poly, new Matrix34());
                        if (roofPoly.Holes != null)
                        {
                            roofPoly.Holes.Clear();
                        }
                        // Surfaces whose clipped ray list is null or empty get no placement call,
                        // so their existing areas remain as they are.
                        RayXYZArray prodList = AxisClipping.ClippAxisList(axisProdRays, roofPoly);
                        if (prodList != null && prodList.Count > 0)
                        {
                            // axisProdRays is the full list, and prodList holds the clipped rays
                            // that drive the placement.
                            CreateParalRafterPlacement(axisProdRays, prodList, roofCrease,
                                roofPoly);
                        }
                    }
                }
                else
                {
                    foreach (Poly3 poly in roofCrease.axisSurfaceRays)
                    {
                        CyRoofSurface roofPoly = (CyRoofSurface)poly;
                        RayXYZArray prodList = AxisClipping.ClippAxisList(axisProdRays, roofPoly);
                        if (prodList != null && prodList.Count > 0)
                        {
                            CreateParalRafterPlacement(axisProdRays, prodList, roofCrease,
                                roofPoly);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining surfaces of this crease and yields false;
                // CreateRoofStructure does not read the result.
                Logging.Log(this, ex);
                return false;
            }

            return true;
        }
        #endregion

        #region BorderChimneys

        /// <summary>
        /// Creates all parallel ridges.
        /// </summary>
        /// <param name="progressDialog">The progress dialog.</param>
        internal void CreateParalRidges(CyProgressDialog progressDialog)
        {
            try
            {
                // Existing valley boards and angle valleys are collected recursively across the
                // whole roof before the overload runs, so they can be checked against what it
                // reports back.
                BaseObjectCollList roofBoardChildren =
                    roof.FindChildren(typeof(BeamValleyBoard), true);

                BaseObjectCollList roofAngleChildren =
                    roof.FindChildren(typeof(BeamAngleValley), true);

                BaseObjectCollList roofChildrenArea =
                    new BaseObjectCollList(roofBoardChildren);
                roofChildrenArea.AddRange(roofAngleChildren);

                // These empty collections go to the four-argument overload. Afterwards,
                // chimneysChanged decides which old elements stay, and the two ray lists feed
                // ConvertIdenticBorderRays2Area.
                BaseObjectCollList chimneysChanged = new BaseObjectCollList();

                RayXYZArray axisExistRays =
                    new RayXYZArray();
                RayXYZArray axisNewRays = new RayXYZArray();
                
                CreateParalRidges(progressDialog, chimneysChanged,
                    axisExistRays, axisNewRays);

                //--- Remove old chimney roof children
                foreach (AECElement oldBoardAndAnglesChildren in
                    roofChildrenArea)
                {
                    // Old boards and valleys not contained in chimneysChanged are removed through
                    // RemoveChildElement on the roof.
                    if (!chimneysChanged.Contains(oldBoardAndAnglesChildren))
                    {
                        roof.RemoveChildElement(oldBoardAndAnglesChildren, false);
                    }
                }

                //--- create area
                BaseObjectCollList newCreatedAreaList = new BaseObjectCollList();
                // The ray lists from the first pass are turned into new areas, which the
                // two-argument overload then processes.
                ConvertIdenticBorderRays2Area(axisExistRays,
                    axisNewRays, newCreatedAreaList);
                CreateParalRidges(progressDialog, newCreatedAreaList);
            }
            catch (Exception ex)
            {
                // Failures are only logged; elements removed before the exception stay removed.
                Logging.Log(this, ex);
            }
        }
        #endregion

        #region Cladding

        /// <summary>
        /// Rebuilds the sheet cladding on one roof surface. Existing direct
        /// SheetCladdingAreaElement children are removed first. One area is then built from the
        /// first entry of the crease's claddingSurfaces, and its sheet profiles are created,
        /// flagged roofAutoPlaced and constructed. When more than one entry remains, the used one
        /// is removed, so successive calls for the crease's surfaces take the cladding surfaces in
        /// order.
        /// </summary>
        private SheetCladdingAreaElement CreateSheetCladdingArea(BaseRoofCrease roofCrease,
            ISheetProfileData profileData, BaseRoofSurface roofSurface)
        {
            try
            {
                //--- remove old cladding areas
                BaseObjectCollList areas =
                    roofSurface.FindChildren(typeof(SheetCladdingAreaElement), false);
                if (areas.Count > 0)
                {
                    for (int i = 0; i < areas.Count; i++)
                    {
                        roofSurface.RemoveChildElement(areas[i] as AECElement, false);
                    }
                    areas.Clear();
                }

                SheetCladdingAreaProperties areaProps =
                    new SheetCladdingAreaProperties(typeof(SheetCladdingAreaElement), 0);
                SheetCladdingAreaElement area = null;

                // With no cladding surfaces the old areas are still removed, leaving the surface
                // without cladding.
                if (roofCrease.claddingSurfaces.Count < 1)
                {
                    return null;
                }

                // The last remaining entry is kept in the list, so any further call for this
                // crease reuses it.
                if (roofCrease.claddingSurfaces.Count == 1)
                {
                    area = new SheetCladdingAreaElement(roofCrease.Document, areaProps,
                        roofCrease.claddingSurfaces[0] as CyRoofSurface);
                }
                else
                {
                    CyRoofSurface surface = roofCrease.claddingSurfaces[0] as CyRoofSurface;
                    area = new SheetCladdingAreaElement(roofCrease.Document, areaProps, surface);
                    // Removing the used entry shifts the next one to index 0 for the following
                    // call. Because CreateParalHallSupportConnection reads this list by index, it
                    // runs before cladding in CreateRoofStructure.
                    roofCrease.claddingSurfaces.Remove(surface);
                }

                area.ConstructSolidGeometry();
                roofSurface.AddChildElement(area, false);

                //--- create the sheet profiles
                BaseObjectCollList sheets = area.CreateSheetProfileElements(roofCrease);
                // A null sheet list leaves the area attached but without sheets.
                if (sheets != null)
                {
                    foreach (SheetBaseElement sheet in sheets)
                    {
                        area.AddChildElement(sheet, false);
                        sheet.SetManuel(ComponentManuelFlags.roofAutoPlaced);
                        sheet.ConstructSolidGeometry();
                    }
                }
                return null;
            }
            catch
            {
                // Exceptions here are swallowed without logging, unlike in the rafter and purlin
                // methods.
                return null;
            }
        }

        /// <summary>
        /// Creates or removes cladding for all creases, depending on whether the roof shape's
        /// default crease has sheet profile data. A roof that is not a BaseRoofShape makes the cast
        /// throw, which the catch turns into false.
        /// </summary>
        private bool CreateCladding(BaseObjectCollList creases)
        {
            try
            {
                Crease defaultCrease =
                    ((RoofStyleBaseProperties)((BaseRoofShape)roof).ShapeProps).DefaultCrease as Crease;
                // Without profile data on the shape's default crease, cladding is removed from
                // every crease instead of created.
                if (defaultCrease.CurrentSheetProfileData == null)
                {
                    return RemoveCladding(creases);
                }

                foreach (BaseRoofCrease crs in creases)
                {
                    // Each crease then applies its own checks and reads the default crease again,
                    // this time from its parent AECRoofElement's RoofProps.
                    CreateCladding(crs);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool RemoveCladding(BaseObjectCollList creases)
        {
            foreach (BaseRoofCrease crs in creases)
            {
                RemoveCladdingAreas(crs);
            }
            return false;
        }

        /// <summary>
        /// Cladding areas are searched recursively from the crease, with BaseDormerShape passed as
        /// a further search argument. Each area is detached from its own parent because
        /// CreateSheetCladdingArea attaches areas to roof surfaces, not to the crease. The result
        /// is true even when nothing was found.
        /// </summary>
        private bool RemoveCladdingAreas(BaseRoofCrease roofCrease)
        {
            try
            {
                foreach (AECElement area in roofCrease.FindChildren(
                    typeof(SheetCladdingAreaElement), true, typeof(BaseDormerShape)))
                {
                    AECElement parent = area.Parent as AECElement;
                    if (parent != null)
                    {
                        parent.RemoveChildElement(area, false);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds cladding for one crease. Cladding areas are removed instead when the crease is a
        /// verge, has no parent AECRoofElement, has a default crease that is missing or not a
        /// Crease, or has no profile data. Otherwise each roof surface of the crease gets a rebuilt
        /// cladding area.
        /// </summary>
        private bool CreateCladding(BaseRoofCrease roofCrease)
        {
            try
            {
                if (roofCrease.CreaseProperties.Data.IsVerge)
                {
                    return RemoveCladdingAreas(roofCrease);
                }

                AECRoofElement roofElement =
                    roofCrease.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                if (roofElement == null)
                {
                    return RemoveCladdingAreas(roofCrease);
                }

                Crease defaultCrease = roofElement.RoofProps.DefaultCrease as Crease;
                if (defaultCrease == null)
                {
                    return RemoveCladdingAreas(roofCrease);
                }

                ISheetProfileData profileData = defaultCrease.CurrentSheetProfileData;
                if (profileData == null)
                {
                    return RemoveCladdingAreas(roofCrease);
                }

                // Each call takes the current first entry of claddingSurfaces, so surfaces from
                // FindRoofSurfaces pair up with cladding surfaces in list order.
                foreach (BaseRoofSurface roofSurface in roofCrease.FindRoofSurfaces(false))
                {
                    CreateSheetCladdingArea(roofCrease, profileData, roofSurface);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region HallPurlins

        /// <summary>
        /// Removes the old purlin areas of the surface found through poly.Tag, then hands over to
        /// CreateAutomaticPurlinPlacement with flag 0x40. When hall purlins are switched off, the
        /// old areas are still removed and nothing replaces them.
        /// </summary>
        internal BeamCouplingPurlinArea CreateParalPurlinPlacement(BaseRoofCrease roofCrease,
            CyRoofSurface poly, CyRoofSurface claddingSurface)
        {
            try
            {
                // Here poly is the clone built in CreateParalHallSupportConnection, whose Tag was
                // copied from the crease surface so this lookup finds the BaseRoofSurface.
                BaseRoofSurface roofSurface = poly.Tag as BaseRoofSurface;

                //--- remove all old purlin areas
                BaseObjectCollList areas =
                    roofSurface.FindChildren(typeof(BeamCouplingPurlinArea), false);
                if (areas.Count > 0)
                {
                    for (int i = 0; i < areas.Count; i++)
                    {
                        roofSurface.RemoveChildElement(areas[i] as AECElement, false);
                    }
                    areas.Clear();
                }

                if (areas.Count < 1)
                {
                    return CreateAutomaticPurlinPlacement(roofCrease, poly, claddingSurface, 0x40);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }

        /// <summary>
        /// Configures a variable divider for hall purlins from the crease's HallPurlins data and
        /// pitch. Positions run along the slope starting at minus the overhang, which is converted
        /// to slope length by dividing by cos(pitch). The first purlin sits at FirstPurlinDistance
        /// and the last at totalLength minus RidgePurlinDistance, each widened outward by half a
        /// purlin width.
        /// </summary>
        static private void set_BeamDivideProperties_Divider_Purlin(
            BaseRoofCrease roofCrease, BeamDivideProperties divideProps, int manuelIdent)
        {
            Crease creaseData = roofCrease.CreaseProperties.Data;
            HallPurlins purlins = creaseData.HallPurlins;

            double cosPitch = Util.Cos(creaseData.Pitch);
            // Near a vertical pitch the overhang division would grow without bound. The method
            // therefore returns with the divider and ManuelStatus untouched when |cos| is below
            // 1e-05.
            if (Util.Abs(cosPitch) < 1e-05)
            {
                return;
            }

            // Example: FirstPurlinDistance 500, PurlinDistance 1000, CntDivders 4 and
            // RidgePurlinDistance 300 give totalLength 500 + 4000 + 300 = 4800.
            double totalLength = purlins.FirstPurlinDistance +
                purlins.PurlinDistance * purlins.CntDivders +
                purlins.RidgePurlinDistance;

            divideProps.ManuelStatus |= manuelIdent;

            // A divider that is not a ParamDivideVariable makes this null, and the next assignment
            // throws into the caller's catch.
            ParamDivideVariable divider = divideProps.Divider as ParamDivideVariable;

            // TypVarValue 2 selects top height orientation; every other value selects bottom.
            if (purlins.TypVarValue == 2)
            {
                divider.mBeamHeightOrientation = BeamTools.ePlacePosHeightTyp.top;
            }
            else
            {
                divider.mBeamHeightOrientation = BeamTools.ePlacePosHeightTyp.bottom;
            }

            // The border spacings are zeroed, so the single PurlinDistance spacing applies, and
            // mSuppHeight takes the roof distance.
            divider.borderAxisMeasureBegin = 0.0;
            divider.borderAxisMeasureEnd = 0.0;
            divider.AxisMeasure = purlins.PurlinDistance;
            divider.mSuppHeight = purlins.RoofDistance;

            double overhang = creaseData.Overhang / cosPitch;
            // Continuing the example with overhang 400, pitch 0 and PurlinWidth 100: mStartPos =
            // -400 + 500 - 50 = 50 and mEndPos = -400 + 4800 - 300 + 50 = 4150.
            divider.mStartPos = -overhang + purlins.FirstPurlinDistance - 0.5 * purlins.PurlinWidth;
            divider.mEndPos = -overhang + totalLength - purlins.RidgePurlinDistance +
                0.5 * purlins.PurlinWidth;
            divider.mBeamHeight = purlins.PurlinHeight;
            divider.mBeamWidth = divider.mBeamWidthLeft = divider.mBeamWidthRight =
                purlins.PurlinWidth;
            divider.mAngleZ = 0.0;
            divider.mCntSep = -1;
            // mAboutAxisMeasure is set 0.01 above the purlin spacing.
            divider.mAboutAxisMeasure = divider.AxisMeasure + 0.01;
            divider.mFixEnd = divider.mFixStart = true;
        }

        /// <summary>
        /// Builds one purlin area on a surface when the crease enables hall purlins. The area
        /// matrix is RotationZ(0.0, -1.0) multiplied by the crease base matrix, and the cladding
        /// surface is stored on the area. After construction, the beams from GetBeams are attached
        /// as children of the area.
        /// </summary>
        internal BeamCouplingPurlinArea CreateAutomaticPurlinPlacement(BaseRoofCrease roofCrease,
            CyRoofSurface poly, CyRoofSurface claddingSurface, int solidGeometryIdent)
        {
            try
            {
                if (!roofCrease.CreaseProperties.Data.HallPurlins.CreateHallPurlin)
                {
                    return null;
                }

                BaseRoofSurface roofSurface = poly.Tag as BaseRoofSurface;

                BeamDivideProperties divideProps = new BeamDivideProperties(
                    eDivideType.between_variable, typeof(BeamCouplingPurlinArea), 0);
                set_BeamDivideProperties_Divider_Purlin(roofCrease, divideProps, solidGeometryIdent);

                Matrix34 areaMatrix = Matrix34.RotationZ(0.0, -1.0) * roofCrease.CreaseBaseMatrix;
                BeamCouplingPurlinArea area = new BeamCouplingPurlinArea(
                    roof.Document, divideProps, areaMatrix);
                // The cladding surface is set before ConstructSolidGeometry runs on the area.
                area.CladdingSurface = claddingSurface;

                roofSurface.AddChildElement(area, false);
                area.ConstructSolidGeometry();

                AECElementList beams = area.GetBeams();
                // A null beam list leaves the constructed area on the surface without purlin
                // children.
                if (beams == null)
                {
                    return null;
                }

                foreach (BeamCouplingPurlin purlin in beams)
                {
                    area.AddChildElement(purlin, false);
                }
                return null;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }

        /// <summary>
        /// A variant of set_BeamDivideProperties_Divider_Variable that leaves useBorderMeasures
        /// untouched and has no separate invariable branch. Any divider type gets the even-spacing
        /// settings when border measures are not used, and only a ParamDivideVariable receives
        /// mAboutAxisMeasure. useBorderMeasures can become true only for a ParamDivideVariable, so
        /// divider_ is non-null in that branch.
        /// </summary>
        static private void set_BeamDivideProperties_Divider_Measures(
            BeamDivideProperties divideProps,
            RayXYZArray roofAxisProdProd,
            int manuelIdent, double beamWidth, double beamHeight,
            double startBound, double endBound)
        {
            divideProps.ManuelStatus |= manuelIdent;

            ParamFieldDivider divider = divideProps.Divider;

            bool useBorderMeasures = false;
            double borderAxisMeasureBegin = 0;
            double borderAxisMeasureEnd = 0;
            double AxisMeasure = 0;

            ParamDivideVariable divider_ = divider as ParamDivideVariable;

            // This uses the same four-ray requirement and gap comparison as the variable setter;
            // rays at 0, 800, 1600, 2400 have equal gaps, so the even-spacing branch runs.
            if (divider_ != null && roofAxisProdProd.Count > 3)
            {
                borderAxisMeasureBegin =
                    roofAxisProdProd.Item(1).Org.x -
                    roofAxisProdProd.Item(0).Org.x;

                AxisMeasure =
                    roofAxisProdProd.Item(2).Org.x -
                    roofAxisProdProd.Item(1).Org.x;

                int lastIndex = roofAxisProdProd.Count - 1;
                borderAxisMeasureEnd =
                    roofAxisProdProd.Item(lastIndex).Org.x -
                    roofAxisProdProd.Item(lastIndex - 1).Org.x;

                useBorderMeasures =
                    Math.Abs(borderAxisMeasureBegin - AxisMeasure) > 1.0E-3 ||
                    Math.Abs(borderAxisMeasureEnd - AxisMeasure) > 1.0E-3;
            }

            if (useBorderMeasures)
            {
                divider_.borderAxisMeasureBegin = borderAxisMeasureBegin;
                divider_.borderAxisMeasureEnd = borderAxisMeasureEnd;
                divider_.AxisMeasure = AxisMeasure;
                divider_.mStartPos = startBound;
                divider_.mEndPos = endBound;
                divider_.mBeamHeight = beamHeight;
                divider_.mBeamWidth = divider.mBeamWidthLeft = divider.mBeamWidthRight =
                    beamWidth;
                divider_.mAngleZ = 0.0;
                divider_.mCntSep = roofAxisProdProd.Count;
            }
            else
            {
                // The span minus one beam width is divided by the ray count, so a finite result
                // needs a non-empty ray list.
                divider.AxisMeasure = (endBound - startBound - beamWidth) / roofAxisProdProd.Count;
                divider.mStartPos = startBound;
                divider.mEndPos = endBound;
                divider.mBeamHeight = beamHeight;
                divider.mBeamWidth = divider.mBeamWidthLeft = divider.mBeamWidthRight =
                    beamWidth;
                divider.mAngleZ = 0.0;
                divider.mCntSep = roofAxisProdProd.Count;
            }

            if (divider_ != null)
            {
                divider_.mAboutAxisMeasure = divider.AxisMeasure;
            }
        }

        /// <summary>
        /// Builds hall purlins for one crease. Verges lose their purlin areas, and a crease without
        /// HallPurlins data is left alone. When purlins are enabled, their layout is first computed
        /// for the crease's slope length. Each roof surface then gets a purlin placement on a clone
        /// of its matching cladding surface.
        /// </summary>
        private bool CreateParalHallSupportConnection(BaseRoofCrease roofCrease)
        {
            try
            {
                //--- verges get no purlins, remove the old ones
                if (roofCrease.CreaseProperties.Data.IsVerge)
                {
                    // Purlin areas are found recursively and detached from their own parents,
                    // because CreateAutomaticPurlinPlacement attaches them to roof surfaces.
                    BaseObjectCollList areas = roofCrease.FindChildren(
                        typeof(BeamCouplingPurlinArea), true, typeof(BaseDormerShape));
                    for (int i = 0; i < areas.Count; i++)
                    {
                        AECElement area = areas[i] as AECElement;
                        if (area != null && area.Parent is AECElement)
                        {
                            area.Parent.RemoveChildElement(area, false);
                        }
                    }
                    return true;
                }

                HallPurlins purlins = roofCrease.CreaseProperties.Data.HallPurlins;
                if (purlins == null)
                {
                    return true;
                }

                if (purlins.CreateHallPurlin)
                {
                    // maxY starts at 0, so a crease whose surface points all have negative y
                    // yields 0.
                    double maxY = 0.0;
                    foreach (Poly3 poly in roofCrease.axisSurfaceRays)
                    {
                        foreach (Vector3 point in ((CyRoofSurface)poly).Points)
                        {
                            if (point.y > maxY)
                            {
                                maxY = point.y;
                            }
                        }
                    }

                    // Slope length is the largest y plus the overhang along the slope: maxY 6000,
                    // overhang 500 and pitch 0 give 6500. Math.Cos expects the pitch in radians.
                    double roofLength = maxY + roofCrease.CreaseProperties.Data.Overhang /
                        Math.Cos(roofCrease.CreaseProperties.Data.Pitch);
                    purlins.Compute(roofLength);
                }

                // This loop runs even when CreateHallPurlin is off, so old purlin areas are still
                // removed on each surface.
                foreach (Poly3 poly in roofCrease.axisSurfaceRays)
                {
                    CyRoofSurface roofPoly = (CyRoofSurface)poly;
                    // A failure on one surface, such as a missing cladding entry at that index, is
                    // swallowed so the remaining surfaces are still processed.
                    try
                    {
                        // axisSurfaceRays and claddingSurfaces are read as lists with matching
                        // indexes. This runs before CreateCladding removes entries from
                        // claddingSurfaces, which would shift those indexes.
                        int index = roofCrease.axisSurfaceRays.IndexOf(roofPoly);
                        CyRoofSurface claddingSurface =
                            roofCrease.claddingSurfaces[index] as CyRoofSurface;
                        // The purlin surface is a clone placed with the crease's cladding matrix.
                        // It receives the crease surface's Tag so CreateParalPurlinPlacement can
                        // reach the BaseRoofSurface.
                        CyRoofSurface purlinSurface = AECRoofSurface.SurfacePolyCloneFrom(
                            claddingSurface, roofCrease.CreaseCladdingMatrix);
                        purlinSurface.Tag = roofPoly.Tag;
                        CreateParalPurlinPlacement(roofCrease, purlinSurface, claddingSurface);
                    }
                    catch
                    {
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
        #endregion

        #region Cutting Rafters

        /// <summary>
        /// Creates the whole automatic roof structure and cuts the rafters
        /// of each roof crease.
        /// </summary>
        public void CreateRoofStructure()
        {
            // Only BaseRoofShape roofs get a structure; any other roof returns without changes.
            if (roof is BaseRoofShape)
            {
                // The flag is saved here and restored in the finally block on every exit path.
                bool oldIsFreeTimber =
                    ((BaseRoofShape)roof).ShapeProps.IsFreeTimberWork;

                try
                {
                    //--- This is very importent!!! 
                    //--- in tryFreeTimberConstruction  mode all roof
                    //--- creases are temprory invisible. In this case are the
                    //--- roof graphs not constructed so must then turn of
                    //--- try construction mode for solve RoofSurface base e.t.c.
                    //--- includes there else some exception may hapens.
                    RoofShapeProperties roofData =
                        ((BaseRoofShape)roof).ShapeProps;
                    roofData.IsFreeTimberWork = false;

                    //--- Construct all none Dormer children. Only for garanty
                    //--- Constructing of all needed (external) elements first
                    Constrct_All_NotConstructed();

                    //--- dormers are automatic in this place constructed
                    foreach (BaseRoofSection roofSection in
                        roof.FindChildren(typeof(BaseRoofSection), false))
                    {
                        // Each section is constructed before its dormers, and each dormer is
                        // constructed with free timber mode switched on for that call only.
                        roofSection.ConstructSolidGeometry();
                        foreach (BaseDormerShape dormer in
                            roofSection.FindChildren(typeof(BaseDormerShape), false))
                        {
                            roofData.IsFreeTimberWork = true;
                            dormer.ConstructSolidGeometry();
                            roofData.IsFreeTimberWork = false;
                        }
                    }

                    //--- now complete it. Then is the graph able to be execut.
                    BaseObjectCollList creases = roof.FindChildren(typeof(BaseRoofCrease), true);

                    //--------------------------------------------
                    //--- create all auto chimneys 
                    CreateParalRidges(null);

                    // Outside free timber mode, dormer structures and rafters are created, with
                    // each crease's rafters driven by its RafterAxisField.
                    if (!oldIsFreeTimber)
                    {
                        CreateRoofStructureDormers();
                        foreach (BaseRoofCrease crs in creases)
                        {
                            CreateParalRafters(crs, crs.CreaseProperties.Data.RafterAxisField);
                        }
                    }
                    else
                    {
                        // In free timber mode no rafters are placed; each crease is only
                        // reconstructed, with the flag set for that call.
                        foreach (BaseRoofCrease crs in creases)
                        {
                            ((BaseRoofShape)roof).ShapeProps.IsFreeTimberWork = true;
                            crs.ConstructSolidGeometry();
                            ((BaseRoofShape)roof).ShapeProps.IsFreeTimberWork = false;
                        }
                    }


                    //--------------------------------------------
                    //--- create all hall purlins
                    foreach (BaseRoofCrease crs in creases)
                    {
                        // Purlins come before cladding because CreateSheetCladdingArea removes
                        // used entries from claddingSurfaces, while purlin placement reads that
                        // list by surface index.
                        CreateParalHallSupportConnection(crs);
                    }
                    //--------------------------------------------
                    //--- create the cladding
                    CreateCladding(creases);

                    //--------------------------------------------
                    //--- cut the rafters
                    foreach (BaseRoofCrease crs in creases)
                    {
                        // Cutting runs once rafters, purlins and cladding exist; the crease
                        // returned by CreateRafterSecondCrease is cut separately.
                        CutRafters(crs);
                        DynamicJointRoofStructure scnd = crs.CreateRafterSecondCrease;
                        if (scnd != null)
                        {
                            CutRafters(scnd);
                        }
                    }

                    CreateCriticalTimberSimple();

                    // Tie pieces are inserted only outside free timber mode and only when an axis
                    // array comes back; free timber mode creates obstacles instead.
                    if (!oldIsFreeTimber)
                    {
                        RayXYZArray tieBeamRayList = ((BaseRoofShape)roof).TiePiecesCreateAxisArray(null);
                        if (tieBeamRayList != null)
                        {
                            ((BaseRoofShape)roof).TiePiecesInsertIntoRoof(tieBeamRayList);
                        }
                    }
                    else
                    {
                        ((BaseRoofShape)roof).CreateObstacles(this);
                    }
                }
                catch
                {
                    // Any exception ends the build silently, and the finally block still restores
                    // the free timber flag.
                    return;
                }
                finally
                {
                    ((BaseRoofShape)roof).ShapeProps.IsFreeTimberWork = oldIsFreeTimber;
                }
            }
        }
        #endregion
    }
}
