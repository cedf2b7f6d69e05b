/*
 * Builds the rafter side of a roof's timber model. It gathers rafter axes from every roof section,
 * trims purlins where axes meet, and cuts rafters against crease edges. BuildRafterStructure sets
 * the order: collect axes, find overlaps, refresh crease references, clip purlins at roof level,
 * then clip jointed purlins and cut on edges. Each axis ray carries its data in Tag (RoofAxisProps
 * or RafterAxisProps), and each CNC node it creates points back at the ray, so helpers reach
 * beams, edges and nodes through these links. Other helpers create CNC rafter nodes on a crease or
 * under a sharp ridge, test rays for collinearity, and finish rafter components at a shared ridge
 * edge with lap joints or plain saws. The larger steps catch and log their own exceptions, so a
 * failure ends that step without reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.GeoTools;
using Brivelin.CyMath;


namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// provides the functionallity for statical calculation of the corss section
    /// of the roof, and provides CNC components for rafters.
    /// </summary>
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// Finds a ray in purlinAxis, other than rfAxis, whose purlin band overlaps rfAxis's band
        /// in height and whose chosen end lies near endPt in plan. endOrBegin 1 tests only each
        /// candidate's Org, 2 only its End, and any other value tests both. Returns the first match
        /// in array order, or null.
        /// </summary>
        RayXYZ DoFindNeighbourRafterPurlin(int endOrBegin,
                double limitDis,Vector3 endPt,RayXYZ rfAxis,
                RayXYZArray purlinAxis)
        {
            // Used only for the height overlap test; the plan distance test uses limitDis.
            double roundTol=0.001;
            Vector3 neighBourAxisEnd=null;
            // Each purlin band runs from Org.z minus Size.y up to Org.z, for this axis and for
            // every candidate.
            Vector2 thisPurlinSz=(rfAxis.Tag
                            as RoofAxisProps).purlin.Size;
            foreach(RayXYZ axis in purlinAxis.Rays)//find if axis is overlapped     
            {
                if(rfAxis.Equals(axis))
                    continue;
                Vector2 neighbourPuSz=(axis.Tag 
                    as RoofAxisProps).purlin.Size;
                // Skips a candidate whose band lies wholly above or wholly below this one, within
                // roundTol. Example: this Org.z 3.0 with Size.y 0.2 gives 2.8 to 3.0; a candidate
                // at 3.3 with Size.y 0.2 has its bottom at 3.1, which is above 2.999, so it is
                // skipped.
                if(axis.Org.z-neighbourPuSz.y>rfAxis.Org.z-roundTol
                    || axis.Org.z+roundTol<rfAxis.Org.z-thisPurlinSz.y)
                    continue;
                for(int e=0;e<2;e++)
                {
                    // endOrBegin 2 leaves out the candidate's Org and 1 leaves out its End.
                    if(e==0 && endOrBegin==2)
                        continue;
                    if(e==1 && endOrBegin==1)
                        continue;
                    if(e==0)
                        neighBourAxisEnd=axis.Org;
                    if(e==1)
                        neighBourAxisEnd=axis.End;
                    
                    // Only X and Y are compared, so a difference in z does not matter here.
                    double deltaX=endPt.x-neighBourAxisEnd.x;
                    double deltaY=endPt.y-neighBourAxisEnd.y;
                    // The sum of squared offsets is compared directly with limitDis. Example:
                    // offsets 0.02 and 0.01 give 0.0005, which passes a limit of 0.001.
                    if(Math.Abs(deltaX*deltaX + deltaY*deltaY)<limitDis)
                    {
                        return axis;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// For each axis, checks the axes joined at its begin and at its end. Where a neighbour
        /// meets it at an angle in plan, the purlin at that end is trimmed against the neighbour,
        /// and the node's solid is rebuilt once after both ends.
        /// </summary>
        void ClipOverlappedPurlins(RayXYZArray rafterAxises)
        {
            // The try wraps the whole loop, so an exception is logged and the remaining axes are
            // left unprocessed.
            try
            {
                foreach (RayXYZ rfAxis in rafterAxises.Rays)//find all axis and neighbour node lines
                {
                    Vector3 endPt = rfAxis.End;
                    RoofAxisProps props = rfAxis.Tag as RoofAxisProps;
                    bool solid = false;
                    //find a axis that overlapped on the node intersection far end 
                    RayXYZ axisNeighbour = props.jointedAxisBegin;
                    if(axisNeighbour!=null)
                    {
                        // At the begin, the neighbour's End must sit on this Org. If the stored
                        // joint link is farther than 0.001, a search over all axes in mode 2
                        // (candidate End only) replaces it, and that search may return null.
                        if (rfAxis.Org.GetDistanceTo(axisNeighbour.End) > 0.001)
                        {
                            axisNeighbour= DoFindNeighbourRafterPurlin(2, 0.001, rfAxis.Org, rfAxis, rafterAxises);
                        }                        
                        // The 3D distance is checked again because the search compares only a
                        // squared distance in plan.
                        if (axisNeighbour!=null && rfAxis.Org.GetDistanceTo(axisNeighbour.End) < 0.001)
                        {
                            // Only the z part of the cross product of the unit directions is used.
                            // Its size is the sine of the plan angle between the axes, and its
                            // sign shows which way the neighbour turns. Axes that are parallel or
                            // nearly so (|z| no more than 0.001) are not joined.
                            Vector3 cross = Vector3.CrossProduct(Vector3.Normalize(
                            rfAxis.Dir), Vector3.Normalize(axisNeighbour.Dir));
                            if (Math.Abs(cross.z) > 0.001)
                            {
                                // Example: a rafter direction of (1,0,0) and a neighbour direction
                                // of (0,1,0) give cross.z = 1, so the begin end (index 0) is
                                // joined on the Right page.
                                if (cross.z > 0.001)//rafter is >>,neighbour <<
                                {
                                    JoinPurlinToNeighbour(eRefPageTyp.Right, rfAxis, 0,
                                        axisNeighbour, ref solid);
                                }
                                else//rafter is <<,neighbour >>
                                {
                                    JoinPurlinToNeighbour(eRefPageTyp.Left, rfAxis, 0,
                                        axisNeighbour, ref solid);
                                }
                            }
                        }
                    }
                    //find a axis that overlapped on the point far end
                    axisNeighbour = props.jointedAxisEnd; 
                    // The end is the mirror case. The neighbour's Org must sit on this End, the
                    // fallback search uses mode 1 (candidate Org only), and the sides are swapped
                    // against the begin case for the same sign of cross.z.
                    if(axisNeighbour!=null)
                    {
                        if (endPt.GetDistanceTo(axisNeighbour.Org) > 0.001)
                        {
                            axisNeighbour=DoFindNeighbourRafterPurlin(1, 0.001, endPt, rfAxis, rafterAxises);
                        }                       

                        if (axisNeighbour!=null && endPt.GetDistanceTo(axisNeighbour.Org) < 0.001)
                        {
                         
                            Vector3 cross = Vector3.CrossProduct(Vector3.Normalize(rfAxis.Dir), Vector3.Normalize(axisNeighbour.Dir));
                            if (Math.Abs(cross.z) > 0.001)
                            {
                                if (cross.z > 0.001)//rafter is >>,neighbour is <<
                                {
                                    JoinPurlinToNeighbour(eRefPageTyp.Left, rfAxis, 1,
                                        axisNeighbour, ref solid);
                                }
                                else//rafter is <<,neighbour is	>>			
                                {
                                    JoinPurlinToNeighbour(eRefPageTyp.Right, rfAxis, 1,
                                        axisNeighbour, ref solid);
                                }
                            }
                        }
                    }
                    // JoinPurlinToNeighbour sets solid through ref. The rebuild runs only when a
                    // join asked for it and a node element exists.
                    if (solid && props.nodeElementRef != null)
                    {
                        props.nodeElementRef.ConstructSolidGeometry();
                    }
                }//find all axis and neighbour node lines
            }
            catch (Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
        }
        /// <summary>
        /// Cuts each rafter at its begin and end against the crease edge stored in its props tag,
        /// only where that edge has TypeID 4. The solid is rebuilt once if any cut asked for it.
        /// </summary>
        void CutRaftersOnEdges(RayXYZArray rafterAxises)
        {
            try
            {
                foreach (RayXYZ rfAxis in rafterAxises.Rays)//find all axis and neighbour node lines
                {
                    bool solid = false;
                    RoofAxisProps rafterProps = rfAxis.Tag as RoofAxisProps;
                    CreasePairConnInfo edgeRefs = rafterProps.tag as CreasePairConnInfo;
                    // An axis with no CreasePairConnInfo or no node element is skipped entirely.
                    if (edgeRefs != null && rafterProps.nodeElementRef != null)
                    {
                        if (edgeRefs.mEdgeOnBegin != null
                                && edgeRefs.mEdgeOnBegin.Info.TypeID == 4)
                        {
                            // Index 0 means the begin end and 1 the end, as in
                            // ClipOverlappedPurlins.
                            CutRafterOnEdge(rfAxis, 0, edgeRefs.mEdgeOnBegin, ref solid);
                        }
                        if (edgeRefs.mEdgeOnEnd != null
                                && edgeRefs.mEdgeOnEnd.Info.TypeID == 4)
                        {
                            CutRafterOnEdge(rfAxis, 1, edgeRefs.mEdgeOnEnd, ref solid);
                        }
                        if (solid)
                        {
                            rafterProps.nodeElementRef.ConstructSolidGeometry();
                        }
                    }
                }//find all axis and neighbour node lines
            }
            catch (Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// calculate, puts the result as level and top on edges and purlins, and creates patrs and components for manufacturing of the roof
        /// </summary>
        /// <returns></returns>
        internal bool BuildRafterStructure()
        {
            try
            {
                // Axes from all sections go into one array, so the overlap search and the later
                // clipping see every rafter together.
                RayXYZArray rafterAxises=new RayXYZArray();//make rafter axis array
                foreach (IBaseObject _iBase in roof.FindChildren(
                 typeof(BaseRoofSection), true))
                {
                    BaseRoofSection section = _iBase as BaseRoofSection;
                    CollectSectionAxises(section, ref rafterAxises);//get section axises
                }
                // Overlaps are looked for only after every section has added its axes.
                FindOverlappedAxises(rafterAxises);//find overlapped rafter
                foreach (IBaseObject _iBase in roof.FindChildren(
                 typeof(BaseRoofCrease), true))
                {
                    BaseRoofCrease _bc = _iBase as BaseRoofCrease;
                    // Crease references are refreshed before any clipping reads them.
                    _bc.UpdateCreaseRefs();
                }
                // Roof-level purlin trimming runs before the joint clipping and the edge cuts.
                roof.ClippPurlins(rafterAxises);//trim purlins            
                ClipOverlappedPurlins(rafterAxises);//overlaped purlins clipp
                CutRaftersOnEdges(rafterAxises);
                // The last two steps log their own exceptions, so true can be returned even when
                // one of them stopped early.
                return true;
            }
            catch (Exception ex)
            {
                // False is returned only when collecting axes, the overlap search, the crease
                // refresh or roof clipping throws.
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
            return false;
        }

        /// <summary>
        /// find a ray() from arrays that overlap the ray
        /// </summary>
        /// <param name="ray"></param>
        /// <param name="arrays"></param>
        /// <returns></returns>
        internal RayXYZ FindOverlappingRay(RayXYZ ray,RayXYZArray arrays)
        {
            // Uses a fixed tolerance of 0.001.
            return FindOverlappingRay(ray, arrays, 0.001);
        }

        /// <summary>
        /// Tells whether ruleRay lies on the infinite line of testRay. The same ray object never
        /// overlaps itself, the directions must be parallel, and ruleRay.Org must lie within
        /// roundTol of its foot on testRay's line. The extents of the segments are not compared, so
        /// collinear rays far apart still count.
        /// </summary>
        internal bool IsOverlapping(RayXYZ testRay, RayXYZ ruleRay, double roundTol)
        {
            if(testRay.Equals(ruleRay))
                return false;
            Vector3 cross;
            cross = Vector3.CrossProduct(ruleRay.Dir, testRay.Dir);
            // The squared length of the cross product of the unnormalized directions is tested, so
            // the angle allowed gets smaller as the rays get longer. Opposite directions also pass
            // as parallel.
            if (Vector3.DotProduct(cross, cross) > 0.0001)
                return false;
            // Projects ruleRay.Org onto testRay's line, and t is not clamped. Example: test Org
            // (0,0,0), Dir (2,0,0) and rule Org (5,0,0.0005) give t = 10/4 = 2.5 and foot (5,0,0).
            // The distance is 0.0005, below 0.001, so the result is true.
            double t = Vector3.DotProduct(testRay.Dir, ruleRay.Org - testRay.Org)
                    / testRay.Dir.LengthSquared;
            Vector3 foot = testRay.Org + testRay.Dir * t;
            if (ruleRay.Org.GetDistanceTo(foot) < roundTol)
                return true;
            return false;
        }

        internal RayXYZ FindOverlappingRay(RayXYZ ray, RayXYZArray arrays, double roundTol)
        {
            if (arrays == null)
                return null;
            //find a ray that is the neighbour. the neighbour has common direction
            foreach (RayXYZ axis in arrays.Rays)
            {
                // Each array ray is the test ray and ray is the rule ray, so the match is on the
                // array ray's line. The first match in array order wins.
                if(IsOverlapping(axis,ray,roundTol))
                    return axis;
            }
            return null;
        }

        internal RayXYZ FindOverlappingRay(RayXYZ ray, RayXYZArray arrays, bool parallel,double roundTol)
        {
            if(arrays==null)
                return null;
            foreach (RayXYZ axis in arrays.Rays)
            {
                if(IsOverlapping(axis,ray,roundTol))
                {
                    // With parallel false this acts like the three-argument overload. With
                    // parallel true a candidate must also pass RayXYZ.LineAboutLine.
                    if(!parallel || RayXYZ.LineAboutLine(axis,ray,roundTol))                
                        return axis;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a plane through the global origin from mat's transformed Y and X normals. It
        /// samples that plane on two vertical lines half a saw width to each side of neighborAxis's
        /// plan direction and returns the higher z. Returns 0 when neighborAxis runs along the
        /// transformed Y normal or the left line misses the plane.
        /// </summary>
        internal static double GetTrimHeight(double sawWid, Matrix34 mat, RayXYZ neighborAxis)
        {
            Vector3 planeNormY = mat.MultNormalNotNormalize(Vector3.unitY);
            Vector3 planeNormX = mat.MultNormalNotNormalize(Vector3.unitX);
            Vector3 beamRayDir = new Vector3(0, 0, 1);
            // Within 1e-5, a neighbour axis along the transformed Y normal gets no sample.
            if(Util.Abs(Util.Abs(
                    Vector3.DotProduct (Vector3.Normalize(neighborAxis.Dir), planeNormY))-1.0)>0.00001)
            {
                //plane normal-Y is no parallel to axis of neighbor
                PlanePN __p_Y = new PlanePN( new Vector3( 0, 0, 0 ), planeNormY * planeNormX );
                // Turning the direction 90 degrees about z gives the horizontal normal to the
                // neighbour axis in plan. Example: a sawWid of 10 puts the two vertical lines at
                // +5 and -5 along it.
                Vector3 neighborAxisNormalDir = new Vector3(-neighborAxis.Dir.y, neighborAxis.Dir.x, 0);
                neighborAxisNormalDir.Normalize();
                RayXYZ _rLeftRay = new RayXYZ(false,neighborAxisNormalDir * (0.5 * sawWid ),  beamRayDir );
                RayXYZ _rRightRay = new RayXYZ(false,neighborAxisNormalDir  * (-0.5 * sawWid ),  beamRayDir );
                Vector3 _pt1 = _rLeftRay.InterSection( __p_Y );
                Vector3 _pt2 = _rRightRay.InterSection( __p_Y );
                if ( _pt1 != null )
                {
                    // The larger z is where the sloped plane stands highest across the saw's
                    // width.
                    return Util.Max( _pt1.z, _pt2.z );
                }
            }
            return 0;
        }
 
        /// <summary>
        /// Creates one CNC rafter beam node for each rafter axis on a crease. Each axis is raised
        /// so the higher side of the beam reaches the crease plane, and a valley, hip or ridge saw
        /// is placed when that plane is not across the rafter's line.
        /// </summary>
        void CreateRaftersOnCrease(BaseRoofCrease section, RayXYZArray rafterAxises)
        {
            try
            {//rafter line converted up to over sheeting top,put rafter component on beam
               
                // yy holds the crease plane transform and is built on demand before its normals
                // are read.
                if(section.yy==null)
                    section.InitCreasePlane();                

                Vector3 zCreasePage = section.yy.MultNormalNotNormalize(new Vector3(0,1,0));
                Vector3 xCreasePage = section.yy.MultNormalNotNormalize(new Vector3(1,0,0));
                Vector3 uniZ=new Vector3(0,0,1);
                foreach (RayXYZ rafterAxis in rafterAxises.Rays)
                {
                    // The beam is built from this clone, while the node's Tag and the props
                    // lookups use the original rafterAxis.
                    RayXYZ axis = rafterAxis.Clone() as RayXYZ;                    
                    RafterAxisProps props = rafterAxis.Tag as RafterAxisProps;
                    // The beam width sets the side offsets of the samples and the beam height sets
                    // the minimum length.
                    double dBeamW_Y = props.parentBeam.CrossSectionWidth;
                    double dBeamW_Z = props.parentBeam.CrossSectionHeight;
                    Brivelin.CyMath.PlanePN _p_Y_Z = null;
                    //raise the rafter axis on Up/Down  over the plane (XZ)
                    if (  Util.Abs(Util.Abs(
                        Vector3.DotProduct(Vector3.Normalize(rafterAxis.Dir), zCreasePage)) - 1.0 ) > 0.00001)
                    {
                        //rafter is not perpendicular to plane X-Z
                        //plane Y_Z
                        Brivelin.CyMath.PlanePN _p_Y_Z_W = new Brivelin.CyMath.PlanePN(new Vector3(0, 0, 0), zCreasePage * xCreasePage);
                        //left right is beam
                        Vector3 _vec_n=new Vector3(-rafterAxis.Dir.y,rafterAxis.Dir.x,0);
                        _vec_n.Normalize();
                        // Vertical lines at plus and minus half the beam width across the rafter
                        // sample the plane. Example: a width of 0.08 puts them at +0.04 and -0.04.
                        RayXYZ _rLeftRay = new RayXYZ(false, _vec_n * (0.5 * dBeamW_Y), uniZ);
                        RayXYZ _rRightRay = new RayXYZ(false, _vec_n * (-0.5 * dBeamW_Y), uniZ);
                        Vector3 _pt1 = _rLeftRay.InterSection(_p_Y_Z_W);
                        Vector3 _pt2 = _rRightRay.InterSection(_p_Y_Z_W);
                        if (_pt1 != null)
                        {
                            // The larger sampled z is added to the clone's Org.z, so the beam's
                            // higher side reaches the plane.
                            double dub = Util.Max(_pt1.z, _pt2.z) ;
                            axis.Org.z += dub;                            
                        }
                        // The same normal, moved to the original rafter Org, becomes the saw
                        // plane. When the test above fails, it stays null and no saw is placed.
                        _p_Y_Z = new PlanePN(rafterAxis.Org,_p_Y_Z_W.Normal );
                    }

                    // An axis no longer than the beam height gets no node and no beamMat.
                    if (axis.Dir.Length > dBeamW_Z)
                    {
                        Matrix34 _transfo = props.parentBeam.GetMatrixFromAxis(axis.Org, axis.End);
                        props.beamMat=_transfo;//beam model axis with beam direction,intersection is place O

                        // Each rafter gets its own new NcTree. The node has the Above posture, the
                        // length of the raised axis, and the beam's width and height.
                        NcNode rafterNode = (new NcTree()).Root.CreateBeamNode(true, ResourceHelper.GetString("strRafter"), _transfo,
                            eAxisPosture.Above, axis.Dir.Length, dBeamW_Y, dBeamW_Z, 1);
                        if (rafterNode != null)
                        {
                            // Typ 10006 is the type set on these rafter nodes. The Tag links the
                            // node back to the original axis ray.
                            rafterNode.Typ = 10006;
                            rafterNode.Tag = rafterAxis;
                            props.ncNode = rafterNode;
                            //ray of beam is Z orentation but need Y orentation
                            if (_p_Y_Z != null)
                            {
                                // The saw is placed at the raised Org, while the plane passes
                                // through the unraised one.
                                CncSaws.CNC_PlaceSawValleyHipRidge(rafterNode, axis.Org, _p_Y_Z, null);
                            }
                        }
                    }
                }
            //rafter line converted up to over sheeting top,put rafter component on beam
            }
            catch (Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
        }
        /// <summary>
        /// simplyfy x/y array direct or to the reverse direction. if all points on the array are overlap return false
        /// </summary>
        /// <param name="edgeAxis">rafter axis</param>
        /// <param name="xyArray">intersection points x/y of array </param>
        /// <returns>true:remains some points on the array. false:all points are on the (xy)-Plane</returns>
        bool SimplifyEdgeIntersections(Brivelin.CyNcStruct.Lib3D.RayXYZ edgeAxis, ref Brivelin.CyMath.Collections.Vector3List xyArray)
        {
            try
            {
                // Without RafterAxisProps the polyline cannot be checked, so false is returned.
                RafterAxisProps rafterProps = edgeAxis.Tag as RafterAxisProps;
                if(rafterProps==null)
                    return false;
                // The edges of the rafter's parent crease are the lines the polyline is cut
                // against.
                RayXYZArray edgeRays = rafterProps.parentSurface.Crease.GetEdges(false);
                int nLastNr = xyArray.Count - 1;
                int bSavedFirst = -1;
                int bSavedSecond = -1;
                Vector3 first = null, second = null;
                RayXYZ xyRay;
                // Walks the polyline one segment at a time. For each segment, the first crease
                // edge it crosses (tolerances 0.0001 and 0.00001) gives a point tagged with that
                // edge. The walk stops at the second segment that crosses. One segment yields at
                // most one point, so the second crossing is always on a later segment.
                for (int i = 0; i < nLastNr; i++)
                {
                    xyRay=new RayXYZ(true, xyArray[i],xyArray[i+1]);
                    Vector3 __pt = null;
                    foreach(RayXYZ edge in edgeRays.Rays)
                    {
                       __pt = RayXYZ.InterSectionTwoLines(xyRay,edge,0.0001,0.00001);
                        if ( __pt!= null)
                        {
                            __pt.Tag = edge;
                            break;
                        }
                    }
                    if ( __pt!= null)
                    {
                        //Intersection Cross Point
                        if ( first== null)
                        {
                            first= __pt;
                            bSavedFirst = i;
                        }
                        else if ( second == null )
                        {
                            second = __pt;
                            bSavedSecond = i;
                            break;
                        }
                    }
                }
                // With no crossing the list is left as it is and true is returned, whatever its
                // length.
                if ( bSavedFirst < 0 ) 
                    return true;
                Brivelin.CyMath.Collections.Vector3List pPolyPreEdge = new Brivelin.CyMath.Collections.Vector3List();
                // Keeps the part between the two crossings: the first crossing, the vertices
                // between them, and the second crossing. Without a second crossing it keeps
                // everything after the first crossing up to the end of the list. Example: points
                // P0 to P4 with crossing A on segment 1 and B on segment 3 give [A, P2, P3, B].
                for ( int i = bSavedFirst; i < nLastNr; i++ )
                {
                    if ( i == bSavedFirst  )
                    {
                        // A crossing within 0.0001 of the next vertex is dropped so no
                        // near-duplicate point is kept. Only the inserted crossings carry an edge
                        // in their Tag.
                        if ( first.GetDistanceTo(xyArray[ i + 1 ]) > 0.0001 )
                            pPolyPreEdge.Add( first );
                    }
                    if ( bSavedSecond > bSavedFirst
                        && i == bSavedSecond)
                    {
                        // Here the second crossing is compared with the start vertex of its
                        // segment.
                        if ( second.GetDistanceTo(xyArray[ i ]) > 0.0001 )
                            pPolyPreEdge.Add( second );
                        break;	
                    }									
                    pPolyPreEdge.Add( xyArray[ i + 1 ] );
                }//simplify
                xyArray = pPolyPreEdge;
                // The caller needs at least two points to build a beam.
                return xyArray.Count > 1;
			
            }
            catch (Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
            return false;
        }

        /// <summary>
        /// Builds a shaped rafter beam for each rafter axis under a sharp ridge crease. The crease
        /// profile is cut by a vertical plane along the rafter, trimmed to the part between crease
        /// edges, and used as the beam's shape. The axis is then moved onto the ends of the
        /// profile.
        /// </summary>
        void CreateSharpRidgeRafters(BaseRoofCrease section, RayXYZArray rafterAxises)
        {
            try
            {//if edge is not horizontal,rafter shape is triangle,trim the baam at begin and end. put shape node as oversheeting top
                Crease sectionProps = section.CreaseProperties.Data;
                sectionProps.RafterRidgeType = eRafterRidgeType.Sharp;
                //transformation global -> edge
                Matrix34 matGlobalToEaveLocal = Matrix34.Invert(sectionProps.GetMatrix());
                Brivelin.CyMath.Vector3 dirHoriVec = sectionProps.CreaseReference.SweepVector.Normalized();
                Brivelin.CyMath.Vector3 uniDirHoriVec=matGlobalToEaveLocal.MultNormalNotNormalize(dirHoriVec);
                double direction = 1.0;
                // direction picks the side the offset plane moves to: -1 when the sweep points
                // along +x in the local frame, otherwise +1.
                if (uniDirHoriVec.x > 0.00001)
                    direction = -1.0;
                //generate axis from creaserefs
                RayXYZArray rfAxis = new RayXYZArray();
                // One line runs along the sweep direction from each crease curve point, so cutting
                // them all with one plane gives the crease profile at that place.
                foreach (Vector3 lb in sectionProps.CreaseReference.CurvePoints)
                {
                    rfAxis.Add(new RayXYZ(false, lb, dirHoriVec));
                }
                foreach (RayXYZ axis in rafterAxises.Rays)
                {
                    RafterAxisProps props = axis.Tag as RafterAxisProps;
                    double dBeamW_Y = props.parentBeam.CrossSectionWidth;
                    double dBeamW_Z = props.parentBeam.CrossSectionHeight;
                    //plane in XY direction,angled normal to rafter axis
                    PlanePN __p_X_Y = new PlanePN(axis.Org,Vector3.Normalize(new Vector3(-axis.Dir.y,axis.Dir.x,0)));
                    PlanePN _p_X_Y = new PlanePN(__p_X_Y);
                    _p_X_Y.InParallelDisplace(0.5 * dBeamW_Y * direction);
                    Brivelin.CyMath.Collections.Vector3List _p_end_edge = new Brivelin.CyMath.Collections.Vector3List();//3DPolygon--->XY polygon
                    foreach(RayXYZ edge in rfAxis.Rays)
                    {
                        // Intersections follow the order of the curve points, so the polyline
                        // follows the crease curve.
                        _p_end_edge.Add(edge.InterSection( __p_X_Y));
                    }
                    if ( SimplifyEdgeIntersections(axis, ref _p_end_edge) )
                    {
                        RayXYZ ed5=rfAxis.Item(0);
                        Vector3 _p5 =ed5.InterSection(__p_X_Y);
                        // Every profile point is lowered by how much the first curve line rises
                        // from the centre plane to the side plane.
                        double _dCurveY1 = ed5.InterSection(_p_X_Y).z-_p5.z;
                        foreach (Vector3 p in _p_end_edge)
                            p.z -= _dCurveY1;
                        // A fixed length threshold of 0.3. Shorter rafters get no node and keep
                        // their axis.
                        if (axis.Dir.Length > 0.3)
                        {
                            Vector3 _p1 = new Vector3(_p_end_edge[0]);
                            Vector3 _p2 = new Vector3(_p_end_edge[_p_end_edge.Count-1]);
                            // The beam runs from the first profile point to the last, and the
                            // whole point list is passed as its shape.
                            Matrix34 _transfo = Matrix34.FromTwoPoints(_p1,_p2);
                            double _len = _p1.GetDistanceTo(_p2);
                            NcNode _pShape = (new NcTree()).Root.CreateBeamNode(true,ResourceHelper.GetString("strRafter"),_transfo,
                                _len,_p_end_edge, dBeamW_Y, dBeamW_Z,0);
                            if (_pShape != null)
                            {
                                CyRoofEdge _pLeftEdge = null;
                                CyRoofEdge _pRightEdge = null;
                                // A profile end point carries a crease edge ray in Tag only when
                                // SimplifyEdgeIntersections inserted it. That ray's own Tag gives
                                // the roof edge, and a missing tag leaves that side null.
                                RayXYZ rl1=_p_end_edge[0].Tag as RayXYZ;
                                RayXYZ rl2=_p_end_edge[_p_end_edge.Count-1].Tag as RayXYZ;
                                if(rl1!=null)
                                    _pLeftEdge =rl1.Tag as CyRoofEdge;
                                if(rl2!=null)
                                    _pRightEdge = rl2.Tag as CyRoofEdge;
                                // The axis is moved onto the profile ends through CopyValuesFrom
                                // on its own Org and Dir.
                                axis.Org.CopyValuesFrom(_p1);
                                axis.Dir.CopyValuesFrom(_p2-_p1);
                                props.axisEdgeRefs = new CreasePairConnInfo( _pLeftEdge, _pRightEdge );
                                props.ncNode = _pShape;
                                _pShape.Tag = axis;                               
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Saws each component whose axis begins or ends on the given edge. The cut plane, and the
        /// optional upper eave plane, are lifted by liftHeight, and the reference point lies 10
        /// units beyond that end of the rafter.
        /// </summary>
        void SawComponentsOnEdge( CyRoofEdge edge, NcBaseObjCollection allEdgesCompoents,
            PlanePN plane, PlanePN planeUpperEave, 
            double upperHeight,double liftHeight)
        {
            RayXYZ axis=null;
            CreasePairConnInfo edgeRefs=null;
            //lift height
            PlanePN plane_h = plane.Clone() as PlanePN;
            plane_h.Point.z += liftHeight;

            PlanePN planeEaveUpper_h = null;
            if (planeUpperEave != null)
            {
                planeEaveUpper_h = planeUpperEave.Clone() as PlanePN;
                planeEaveUpper_h.Point.z += liftHeight;
            }

            //axis and rafter component cut on edge
            foreach (NcNode compo in allEdgesCompoents)
            {
                // Components that FromNode cannot resolve are skipped, as are those whose two
                // edges both differ from edge.
                if(CreasePairConnInfo.FromNode(compo,out axis,out edgeRefs))
                {
                    Vector3 pt=null;
                    // Example: Org (0,0,0) and Dir (100,0,0) give (-10,0,0) at the begin and
                    // (110,0,0) at the end, and each point is then raised by liftHeight.
                    if(edge==edgeRefs.mEdgeOnBegin)//is end valley
                        pt=new Vector3(axis.Org-Vector3.Normalize(axis.Dir)*10);
                    else if(edge==edgeRefs.mEdgeOnEnd)//is head ridge
                        pt=new Vector3(axis.Org+axis.Dir+Vector3.Normalize(axis.Dir)*10);
                    else
                        continue;

                    pt.z+=liftHeight;
                    CncSaws.CNC_PlaceSaw(compo, pt, plane_h,
                                    planeEaveUpper_h, upperHeight, true);
                }
            }
        }

        /// <summary>
        /// Returns the CNC component stored on the edge's info, or else the one on its neighbour
        /// edge's info. It looks only one neighbour away and returns null when neither holds an
        /// NcNode.
        /// </summary>
        internal static NcNode GetEdgeComponent(CyRoofEdge edge)
        {
            try
            {
                if (edge == null)
                    return null;
                CyRoofEdgeInfo info = edge.Info;
                if (info == null)
                    return null;
                NcNode component = info.NcComponent as NcNode;
                if (component != null)
                    return component;
                CyRoofEdge neighbourEdge = info.NeighbourEdge;
                if (neighbourEdge == null)
                    return null;
                info = neighbourEdge.Info;
                if (info == null)
                    return null;
                component = info.NcComponent as NcNode;
                if (component != null)
                    return component;
                return null;
            }
            catch (Exception ex)
            {
                // The method is static, so the exception is logged without an owner object.
                Brivelin.CyUtil.Logging.Log(null, ex);
                return null;
            }
        }

        /// <summary>
        /// cut rafter data for edge
        /// </summary>
        /// <param name="creaseProp">creaseProperty</param>
        /// <param name="boundaryEdge">edge of the roof surface</param>
        /// <param name="allEdgesCompoents">rafter components on the edge</param>
        /// <param name="liftHeight">lift height of the cut plane</param>
        void CutRidgeLapJoints(Crease creaseProp, CyRoofEdge boundaryEdge, NcBaseObjCollection allEdgesCompoents, double liftHeight)
        {
            try
            {
                // Every component starts in this list. Those that receive a ridge lap joint are
                // removed, and the rest get a plain saw at the end.
                NcBaseObjCollection comps_forDelete = new NcBaseObjCollection();
                foreach(NcBaseObj compo in allEdgesCompoents)
                {
                    comps_forDelete.Add(compo);
                }                   
                CyRoofEdgeInfo di = boundaryEdge.Info;
                CyRoofSurface whoIsNeighbour = di.NeighbourSurface;
                // With no neighbour surface the method returns before any cut, so no component is
                // sawn.
                if (whoIsNeighbour == null)
                    return;

                double upperHeight = 0;
                Crease neighbourCrease = whoIsNeighbour.Crease.CreaseDataReference as Crease;
                BaseRoofShape roofShape = roof as BaseRoofShape;
                roofShape.FindRoofCrease(creaseProp.BaseObjectReference);
                // The partner rafters come from the crease found for the neighbour surface's
                // crease data.
                BaseRoofCrease myEaveMeta = roofShape.FindRoofCrease(neighbourCrease.BaseObjectReference);
                Vector3 planeVertical = new Vector3(di.NeighbourSurface.GetPolygonPlane().Normal);

                // The cut plane passes through the neighbour surface's first point with its
                // polygon normal and is raised by liftHeight.
                PlanePN plane = new PlanePN( new Vector3(di.NeighbourSurface.Points[0]), 
                    planeVertical );//which surface is the neighber
                plane.Point.z += liftHeight;
                // Both angles are turned from radians into degrees for the lap joint: dU from this
                // crease's pitch, and dO from the cut plane normal's angle to the XY plane.
                double dU = creaseProp.Pitch * 180 / Math.PI;
                double dO = GeoMath.GetAngleToXYPlaneFromNormalVector(plane.Normal) * 180 / Math.PI;

                // Matched partners are removed from this copy, so each partner pairs with at most
                // one component, while ys keeps all its rays.
                RayXYZArray copiedRafterAxises = new RayXYZArray();//if use RemoveAt copy reafterAxises
                copiedRafterAxises.Rays.AddRange(myEaveMeta.ys.Rays);
                double dRoundTol = 0.001;
                foreach (NcNode node in allEdgesCompoents)
                {
                    try
                    {
                        RayXYZ axis = node.Tag as RayXYZ;
                        RayXYZ otherAxis = null;
                        // A vertical plane that holds the component's axis. A partner qualifies
                        // when both its ends lie within 0.001 of this plane, that is, when it
                        // stands in the same vertical plane.
                        PlanePN plane1 = new PlanePN(axis.Org.Clone() as Vector3,
                                                Vector3.Normalize(new Vector3(-axis.Dir.y, axis.Dir.x, 0)));
                        foreach(RayXYZ ray in copiedRafterAxises.Rays)
                        {
                            if(plane1.DistanceToPointAbs(ray.Org)<dRoundTol
                                && plane1.DistanceToPointAbs(ray.End)<dRoundTol)
                            {
                                otherAxis=ray;
                                copiedRafterAxises.Rays.Remove (ray);
                                break;
                            }
                        }

                        // A component without a partner stays in the list and gets a plain saw
                        // later.
                        if(otherAxis==null)
                            continue;
                        // The trim point is where the axis meets the cut plane, raised by
                        // liftHeight.
                        Vector3 pt = axis.InterSection(plane);
                        pt.z += liftHeight;
                        // The trim is placed first. A result that is not a ParaBaseSaw skips the
                        // lap joint, and the component stays in the list for the plain saw.
                        CncSaws.ParaBaseSaw saw = node.BeamTrimOnPlane( pt, plane,null,0,CncSaws.eVCutTyp.None) as CncSaws.ParaBaseSaw;
                        if (saw == null) 
                            continue;
                        BeamRafter myBeam = (axis.Tag as RafterAxisProps).parentBeam;
                        BeamRafter otherBeam = (otherAxis.Tag as RafterAxisProps).parentBeam;
                        FenviVan.RennotraCAM.NcStruct.CAM.HouseLapJoints.ParaRidgeLap _cut_via_beams = new FenviVan.RennotraCAM.NcStruct.CAM.HouseLapJoints.ParaRidgeLap();
                        // The joint is placed at the trim's local x, its housing length is the
                        // partner beam's height, and the trim's RL sets its location.
                        _cut_via_beams.Length = saw.locPt.x;
                        _cut_via_beams.dHouseLength = otherBeam.NcBeamProperties.Height;
                        _cut_via_beams.dBevel = dU;
                        _cut_via_beams.dOppPitch = dO;
                        _cut_via_beams.dBackCut = creaseProp.RafterRidgeCutProjection;
                        _cut_via_beams.dDrillDia = 0;
                        _cut_via_beams.iLocation = saw.RL;
                        _cut_via_beams.refPage = eRefPageTyp.Bottom;
                        // Only a lap joint that was actually placed removes the component from the
                        // plain saw list.
                        if (node.CNC_PlaceMachineOperation(_cut_via_beams.New_CNC(), _cut_via_beams.locPt) != null)
                        {
                            comps_forDelete.Remove(node);
                        }
                    }
                    catch
                    {
                        // Any failure for one component, such as a missing tag, writes a trace
                        // line and moves on to the next component.
                        System.Diagnostics.Trace.WriteLine("no rafter info !");
                    }
                }
                // The plane already includes liftHeight, so 0 is passed and the plane is not
                // lifted a second time. No upper eave plane is used, and the upper height is 0.
                SawComponentsOnEdge(boundaryEdge, comps_forDelete, plane, null, upperHeight, 0);
                comps_forDelete = null;
            }
            catch(Exception ex)
            {
                Brivelin.CyUtil.Logging.Log(this, ex);
            }
        }
    }
}
