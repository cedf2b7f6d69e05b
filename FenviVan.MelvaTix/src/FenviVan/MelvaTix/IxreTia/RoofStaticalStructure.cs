/*
 * Derives purlin, ridge purlin and jack rafter axes for one roof section as rays, then trims,
 * deduplicates and marks them for NC cutting. BuildJackRafters builds a local frame along the
 * section's reference edge and gathers purlin rays for each crease into the crease's yt list. It
 * then clips every non-ridge ray in plan against the section's roof surfaces, so that each stretch
 * lying inside a surface becomes its own ray. Every ray carries a ConstructionAxis in its Tag,
 * which holds its type, template purlin, crease, bounding edges and joint partners, and later
 * steps read this state. JoinPurlins shortens rays where they meet other rays,
 * JoinPurlinRemoveEqual drops rays lying on earlier ones, and the SetJoinNcMarker methods place
 * saw cuts on the NcNode stored in a ray origin's Tag.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.CyMarkers;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.GeoTools;
using ConstructionAxis = FenviVan.MelvaTix.Elements.Roof.AECRoofCreasePropertiesData.ConstructionAxis;
namespace FenviVan.MelvaTix.IxreTia
{
  public partial class RoofStaticalStructure
  {
    /// <summary>
    /// Supplies the level height for the section frame and the ridge purlin material.
    /// </summary>
    protected AECRoofElement roof;
    protected BaseObjectCollList constuctAgainList;

    /// <summary>
    /// These resource strings are shared by all instances; each is looked up on the first
    /// construction that finds it still null, then kept.
    /// </summary>
    static internal string sJackRafter = null;
    static internal string sJackRafterDouble;
    static internal string sJackRafterValley;

    public RoofStaticalStructure(AECRoofElement roof)
    {
      this.roof = roof;
      if (sJackRafter == null)
        sJackRafter = ResourceHelper.GetString("strJackrafter");
      if (sJackRafterDouble == null)
        sJackRafterDouble = ResourceHelper.GetString("strJackrafterDouble");
      if (sJackRafterValley == null)
        sJackRafterValley = ResourceHelper.GetString("strJackrafterValley");
    }
    /// <summary>
    /// Valley creases give no purlin. For other creases, the crease's purlin axis matrix is
    /// combined with the section frame, and the ray runs along that matrix's local x for the full
    /// section length, so it is as long as the reference edge. The typ and purlinIndex values end
    /// up in the tag; BuildJackRafters passes 1 for the inferior purlin and 2 for crease purlins.
    /// </summary>
    private RayXYZ GetPurlinFromCrease(Matrix34 mSection, double dSectionLength, int typ, int purlinIndex, TemplatePurlin purlin, BaseRoofCrease crease)
    {
      if (crease.CreaseProperties.Data.Typ == eCreaseTyp.Valley)
        return null;

      Matrix34 mPurlin = Crease.GetPurAxisMatrix(purlin, crease.CreaseProperties.Data) * mSection;
      ConstructionAxis util = new ConstructionAxis(typ, mPurlin, purlin, crease, purlinIndex);

      return new RayXYZ(false, mPurlin.Origin, mPurlin.MultNormalNotNormalize(new Vector3(dSectionLength, 0, 0)), util);
    }
    /// <summary>
    /// Works in a frame whose x axis runs along the ridge edge, so that a cross-section at x = 0
    /// holds the purlin profile. Any exception is logged and gives null, and the caller then adds
    /// nothing.
    /// </summary>
    private RayXYZ GetRidgePurlinFromCrease(Matrix34 mSection, CyRoofEdge edge, TemplatePurlin ridgePurlin, BaseRoofCrease crease)
    {
      try
      {
        Crease creaseData = crease.CreaseProperties.Data;
        CyRoofEdgeInfo info = edge.Info;
        CyRoofSurface surfaceLeft = info.ParentSurface;
        CyRoofSurface surfaceRight = info.NeighbourSurface;
        Matrix34 mEdge = Matrix34.FromTwoPoints(new Vector3(edge as Vector3), new Vector3(edge.P2));
        Matrix34 mEdgeInv = Matrix34.Invert(mEdge);
        // Both surfaces next to the ridge, parent and neighbour, are moved into the edge frame.
        // They are then shifted by -PlumbDis along their normals, so their intersection is the
        // ridge line lowered by the plumb distance.
        PlanePN planePoly1 = new PlanePN(surfaceLeft.Points[0]
          , surfaceLeft.GetPolygonPlane().Normal, null) * mEdgeInv;
        PlanePN planePoly2 = new PlanePN(surfaceRight.Points[0]
          , surfaceRight.GetPolygonPlane().Normal, null) * mEdgeInv;
        planePoly1.InParallelDisplace(-ridgePurlin.PlumbDis);
        planePoly2.InParallelDisplace(-ridgePurlin.PlumbDis);
        RayXYZ intsecRay = RayXYZ.GetInterRay(planePoly1, planePoly2);
        if (intsecRay == null) return null;
        // Setting x to 0 puts the intersection point in the cross-section plane at the edge's
        // start.
        intsecRay.Org.x = 0;
        Vector3 beginPt = null;
        Vector3 pa = null;
        RayXYZ ridgeRay = null;
        switch (ridgePurlin.Alignment)
        {
          case ePurlinAlignment.Down:
            {
              beginPt = mEdge.MultNormalNotNormalize(intsecRay.Org);
              PlanePN plane1 = new PlanePN(new Vector3(), planePoly1.Normal);
              // The second plane is offset by the purlin width Size.x, so the intersection of the
              // two planes gives the offset of a profile corner from the ridge line.
              PlanePN plane2 = new PlanePN(new Vector3(0, ridgePurlin.Size.x, 0), planePoly2.Normal);
              RayXYZ ray2 = RayXYZ.GetInterRay(plane1, plane2);
              ray2.Org.x = 0;
              pa = new Vector3(ray2.Org);
              // The offset is flipped if needed so that its z is never clearly negative; a
              // tolerance of 0.0001 stops near-zero values from flipping.
              if (pa.z < -0.0001)
                pa *= -1;
              pa = mEdge.MultNormalNotNormalize(pa);
              ridgeRay = new RayXYZ(false, new Vector3(edge as Vector3) - pa + beginPt, new Vector3(edge.P2 - edge as Vector3), null);
            }
            break;
          case ePurlinAlignment.Center:
          default:
            {
              // Plane y = 0.5 * Size.x, i.e. half the purlin width off the edge. Its intersection
              // with the lowered left plane gives the centred purlin line, and the plumb foot from
              // the edge start gives the shift applied to the edge.
              PlanePN planePoly1Middle = new PlanePN(0, 0.5 * ridgePurlin.Size.x, 0, 0, 1, 0);
              intsecRay = RayXYZ.GetInterRay(planePoly1, planePoly1Middle);

              if (intsecRay == null) return null;
              intsecRay.Trans(mEdge);
              Vector3 ptIntsec = intsecRay.GetPlumbPoint(edge as Vector3);
              if (ptIntsec == null) return null;
              pa = (edge as Vector3) - ptIntsec;
              ridgeRay = new RayXYZ(false, new Vector3(edge as Vector3) - pa, new Vector3(edge.P2 - edge as Vector3), null);
            }
            break;
        }

        // The ray is lengthened by 0.15 at each end whose neighbouring edge has TypeID 6 or 7.
        // Example: a 5.0 long edge with both neighbours of those types gives a ray that starts
        // 0.15 earlier and is 5.3 long.
        double dExtendLength = 0.15;
        double dExtendLengthBegin = 0;
        double dExtendLengthEnd = 0;
        CyRoofSurface surface = edge.Info.ParentSurface;
        CyRoofEdge edgePrev = edge.PrevEdge;
        CyRoofEdge edgeNext = edge.NextEdge;
        if (edgePrev != null)
        {
          if (edgePrev.Info.TypeID == 6 || edgePrev.Info.TypeID == 7)
            dExtendLengthBegin = dExtendLength;
        }
        if (edgeNext != null)
        {
          if (edgeNext.Info.TypeID == 6 || edgeNext.Info.TypeID == 7)
            dExtendLengthEnd = dExtendLength;
        }
        Vector3 dir = Vector3.Normalize(ridgeRay.Dir);
        Vector3 vecBegin = dir * dExtendLengthBegin;
        Vector3 vecEnd = dir * dExtendLengthEnd;
        // Moving the origin back and adding the same vector to Dir keeps the end point fixed;
        // adding vecEnd then moves only the end.
        ridgeRay.Org -= vecBegin;
        ridgeRay.Dir += vecBegin;
        ridgeRay.Dir += vecEnd;

        Matrix34 mPurlinOld = null;
        // The profile is shifted by -Size.x in y. It is rotated about x only when AngleX differs
        // from zero by more than 1e-5, then aligned with the ray and lifted by the section frame's
        // z, which is the roof level.
        if (Util.Abs(ridgePurlin.AngleX) > 0.00001)
          mPurlinOld = Matrix34.Translation(0, -ridgePurlin.Size.x, 0) * Matrix34.RotationX(ridgePurlin.AngleX - HelpConstants.PI_HALF) * Matrix34.FromTwoPoints(ridgeRay.Org, ridgeRay.End) * Matrix34.Translation(0, 0, mSection.Origin.z);
        else
          mPurlinOld = Matrix34.Translation(0, -ridgePurlin.Size.x, 0) * Matrix34.FromTwoPoints(ridgeRay.Org, ridgeRay.End) * Matrix34.Translation(0, 0, mSection.Origin.z);

        // Type 3 marks a ridge purlin; BuildJackRafters keeps these rays in the crease lists but
        // never clips them into jack rafters.
        ConstructionAxis util = new ConstructionAxis(3, mPurlinOld, ridgePurlin, crease);

        ridgePurlin.ParentCrease = (RoofCrease)creaseData;
        util.IsInsideSurface = true;


        // Only the origin takes the matrix origin; Dir keeps the extended length and direction
        // computed above.
        ridgeRay.Org.CopyValuesFrom(mPurlinOld.Origin);
        ridgeRay.Tag = util;


        return ridgeRay;
      }
      catch (Exception e)
      {
        Logging.Log(this, e);
        return null;
      }
    }

    /// <summary>
    /// Clips against the surfaces of the ray's own crease first. If that gives fewer than two
    /// crossings, it tries every other crease in the list, and the first one that succeeds fills
    /// poly. Each attempt clears poly, so after a failure poly holds only what the last attempt
    /// found.
    /// </summary>
    private bool BuildPurlinProfiles(RayXYZ ray, BaseObjectCollList baseSurfaces, BaseObjectCollList others, ref Vector2List poly)
    {
      try
      {
        ConstructionAxis util = ray.Tag as ConstructionAxis;

        if (BuildPurlinProfiles(ray, baseSurfaces, ref poly, util.crease))
          return true;

        if (others.Count > 1)
        {
          foreach (BaseObject obj in others)
          {
            BaseRoofCrease creaseTmp = (BaseRoofCrease)obj;
            if (!util.crease.Equals(creaseTmp))
            {
              if (BuildPurlinProfiles(ray, baseSurfaces, ref poly, creaseTmp))
                return true;
            }
          }
        }

        return false;
      }
      catch (Exception e)
      {
        Logging.Log(this, e);
        return false;
      }
    }
    /// <summary>
    /// Clips the ray in plan against every polygon side of the surfaces whose parent is workCrease.
    /// Sides wrap from the last point to the first. It succeeds when at least two crossings remain
    /// after sorting and merging.
    /// </summary>
    private bool BuildPurlinProfiles(RayXYZ ray, BaseObjectCollList baseSurfaces, ref Vector2List poly, BaseRoofCrease workCrease)
    {
      try
      {
        poly.Clear();
        // Only the x and y parts of the ray are used, so the crossings are found in plan.
        RayXYZ geradeIn = new RayXYZ(ray.Org.x, ray.Org.y, ray.Dir.x, ray.Dir.y);

        double dT1 = 0.0001;
        Vector3 ptS = new Vector3();
        double dUO = 0;
        double dZ = 0;
        Vector3List tempList = new Vector3List();
        foreach (BaseObject baseobj in baseSurfaces)
        {
          BaseRoofSurface baseRoofSurface = baseobj as BaseRoofSurface;
          CyRoofSurface surface = baseRoofSurface.RoofSurface;
          if (surface != null)
          {
            if (baseRoofSurface.Parent.Equals(workCrease))
            {
              for (int i = 0; i < surface.PointCount; ++i)
              {
                CyRoofEdge point1 = surface.GetEdge(i);
                int nextIndex = i + 1;
                if (nextIndex >= surface.PointCount)
                  nextIndex = 0;
                CyRoofEdge point2 = surface.GetEdge(nextIndex);
                RayXYZ rayPoly = new RayXYZ(point1.x, point1.y, point2.x - point1.x, point2.y - point1.y);
                ptS = RayXYZ.InterSectionTwoRays(rayPoly, geradeIn, ref dUO);

                // A crossing counts only when its parameter on the polygon side lies within that
                // side's length, with a tolerance of 0.0001 at both ends, so crossings exactly at
                // corners are kept.
                if (ptS != null && dUO > -dT1 && dUO < (rayPoly.Dir.Length + dT1))
                {
                  // The crossing's position along the plan ray is stored in z. The side's start
                  // edge goes into Tag, so each crossing remembers which roof edge bounds it.
                  dZ = RayXYZ.GetLambdaPlumb(geradeIn, ptS);
                  ptS.z = dZ;
                  ptS.Tag = point1;
                  tempList.Add(ptS);
                }

              }
            }
          }
        }

        // AxisClipping.SortAndMergeCrossings reworks the crossing list in place before it becomes poly.
        AxisClipping.SortAndMergeCrossings(ref tempList);

        foreach (Vector3 pt in tempList)
        {
          poly.Add(new Vector2(pt.x, pt.y, pt.Tag));
        }
        return poly.Count > 1;
      }
      catch (Exception e)
      {
        Logging.Log(this, e);
        return false;
      }
    }
    /// <summary>
    /// Moves the crossings in place into the frame given by the matrix, using only its 2D affine
    /// part in the row-vector form x' = x*m00 + y*m10 + m30. BuildJackRafters passes the inverse
    /// section matrix, so x then runs along the reference edge. The points are then sorted by x
    /// with a shell sort.
    /// </summary>
    private void AssignPurlinProfiles(Matrix34 mLocalToGlobal, ref Vector2List polyOrigin, out int iIndexBeginAxis, out int iIndexEndAxis)
    {
      iIndexBeginAxis = -1;
      iIndexEndAxis = -1;

      foreach (Vector2 pt in polyOrigin)
      {
        // A copy is needed because pt.x is overwritten before pt.y is computed from the old x.
        Vector2 ptTemp = 
          new Vector2(pt.x, pt.y)
          ;
        pt.x = ptTemp.x * mLocalToGlobal[0, 0] + ptTemp.y * mLocalToGlobal[1, 0] + mLocalToGlobal[3, 0];
        pt.y = ptTemp.x * mLocalToGlobal[0, 1] + ptTemp.y * mLocalToGlobal[1, 1] + mLocalToGlobal[3, 1];
      }

      int arrayNums = polyOrigin.Count;
      int lo = 0;
      int hi = 0;
      int m = 0;
      object cTag = null;
      Vector2 vti = new Vector2();

      // Gaps start at half the count and are halved each round. Example: x values 3,1,4,2 are
      // unchanged by gap 2, and gap 1 swaps them into 1,3,2,4 and then 1,2,3,4.
      lo = polyOrigin.Count / 2;
      // loop to sort
      for (; lo > 0; lo /= 2)
      {
        // set incremental value
        m = lo;
        for (; m < arrayNums; ++m)
        {
          // loop to swap
          hi = m - lo;
          for (; hi >= 0 && polyOrigin[hi].x > polyOrigin[hi + lo].x; hi -= lo)
          {
            // The tag is swapped along with the coordinates, so each crossing keeps its bounding
            // edge after sorting.
            cTag = polyOrigin[hi].Tag;
            vti.CopyValuesFrom(polyOrigin[hi]);
            polyOrigin[hi].CopyValuesFrom(polyOrigin[hi + lo]);
            polyOrigin[hi].Tag = polyOrigin[hi + lo].Tag;
            polyOrigin[hi + lo].CopyValuesFrom(vti);
            polyOrigin[hi + lo].Tag = cTag;
          }
        }
      }

      // The indices are always the first and last entries; for an empty list the end index is -1.
      iIndexBeginAxis = 0;
      iIndexEndAxis = polyOrigin.Count - 1;
    }
    /// <summary>
    /// Lengthens a jack rafter ray by 0.1 past a bounding edge with TypeID 6, 7, 8 or 9. Types 4, 5
    /// and all others, as well as a null edge, leave the ray unchanged. At the begin edge the
    /// origin moves back and Dir grows, so the far end stays where it was.
    /// </summary>
    private void SetJoinPurlinRayToEdgeJackRafter(bool bBeginEdge, CyRoofEdge edge, RayXYZ ray)
    {
      if (edge == null)
        return;

      double dExtend = 0;

      switch (edge.Info.TypeID)
      {
        case 8:
        case 9:
          dExtend = 0.1;
          break;
        case 6:
        case 7:
          dExtend = 0.1;
          break;
        case 4:
        case 5:
          break;
      }
      if (dExtend > 0.0001)
      {
        Vector3 vec = Vector3.Normalize(ray.Dir) * dExtend;
        if (bBeginEdge)
        {
          ray.Org -= vec;
          ray.Dir += vec;
        }
        else
          ray.Dir += vec;
      }
    }
    /// <summary>
    /// get section from surface
    /// </summary>
    /// <param name="surface"></param>
    private RoofSection GetSection(CyRoofSurface surface)
    {
      try
      {
        // A missing crease, or a reference that is not a RoofCrease, throws here, and the catch
        // turns this into a null section.
        return (surface.Crease.CreaseDataReference as RoofCrease).ParentSection;
      }
      catch
      {
        return null;
      }
    }
    /// <summary>
    /// Trims each jack rafter ray back to the point where it meets another ray at an overlapping
    /// height. The ray objects are changed in place, so later comparisons see rays that were
    /// already trimmed.
    /// </summary>
    private bool JoinPurlins(RayXYZArray rayArray)
    {
      try
      {
        double dInside = 0.25;
        double dTol = 0.001;
        double dT = 0;
        Vector3 ptInte = null;
        foreach (RayXYZ r in rayArray.Rays)
        {
          ConstructionAxis dataRayI = r.Tag as ConstructionAxis;
          // Joints are cleared first, so each call records only the partners found in this pass.
          dataRayI.jointedAxisBegin = dataRayI.jointedAxisEnd = null;

          Vector2 pSizeI = dataRayI.purlin.Size;
          double dLengthRayI = r.Dir.Length;
          foreach (RayXYZ rr in rayArray.Rays)
          {
            if (!r.Equals(rr))
            {
              ConstructionAxis dataRayJ = rr.Tag as ConstructionAxis;
              Vector2 pSizeJ = dataRayJ.purlin.Size;
              // Each ray is treated as covering the height range from Org.z - Size.y up to Org.z.
              // Pairs whose ranges do not overlap within 0.001 are skipped.
              if (rr.Org.z - pSizeJ.y > r.Org.z - dTol)
                continue;
              if (rr.Org.z + dTol < r.Org.z - pSizeI.y)
                continue;

              if ((ptInte = RayXYZ.InterSectionTwoRays(r, rr, ref dT)) == null)
                continue;
              // The intersection must lie on both rays, or no more than 0.25 beyond either end of
              // each ray.
              if (dT < -dInside || dT > dLengthRayI + dInside)
                continue;
              double dLengthRayJ = rr.Dir.Length;
              double dT2 = RayXYZ.GetLambdaPlumb(rr, ptInte);
              if (dT2 < -dInside || dT2 > dLengthRayJ + dInside)
                continue;
              // An intersection within 0.01 of r's end needs no trimming.
              if (Math.Abs(dT - dLengthRayI) < 0.01)
                continue;

              // The longer side is kept. If more of the ray lies after the intersection, the start
              // is cut away, and the begin edge decides the allowed amount; otherwise the end is
              // cut away.
              double dBefore = dT;
              double dAfter = dLengthRayI - dT;
              Vector3 vec = null;
              CyRoofEdge edge = null;
              AECRoofCreasePropertiesData.JackRafterEdges tagE = dataRayI.tag as AECRoofCreasePropertiesData.JackRafterEdges;
              if (tagE != null)
              {
                if (dAfter > dBefore)
                {
                  vec = r.End - ptInte;
                  edge = tagE.mEdgeOnBegin;
                }
                else
                {
                  vec = ptInte - r.Org;
                  edge = tagE.mEdgeOnEnd;
                }

                double VectorLength = vec.Length;
                if (VectorLength < 0.001)
                  continue;

                double dMinLength = dInside; //min length of purlin
                // Despite its name, this holds the length that would be cut off: full length minus
                // the kept part.
                double angle = dLengthRayI - VectorLength; // actual length of purlin

                if (edge != null)
                {
                  switch (edge.Info.TypeID)
                  {
                    // For these edge types the cut must be zero, unless the neighbour surface
                    // belongs to the other purlin's section, in which case any length may be cut.
                    // If that lookup throws, the error is logged and the limit stays 0.
                    case 6:
                    case 9:
                    case 8:
                      dMinLength = 0;
                      try
                      {
                        RoofSection section1 = dataRayJ.purlin.ParentCrease.ParentSection;
                        RoofSection section2 = GetSection(edge.Info.NeighbourSurface);

                        if (section1.Equals(section2))
                        {
                          dMinLength = 1e99;
                        }
                      }
                      catch (Exception ee)
                      {
                        Logging.Log(this, ee);
                      }
                      break;
                  }
                }

                // Example: a ray of length 4 met at dT = 0.2 would lose 0.2, which is within the
                // default limit of 0.25, so its origin moves to the intersection. Met at dT = 1.0,
                // it would lose 1.0, and the ray is left unchanged.
                if (Math.Abs(angle) > dMinLength)
                  continue;

                if (dAfter > dBefore)
                {
                  r.Org = new Vector3(ptInte);
                  r.Dir = new Vector3(vec);
                  dataRayI.jointedAxisBegin = rr;
                }
                else
                {
                  r.Dir = ptInte - r.Org;
                  dataRayI.jointedAxisEnd = rr;
                }
              }
            }
          }
        }
        return true;
      }
      catch (Exception e)
      {
        Logging.Log(this, e);
        return false;
      }
    }
    /// <summary>
    /// Returns false for a reference edge shorter than 1e-8 or a section without surfaces.
    /// Otherwise it appends every clipped jack rafter ray to jackRafters.
    /// </summary>
    private bool BuildJackRafters(BaseRoofSection section, ref RayXYZArray jackRafters)
    {
      Line3 l3 = section.SectionProperties.Data.ReferenceEdge;
      if (l3.Length < 1e-8)
        return false;

      BaseObjectCollList baseSurfaces = section.FindChildren(typeof(BaseRoofSurface), true, typeof(BaseDormerShape));
      double dLength = l3.p2.x - l3.p1.x;
      // The section frame turns the reference edge onto the x axis and sits at its start point at
      // roof level. Example: an edge from (2,1) to (5,5) is rotated by -atan2(4, 3) and is 5 long.
      Matrix34 mSection = Matrix34.RotationZ(-Util.Atan2(l3.p2.y - l3.p1.y, dLength)) * Matrix34.Translation(l3.p1.x, l3.p1.y, roof.GetLevelZ());
      Matrix34 mSectionInv = Matrix34.Invert(mSection);
      Section secData = section.SectionProperties.Data;

      RayXYZArray allRays = new RayXYZArray();
      BaseObjectCollList otherCreases = section.FindChildren(typeof(BaseRoofCrease), true, typeof(BaseDormerShape));
      for (int k = 0; k < otherCreases.Count; k++)
      {
        BaseRoofCrease c2 = otherCreases[k] as BaseRoofCrease;
        // Each crease's ray list is reset before the checks below, so verges and creases without
        // surfaces end up with an empty list.
        c2.yt = new RayXYZArray();
        Crease creaseData = c2.CreaseProperties.Data;
        if (creaseData.IsVerge)
          continue;
        BaseObjectCollList surfaces = c2.FindChildren(typeof(BaseRoofSurface), false);

        if (surfaces.Count < 1)
          continue;

        // The inferior purlin is attached only to the first crease in the list, and the ridge
        // purlin only to the last one.
        if (k == 0)
        {
          TemplatePurlin purlin = secData.InferiorPurlin;
          if (purlin != null && purlin.ToCreate)
          {
            if (purlin.Size.x > 0.0001 && purlin.Size.y > 0.0001)
            {
              RayXYZ ray = GetPurlinFromCrease(mSection, l3.Length, 1, 0, purlin, c2);
              if (ray != null)
                c2.yt.Add(ray);
            }
          }
        }
        if (creaseData.Purlins != null)
        {
          for (int j = 0; j < creaseData.Purlins.Count; j++)
          {
            TemplatePurlin purlin = creaseData.Purlins[j];
            if (purlin.ToCreate && purlin.Size.x > 0.0001 && purlin.Size.y > 0.0001)
            {
              RayXYZ ray = GetPurlinFromCrease(mSection, l3.Length, 2, j, purlin, c2);
              if (ray != null)
                c2.yt.Add(ray);
            }
          }
        }
        if (k == otherCreases.Count - 1 && secData.RidgePurlin != null && secData.RidgePurlin.ToCreate && secData.RidgePurlin.Size.x > 0.0001 && secData.RidgePurlin.Size.y > 0.0001 && creaseData.CreaseReference is CyRoofCrease)
        {
          TemplatePurlin ridgePurlin = new TemplatePurlinRidge(creaseData as RoofCrease, Brivelin.CyAEC.ResourceHelper.GetString("strRidgePurlin"), secData.RidgePurlin.PlumbDis, roof.MatRidgePurlin);
          foreach (BaseObject obj in surfaces)
          {
            CyRoofSurface surface = (obj as BaseRoofSurface).RoofSurface;
            if (surface == null)
              continue;

            for (int i = 0; i < surface.EdgeCount; ++i)
            {
              CyRoofEdgeInfo edgeInfo = surface.GetEdgeInfo(i);
              if (edgeInfo == null)
                continue;
              // Only active edges with TypeID 2 give a ridge purlin ray.
              if ((!edgeInfo.IsActive) || edgeInfo.TypeID != 2) //Ridge type
                continue;

              RayXYZ ray = GetRidgePurlinFromCrease(mSection, surface.GetEdge(i), secData.RidgePurlin, c2);
              if (ray != null)
                c2.yt.Add(ray);
            }
          }
        }
        allRays.AddRange(c2.yt);
      }

      if (baseSurfaces.Count <= 0)
        return false;

      RayXYZArray jackRafterTmp = new RayXYZArray();
      foreach (RayXYZ ray in allRays.Rays)
      {
        ConstructionAxis crossAxis = ray.Tag as ConstructionAxis;
        // Ridge rays are not clipped into jack rafters.
        if (crossAxis.typ == 3)
          continue;
        // The ray is extended by 10 at both ends before clipping, so the surface borders beyond
        // its original ends are also found.
        Vector3 v1 = Vector3.Normalize(ray.Dir) * 10;
        RayXYZ rayExtend = new RayXYZ(false, ray.Org - v1, ray.Dir + v1*2, ray.Tag);
        Vector2List poly = new Vector2List();
        if (!BuildPurlinProfiles(rayExtend, baseSurfaces, otherCreases, ref poly))
          continue;
        if (poly.Count <= 1)
          continue;

        crossAxis.IsInsideSurface = true;
        int i1, i2;
        AssignPurlinProfiles(mSectionInv, ref poly, out i1, out i2);

        if (i1 < 0 || i2 < 0)
          continue;
        if (poly.Count <= 1)
          continue;

        // After sorting, crossings pair up as enter/exit: (0,1), (2,3), and so on. Each pair is a
        // stretch inside a surface.
        CyRoofEdge buildEdge1 = poly[i1].Tag as CyRoofEdge;
        CyRoofEdge buildEdge2 = poly[i1 + 1].Tag as CyRoofEdge;

        if (buildEdge1 != null && buildEdge2 != null)
        {
          Vector3 pt1 = mSection.MultPoint(new Vector3(poly[i1].x, poly[i1].y, rayExtend.Org.z));
          Vector3 pt2 = mSection.MultPoint(new Vector3(poly[i1 + 1].x, poly[i1 + 1].y, rayExtend.Org.z));
          // The first stretch reuses the original ray object, so the purlin ray already stored in
          // the crease list becomes that stretch.
          ray.Org = pt1;
          ray.Dir = pt2 - pt1;

          crossAxis.tag = new AECRoofCreasePropertiesData.JackRafterEdges(buildEdge1, buildEdge2);

          SetJoinPurlinRayToEdgeJackRafter(true, buildEdge1, ray);
          SetJoinPurlinRayToEdgeJackRafter(false, buildEdge2, ray);

          jackRafterTmp.Add(ray);
        }

        // The remaining pairs become new rays with a copied axis. A trailing unpaired crossing is
        // ignored; for example, with 5 crossings, point 4 is unused.
        for (int i = 2; i < poly.Count - 1; i += 2)
        {
          Vector3 pt1 = mSection.MultPoint(new Vector3(poly[i].x, poly[i].y, rayExtend.Org.z));
          Vector3 pt2 = mSection.MultPoint(new Vector3(poly[i + 1].x, poly[i + 1].y, rayExtend.Org.z));

          buildEdge1 = poly[i].Tag as CyRoofEdge;
          buildEdge2 = poly[i + 1].Tag as CyRoofEdge;

          ConstructionAxis oClone1 = new ConstructionAxis(crossAxis);
          oClone1.tag = new AECRoofCreasePropertiesData.JackRafterEdges(buildEdge1, buildEdge2);
          RayXYZ rayJR = new RayXYZ(true, pt1, pt2, oClone1);

          SetJoinPurlinRayToEdgeJackRafter(true, buildEdge1, rayJR);
          SetJoinPurlinRayToEdgeJackRafter(false, buildEdge2, rayJR);

          jackRafterTmp.Add(rayJR);

          if (crossAxis.crease != null)
          {
            // The extra stretches are also appended to the crease's own list, next to the original
            // purlin ray.
            crossAxis.crease.yt.Add(rayJR);
          }
        }
      }

      jackRafters.AddRange(jackRafterTmp);
      return true;
    }
    /// <summary>
    /// Removes every ray that LineAboutLine finds lying on an earlier ray within 0.001, so the
    /// first occurrence stays. Removal happens after scanning, so the indices stay valid during the
    /// loops.
    /// </summary>
    private void JoinPurlinRemoveEqual(RayXYZArray rayArray)
    {
      double dTol = 0.001;
      double dLambda = 0.0;
      RayXYZArray tempRayArray = new RayXYZArray();
      for (int i = 0; i < rayArray.Rays.Count; i += 1)
      {
        RayXYZ ray = rayArray.Item(i);
        for (int j = i + 1; j < rayArray.Rays.Count; j += 1)
        {
          if (RayXYZ.LineAboutLine(ray, rayArray.Item(j), dTol, ref dLambda))
          {
            tempRayArray.Add(rayArray.Item(j));
          }
        }
      }

      if (tempRayArray.Count > 0)
      {
        foreach (RayXYZ r in tempRayArray.Rays)
        {
          rayArray.Rays.Remove(r);
        }
      }
    }
    /// <summary>
    /// Places a saw on the ray's node, using the XY plane of a page built from the original ray's
    /// node with refTyp. It does nothing if either origin lacks an NcNode tag.
    /// </summary>
    private void SetJoinNcMarker_Plumb(eRefPageTyp refTyp, RayXYZ ray, int startIndex, RayXYZ rayOriginal, ref bool sawPlaced)
    {
      try
      {
        NcNode nodeTyp = ray.Org.Tag as NcNode;
        NcNode nodeT2 = rayOriginal.Org.Tag as NcNode;

        if (nodeTyp == null || nodeT2 == null)
          return;

        PlanePN pn = new NcPage(nodeT2, refTyp).GetPlaneXY();
        Vector3 pt = null;
        // Start index 0 places the saw point a full ray length before the origin; any other value
        // places it a full ray length past the end.
        if (startIndex == 0)
        {
          pt = ray.Org - ray.Dir;
        }
        else
        {
          pt = ray.End + ray.Dir;
        }

        // sawPlaced is only ever set to true here, so it reports whether any saw was placed across several
        // calls.
        if (CncSaws.CNC_PlaceSaw(nodeTyp, pt, pn, null, 0, false) != null)
          sawPlaced = true;

      }
      catch (Exception e)
      {
        Logging.Log(this, e);
      }
    }
    /// <summary>
    /// Places a saw on the ray's node, using a vertical plane through the edge start that contains
    /// the edge's plan direction. It returns early for an edge with no plan extent.
    /// </summary>
    private void SetJoinNcMarker_CrossMarker(RayXYZ ray, int startIndex, CyRoofEdge edge, ref bool sawPlaced)
    {
      try
      {
        NcNode nodeTyp = ray.Org.Tag as NcNode;
        if (nodeTyp == null)
          return;

        Vector3 vec = Vector3.Normalize(edge.P2 - edge as Vector3);
        Vector3 dir = new Vector3(-vec.y, vec.x, 0);
        if (dir.Length < 0.00001)
          return;

        PlanePN pn = new PlanePN((edge as Vector3).Clone() as Vector3, Vector3.Normalize(dir));
        Vector3 pt = null;
        if (startIndex == 0)
        {
          pt = ray.Org - ray.Dir;
        }
        else
        {
          pt = ray.End + ray.Dir;
        }

        // The saw is skipped when any client node already reports a cut of the other kind: type 1
        // is checked for start index 0, and type 0 otherwise.
        int cutTypeOpposite = 1;
        if (startIndex == 1)
          cutTypeOpposite = 0;
        foreach (var t in nodeTyp.Clients)
        {
          if ((t as NcNode).CNC_IsCutNode(cutTypeOpposite))
            return;
        }
        if (CncSaws.CNC_PlaceSaw(nodeTyp, pt, pn, null, 0, false) != null)
          sawPlaced = true;

      }
      catch (Exception e)
      {
        Logging.Log(this, e);
      }
    }
  }
}
