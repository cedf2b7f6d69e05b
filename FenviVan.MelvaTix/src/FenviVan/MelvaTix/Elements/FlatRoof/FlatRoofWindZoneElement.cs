/*
 * Computes and shows the wind zone areas F, G, H, L and K on a flat-roof surface. CalcAreaWidth
 * measures the floor-plan extent in the frame of each roof edge and stores the widths in the
 * per-edge wind properties. CalcWindZone then walks the edges and, depending on edge type and
 * calculation method, builds 2D strips along eaves, gables and creases, which CalcAreaF splits
 * into F corner parts and a G middle part. CutSurfaces projects these outlines onto the roof plane
 * into the 3D area lists, which feed the solids, the translucent 2D fills and the cursor tooltip.
 * Each stage reads only what the stage before it left, so they must run in that order, and most
 * stages swallow exceptions.
 */
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using System;
using System.Windows.Forms;
using Brivelin.CyCore.V2D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Documents;
using Brivelin.CyCore.Undo;
using FenviVan.MelvaTix.Documents.Actions;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyAEC.Elements.Image;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct.Lib3D;
using System.Drawing;
using System.Collections.Generic;
using Brivelin.CyUtil;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{ 
  /// <summary>
  /// The FlatRoofWindZoneElement class is the Container for windzone surfaces in a windZone face of  a flatRoof element.
  /// </summary>
  /// <remarks>
  /// This class is responsible for the calculation and the visualization of the wind zone areas of the corresponding flatRoofWindZone face.
  /// </remarks>
  [Serializable]
  public class FlatRoofWindZoneElement : BaseRoofSurface
  {
    /// <summary>
    /// These five 3D lists hold the zones on the roof plane. CutSurfaces rebuilds them from the
    /// matching 2D outlines, and the tooltip, the solids and the 2D drawing all read them;
    /// ClearAreaG empties all five.
    /// </summary>
    private Poly3ExList m_AreaH = new Poly3ExList();  ///< Poly3z List of Windzone H
    private Poly3ExList m_AreaG = new Poly3ExList();  ///< Poly3z List of Windzone G
    private Poly3ExList m_AreaF = new Poly3ExList();  ///< Poly3z List of Windzone F
    private Poly3ExList m_AreaL = new Poly3ExList();  ///< Poly3z List of Windzone L
    private Poly3ExList m_AreaK = new Poly3ExList();  ///< Poly3z List of Windzone K

    /// <summary>
    /// The Poly3z List of Windzone H.
    /// </summary>
    public Poly3ExList AreaH
    {
      get
      {
        return m_AreaH;
      }
      set
      {
        m_AreaH = value;
      }
    }

    /// <summary>
    /// The Poly3z List of Windzone G.
    /// </summary>
    public Poly3ExList AreaG
    {
      get
      {
        return m_AreaG;
      }
      set
      {
        m_AreaG = value;
      }
    }

    /// <summary>
    /// The Poly3z List of Windzone F.
    /// </summary>
    public Poly3ExList AreaF
    {
      get
      {
        return m_AreaF;
      }
      set
      {
        m_AreaF = value;
      }
    }

    /// <summary>
    /// The Poly3z List of Windzone L.
    /// </summary>
    public Poly3ExList AreaL
    {
      get
      {
        return m_AreaL;
      }
      set
      {
        m_AreaL = value;
      }
    }

    /// <summary>
    /// The Poly3z List of Windzone K.
    /// </summary>
    public Poly3ExList AreaK
    {
      get
      {
        return m_AreaK;
      }
      set
      {
        m_AreaK = value;
      }
    }

    /// <summary>
    /// The wind zone area types.
    /// </summary>
    public enum eAreaType
    {
      AreaF,                       ///< The wind zone area F
      AreaG,                       ///< The wind zone area G
      AreaH,                       ///< The wind zone area H
      AreaL,                       ///< The wind zone area L
      AreaK                        ///< The wind zone area K
    }

    private enum eEdgeAreaTyp
    {
      F_onBegin,
      F_onEnd,
      F_onBeginEnd,
    }

    /// <summary>
    /// The 2D outlines of the wind zone areas.
    /// </summary>
    private List<Poly2Ex> m_AreaH_Poly2 = new List<Poly2Ex>();
    /// <summary>
    /// The outlines are in plan XY coordinates. CalcAreaF appends corner parts to the F list and
    /// middle parts to the G list, and CutSurfaces projects each list into its 3D counterpart.
    /// </summary>
    private List<Poly2Ex> m_AreaG_Poly2 = new List<Poly2Ex>();
    private List<Poly2Ex> m_AreaF_Poly2 = new List<Poly2Ex>();
    private List<Poly2Ex> m_AreaL_Poly2 = new List<Poly2Ex>();
    private List<Poly2Ex> m_AreaK_Poly2 = new List<Poly2Ex>();

    /// <summary>
    /// Vertical offset of the wind zone solids above the roof surface.
    /// </summary>
    public static double VIEW_OFFSET_Z = 0.01;
    /// <summary>
    /// The zone colors are used both for the 3D solids, which carry them in Solid.Tag, and for the
    /// 2D outlines and fills.
    /// </summary>
    private static System.Drawing.Color m_ColorAreaF = System.Drawing.Color.FromArgb(255, 90, 0);
    private static System.Drawing.Color m_ColorAreaG = System.Drawing.Color.FromArgb(255, 216, 0);
    private static System.Drawing.Color m_ColorAreaH = System.Drawing.Color.FromArgb(255, 216, 0);
    private static System.Drawing.Color m_ColorAreaL =  System.Drawing.Color.FromArgb(0, 255, 0);
    private static System.Drawing.Color m_ColorAreaK =  System.Drawing.Color.FromArgb(58, 196, 255);

    /// <summary>
    /// Construction for a New FlatRoofWindZoneElement element.
    /// </summary>
    public FlatRoofWindZoneElement(Document doc, FlatRoofWindZoneProperties props, Brivelin.CyRoof.CyRoofSurface surPoly)
      : base(doc, props, surPoly)
    {
      CreateVisuMaterials();
      // The point count of the closed outline equals its edge count, which matches the per-edge
      // indexing in CalcAreaWidth and CalcWindZone; this call dereferences WindProperties
      // directly.
      WindProperties.SetEdgeCount(surPoly.Points.Count);
    }

    /// <summary>
    /// Clone Construction for the FlatRoofWindZoneElement element.
    /// </summary>
    public FlatRoofWindZoneElement(FlatRoofWindZoneElement src)
      : base(src)
    {
      // Only the 3D area lists are copied and the 2D outlines start empty, so calling CutSurfaces
      // on a clone before CalcWindZone leaves its areas empty.
      this.m_AreaH = src.m_AreaH.Clone() as Poly3ExList;
      this.m_AreaG = src.m_AreaG.Clone() as Poly3ExList;
      this.m_AreaF = src.m_AreaF.Clone() as Poly3ExList;
      this.m_AreaL = src.m_AreaL.Clone() as Poly3ExList;
      this.m_AreaK = src.m_AreaK.Clone() as Poly3ExList;
    }
    /// <summary>
    /// Persistence-Constructor.
    /// </summary>
    public FlatRoofWindZoneElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Serialization.
    /// </summary>
    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
      // Nothing is written beyond the base data and the persistence constructor reads nothing
      // back, so after loading the area lists start empty from their initializers until they are
      // recalculated.
      base.GetObjectData(info, context);
    }

    /// <summary>
    /// Clone method.
    /// </summary>
    public override object Clone()
    {
      // create a new object cloned from this object
      FlatRoofWindZoneElement res = new FlatRoofWindZoneElement(this);
      // update identity
      res.objectGuid = System.Guid.NewGuid();
      return res;
    }

    /// <summary>
    /// Synopsis: CloneUndo - Clone method.
    /// </summary>
    public override object CloneUndo()
    {
      // Undo snapshots go through CloneWithChildren rather than the copy constructor used by
      // Clone.
      return this.CloneWithChildren() as FlatRoofWindZoneElement;
    }

    internal void ClearAreaG()
    {
      // Empties all five 3D area lists, not only G; ClearAreaPoly2 clears the 2D outlines
      // separately.
      m_AreaH.Clear();
      m_AreaG.Clear();
      m_AreaF.Clear();
      m_AreaL.Clear();
      m_AreaK.Clear();
    }

    internal void ClearAreaPoly2()
    {
      m_AreaF_Poly2.Clear();
      m_AreaG_Poly2.Clear();
      m_AreaH_Poly2.Clear();
      m_AreaL_Poly2.Clear();
      m_AreaK_Poly2.Clear();
    }

    /// <summary>
    /// Get the windzone width for the given level hight on the wall.
    /// </summary>
    /// <param name="topLevel_h"></param>
    /// <param name="width_b"></param>
    /// <example>
    ///  CalcEffectWidth(1, 3) 
    ///  = min( topLevel_h * 2, width_b)
    ///  = min( 1 * 2, 3)
    ///  = min( 2, 3)
    ///  = 2
    /// </example>
    public static double CalcEffectWidth(double topLevel_h, double width_b)
    {
      return Math.Min(topLevel_h * 2, width_b);
    }


    internal void CalcAreaWidth(Poly3List floorPolygons)
    {
      // Runs the per-edge width calculation for every edge index of the roof outline.
      for (int i = 0; i < this.RoofSurface.Points.Count; i++)
      {
        CalcAreaWidth(i, floorPolygons);
      }
    }

    internal void CalcAreaWidth(int i, Poly3List floorPolygons)
    {
      try
      {
        int iA = i;
        // The index wraps to point 0 after the last point, so with 4 points edge 3 runs from point
        // 3 to point 0.
        int iB = (iA + 1) % this.RoofSurface.Points.Count;
        Line3 edge = new Line3(this.RoofSurface.Points[iA], this.RoofSurface.Points[iB]);
        // m0 maps world points into the frame of this edge and m maps back. The x and y extents in
        // that frame become Width_0 and Width_90, and the box corners are returned to world
        // coordinates through m.
        Matrix34 m0 = Matrix34.FromTwoPointsInvers(edge.p1, edge.p2);
        Matrix34 m = Matrix34.Invert(m0);
        var list = this.WindProperties;

        BBox3 bb = new BBox3();
        Poly3 area = new Poly3();
        Vector2 alpha2 = new Vector2(edge.p2 - edge.p1);
        Vector2 BBox_Min = new Vector2(double.MaxValue, double.MaxValue);
        Vector2 BBox_Max = new Vector2(double.MinValue, double.MinValue);

        // This is the bounding box, in the edge frame, of every point of every floor polygon; it
        // starts inverted so that the first point sets both corners.
        foreach (Poly3 polygon in floorPolygons)
        {
          foreach (Vector3 p in polygon.Points)
          {
            Vector2 p0 = m0.MultPointUV(p); // Transformation to local edge coordinates
            BBox_Min.x = Math.Min(p0.x, BBox_Min.x);
            BBox_Min.y = Math.Min(p0.y, BBox_Min.y);
            BBox_Max.x = Math.Max(p0.x, BBox_Max.x);
            BBox_Max.y = Math.Max(p0.y, BBox_Max.y);
          }
        }
        double hOfs = 0;

        // The LocalCoordSys polygon is refilled with three box corners mapped back to world
        // coordinates: the min corner, the corner at max x and min y, and the max corner.
        Poly2 b = list[i].LocalCoordSys;
        b.Points.Clear();
        b.AddPoint(m.MultPointUV(BBox_Min.x, BBox_Min.y - hOfs, 0));
        b.AddPoint(m.MultPointUV(BBox_Max.x, BBox_Min.y - hOfs, 0));
        b.AddPoint(m.MultPointUV(BBox_Max.x, BBox_Max.y - hOfs, 0));

        // The widths are overwritten only in automatic mode; manual widths are kept, while the
        // local frame above is always refreshed. Example with MaxH 1: a box 3 long and 5 deep
        // gives Width_0 3, Width_90 5, EffectWidth_0 2 and EffectWidth_90 2.
        if (list.Automatic)
        {
          var item = list[i];
          item.Width_0 = (BBox_Max.x - BBox_Min.x);
          item.Width_90 = (BBox_Max.y - BBox_Min.y);

          item.EffectWidth_0 = CalcEffectWidth(list.MaxH, item.Width_0);
          item.EffectWidth_90 = CalcEffectWidth(list.MaxH, item.Width_90);
        }
      }
      catch
      { }
    }
    /// <summary>
    /// For each polygon, the ray's hit on the polygon's plane and the polygon itself are moved into
    /// the plane's local frame by the inverse matrix, and the point is tested against every 2D
    /// contour. The first hit returns true; no intersection or any exception gives false.
    /// </summary>
    private bool IsCursorInside(Poly3ExList areaList, Brivelin.CyMath.Ray viewRay)
    {
      try
      {
        foreach (var poly in areaList)
        {
          var plane = poly.GetPolygonPlane();
          var result = plane.Intersection(viewRay);

          if(result != null && result.IsIntersecting)
          {
            var t = plane.CreateInverseMatrix();
            Vector3 p = new Vector3(result.Intersection3);
            p.Transform(t);
            Vector2 p2 = new Vector2(p);

            // The polygon is cloned before it is transformed, so the stored area keeps its world
            // coordinates.
            Poly3Ex poly3ex_t = poly.Clone() as Poly3Ex;
            poly3ex_t.Transform(t);

            Poly2Ex polyEx = new Poly2Ex(poly3ex_t);
            foreach(var _poly in polyEx.Contours)
            {
              if (_poly.IsPointInside(p2))
                return true;
            }
          }
        }
        return false;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Returns the ToolTip Info.
    /// </summary>
    public override ObjectToolTipInfo GetToolTipInfo()
    {
      return base.GetToolTipInfo();
    }
    /// <summary>
    /// Insert the ToolTip Info. Here the wind zone within the element is shown.
    /// </summary>
    public override string GetToolTipInfoObjectText()
    {
      // Falls back to the base text unless the active view is a geometric view map with a form to
      // map the cursor into.
      var viewMap = Brivelin.CyCore.Application.ActiveViewMap as ViewMapGeo;
      if (viewMap == null)
        return base.GetToolTipInfoObjectText();
      var view = Brivelin.CyCore.Application.ActiveViewMap.ViewForm as Form;
      if (view == null)
        return base.GetToolTipInfoObjectText();

      // The cursor goes from screen to client pixels, then to world coordinates, and then to the
      // view ray through that point.
      var p1 = Cursor.Position;
      p1 = view.PointToClient(p1);

      var p2 = viewMap.DCtoWC(p1);
      var viewRay = viewMap.GetViewRay(p2);
      var r = viewRay.origin;
      var dir = viewRay.origin + viewRay.direction;

      var InfoStr0 = ResourceHelper.GetString("strRoofWindZone");
      var InfoStr1 = "";

      BaseRoofCrease roofCrease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
      if(roofCrease != null)
      {
        // The pitch is stored in radians; for example, 0.5236 becomes 30.00, printed right-aligned
        // in six characters with two decimals.
        double pitch = roofCrease.CreaseProperties.Data.Pitch * 180 / Math.PI;
        pitch = Math.Round(pitch, 2);
        InfoStr1 = string.Format("  {0}{1,6:F2} °", ResourceHelper.GetString("strRoofPitch"), pitch);
      }

      // Zones are tested in the order F, G, L, K and the first hit wins, so overlaps report the
      // earlier zone; a cursor in none of them is reported as H.
      if(IsCursorInside(m_AreaF, viewRay))
      {
        return InfoStr0 + " F" + InfoStr1;
      }
      else if (IsCursorInside(m_AreaG, viewRay))
      {
        return InfoStr0 + " G" + InfoStr1;
      }
      else if (IsCursorInside(m_AreaL, viewRay))
      {
        return InfoStr0 + " L" + InfoStr1;
      }
      else if (IsCursorInside(m_AreaK, viewRay))
      {
        return InfoStr0 + " K" + InfoStr1;
      }
      else
      {
        return InfoStr0 + " H" + InfoStr1;
      }
    }

    /// <summary>
    /// Calculate the windzone.
    /// </summary>
    /// <param name="mergeFloorPolygons"></param>
    internal void CalcWindZone(Poly3List mergeFloorPolygons)
    {
      try
      {
        // clear the wind area list
        ClearAreaG();
        // Both list sets are emptied first, so an early return leaves no stale zones behind.
        ClearAreaPoly2();

        // Without a FlatRoofElement parent, the element keeps the emptied lists.
        if (!(FindParent(typeof(FlatRoofElement)) is FlatRoofElement flatRoofElement))
        {
          return;
        }

        // item
        FlatRoofWindZoneProperties item = this.WindProperties;

        // find max width
        double maxWidth = double.MinValue;

        //maxWidth
        foreach (WindZoneItem it in item.Items)
        {
          // maxWidth is the largest half diagonal of the width boxes over all edges; for example,
          // Width_0 6 and Width_90 8 give 5. CalcAreaF lengthens every strip by this amount at
          // both ends.
          maxWidth = Math.Max(maxWidth, Math.Sqrt(it.Width_0 * it.Width_0 + it.Width_90 * it.Width_90) * 0.5);
        }

        // Create Blocker from the holes of the roof surface
        Poly2Ex oBlocker = new Poly2Ex();

        if (this.RoofSurface.Holes != null && this.RoofSurface.Holes.Count > 0)
        {
          foreach (CyRoofSurface surface in this.RoofSurface.Holes)
          {
            oBlocker.AddContour(new Poly2(surface, AxisType.XY));
          }
        }
        
        // Each edge comes as a ray whose Tag is its CyRoofEdge. nEdge counts every edge, including
        // skipped ones, so it stays aligned with the per-edge wind items.
        var rayArrayXYZ = this.RoofSurface.GetEdges(false);
        // for all edges
        int nEdge = 0;
        foreach (RayXYZ ray in rayArrayXYZ.Rays)
        {
          // edge type
          int nType = (ray.Tag as CyRoofEdge).Info.TypeID;

          switch (nType)
          {
            //======================================================
            case RoofEdgeInfoType.rfeAbsorber:		// Attic
            // Attic, element, hall and free-standing edges get no zone strip.
            case RoofEdgeInfoType.rfeElement:
            case RoofEdgeInfoType.rfeHall:
            case RoofEdgeInfoType.rfeFree:		  	// Construction: free standing
              {
                break;
              }
            //======================================================
            case RoofEdgeInfoType.rfeEave:
              {
                // An eave with no wind item at its index is skipped.
                if(item[nEdge] == null)
                {
                  break;
                }
                var width = item[nEdge];

                if (item.CalcMethod == eWindZoneCalcMethod.eDIN1055)
                {
                  // Under eDIN1055 the strip depth is a tenth of EffectWidth_90 and each end's F
                  // corner is a quarter of it, so EffectWidth_90 8 gives a strip 0.8 deep with
                  // corners 2 long.
                  double eve_EffectWidth = width.EffectWidth_90 / 10;
                  double eve_Width1_Area0=width.EffectWidth_90 / 4, eve_Width2_Area0 = width.EffectWidth_90 / 4;

                  // When FindEdge(2, ...) finds an edge at this end point, that end's corner width
                  // becomes 0, so CalcAreaF places no F corner there.
                  if (this.RoofSurface.FindEdge(2, ray.Org, 0.000001) != null)
                    eve_Width1_Area0 = 0;
                  if (this.RoofSurface.FindEdge(2, ray.End, 0.000001) != null)
                    eve_Width2_Area0 = 0;

                  CalcAreaF(item, eve_EffectWidth, eve_Width1_Area0, eve_Width2_Area0, maxWidth, oBlocker, ray, this.RoofSurface, m_AreaG_Poly2, m_AreaF_Poly2);
                }
                else if(item.CalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
                {
                  // Under eRuscheweyhSolar the strip depth is 1.5 times the solar plant height, so
                  // 0.8 gives 1.2; with zero corner widths, CalcAreaF puts the whole strip into F.
                  double solarPlant = item.SolarPlantHight * 1.5;
                  CalcAreaF(item,  solarPlant, 0, 0, maxWidth, oBlocker, ray, this.RoofSurface, m_AreaG_Poly2, m_AreaF_Poly2);
                }
              }
              break;
            //======================================================
            case RoofEdgeInfoType.rfeGable:
            case RoofEdgeInfoType.rfeCrease:
              {
                var width = item[nEdge];

                if (width != null)
                {
                  if (item.CalcMethod == eWindZoneCalcMethod.eDIN1055)
                  {
                    var surface_Poly2 = new Poly2(this.RoofSurface, AxisType.XY);
                    // Gables and creases use EffectWidth_0, which CalcAreaG turns into the strip
                    // depth and the corner lengths.
                    CalcAreaG(item, width.EffectWidth_0, maxWidth, oBlocker, ray, this.RoofSurface, m_AreaG_Poly2, m_AreaF_Poly2);
                  }
                  else if (item.CalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
                  {
                    var surface_Poly2 = new Poly2(this.RoofSurface, AxisType.XY);
                    double solarPlant = item.SolarPlantHight * 1.5;
                    CalcAreaF(item, solarPlant, 0, 0, maxWidth, oBlocker, ray, this.RoofSurface, m_AreaG_Poly2, m_AreaF_Poly2);
                  }
                }
              }
              break;
            //======================================================
            default:
              break;
            //======================================================
          }
          nEdge++;
        }
      }
      catch
      {
        ClearAreaG();
      }
    }

    /// <summary>
    /// Builds the rectangle that is cut from a strip at a corner. Both lines are offset by their
    /// zone widths; the original lines meet at p1s and the offset lines at p2s, and the rectangle
    /// spans the segment between these two points. invert swaps the points, which turns the
    /// rectangle to the other side of that segment. Lines without an intersection, or any
    /// exception, give an empty polygon.
    /// </summary>
    private static Poly2 calcWidth2(Line2 start, double startDist, Line2 end, double endDist, double panelWidth, bool invert)
    {
      try
      {
        var startLine = start.CreateParallel(startDist);
        var endLine = end.CreateParallel(endDist);
        var p1s = start.Intersection(end);
        var p2s = startLine.Intersection(endLine);
        // no intersection found?
        if (!p1s.IsIntersecting) return new Poly2();
        if (!p2s.IsIntersecting) return new Poly2();
        if (invert)
        {
          // in this case between extended lines.
          return calcWidth2(p1s.Intersection2, p2s.Intersection2, panelWidth, 0);
        }
        // in normal case outside of lines.
        return calcWidth2(p2s.Intersection2, p1s.Intersection2, panelWidth, 0);
      }
      catch
      {
        return new Poly2();
      }
    }

    /// <summary>
    /// Lengthens the segment from edge1 to edge2 by width at both ends, shifts it sideways by
    /// offset and gives it a depth of width on the side of rot, which is dir turned a quarter turn
    /// counter-clockwise. Example: (0,0) to (10,0) with width 1 and offset 0 gives (-1,0), (11,0),
    /// (11,1), (-1,1). Points closer together than 0.00001 give an empty polygon.
    /// </summary>
    private static Poly2 calcWidth2(Vector2 edge1, Vector2 edge2, double width, double offset)
    {
      var poly = new Poly2();

      var dir = edge2 - edge1;
      var length = dir.Length;
      if (length < 0.00001)
      {
        return poly;
      }
      dir *= 1 / length;
      var rot = new Vector2(-dir.y, dir.x);


      // add width to begin and end points
      edge1 -= dir * width;
      edge2 += dir * width;

      // apply offset
      edge1 += rot * offset;
      edge2 += rot * offset;

      poly.AddPoint(new Vector2(edge1));
      poly.AddPoint(new Vector2(edge2));
      poly.AddPoint(edge2 + rot * width);
      poly.AddPoint(edge1 + rot * width);
      poly.Closed = true;
      return poly;
    }

    /// <summary>
    /// Builds the zone strip of one roof edge and splits it into F and G parts. The strip runs
    /// along the edge, lengthened by maxWidth at both ends, and reaches from just behind the edge
    /// to windWidth deep on the rot side. It is clipped to the plan roof outline, and its ends are
    /// cut back where a neighboring edge turns away. If the corner widths leave no middle, the
    /// whole strip goes to F; otherwise the middle goes to G and the rest to F.
    /// </summary>
    private static void CalcAreaF(FlatRoofWindZoneProperties list, double windWidth, double calcWidth_1, double calcWidth_2, double maxWidth, Poly2Ex oBlocker, RayXYZ origin, CyRoofSurface roof, List<Poly2Ex> _AreaG_Poly2, List<Poly2Ex> _AreaF_Poly2)
    {
      var roof_Blocker = new Poly2(roof, AxisType.XY);

      //d is the dir normalized.
      var dir = new Vector2(origin.Dir.x, origin.Dir.y);
      // length is the plan length of the edge and is used later to test whether the corner widths
      // leave a middle part; a zero-length edge adds nothing.
      var length = dir.Length;
      if (length < 0.00001)
      {
        return;
      }
      dir *= 1 / length;

      //rot is the normal of dir
      var rot = new Vector2(-dir.y, dir.x);

      //The area width is length+2*Area_d;
      var Area_d = dir * maxWidth;
      var edgePos1 = new Vector2(origin.Org.x, origin.Org.y) - Area_d;
      var edgePos2 = new Vector2(origin.Org.x + origin.Dir.x, origin.Org.y + origin.Dir.y) + Area_d;

      var areaBlocker = new Poly2();
      // The strip starts 0.01 behind the edge, so the edge lies inside the blocker rather than on
      // its border.
      areaBlocker.AddPoint(edgePos1 - rot * 0.01);
      areaBlocker.AddPoint(edgePos2 - rot * 0.01);
      areaBlocker.AddPoint(edgePos2 + rot * windWidth);
      areaBlocker.AddPoint(edgePos1 + rot * windWidth);
      areaBlocker.Closed = true;

      //Intersect the Area with the Roof
      Poly2ExList edgeAreas = new Poly2ExList();
      // Clipping against the plan roof outline keeps only the part of the strip over the roof; a
      // concave outline can split it into several pieces.
      Poly2List result1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, roof_Blocker, areaBlocker);

      if (result1 != null && result1.Count > 0)
      {
        var edgeStart = new Vector2(origin.Org.x, origin.Org.y);
        var edgeEnd = new Vector2(origin.Org.x + origin.Dir.x, origin.Org.y + origin.Dir.y);

        // keep only the area that lies on the edge
        if (result1.Count > 1)
        {
          // When there are several pieces, only the first one that has the edge's two end points
          // as neighboring vertices is kept. If no piece has them, the result is empty and this
          // edge adds nothing.
          Poly2 edgeArea = null;
          foreach (Poly2 candidate in result1)
          {
            for (int j = 0; j < candidate.Points.Count; j++)
            {
              int k = (j + 1) % candidate.Points.Count;
              if (edgeStart.NearEqual(candidate.Points[j]) && edgeEnd.NearEqual(candidate.Points[k]) ||
                  edgeStart.NearEqual(candidate.Points[k]) && edgeEnd.NearEqual(candidate.Points[j]))
              {
                edgeArea = candidate;
                break;
              }
            }
            if (edgeArea != null)
              break;
          }
          result1 = new Poly2List();
          if (edgeArea != null)
            result1.Add(edgeArea);
        }

        foreach (Poly2 area in result1)
        {
          // cut the area at the corner on the begin of the edge
          CyRoofEdge prev_CyRoofEdge = roof.FindEdge(origin.Tag as CyRoofEdge, origin.Org, 0.00001);
          if (prev_CyRoofEdge != null)
          {
            var edgeLine = new Line2(edgeStart, edgeEnd);
            var prevPoint = new Vector2(prev_CyRoofEdge.x, prev_CyRoofEdge.y);
            double prevDist = edgeLine.GetDistanceTo(prevPoint);
            if (prevDist < -0.0001 || prevDist > 0.0001)
            {
              if (prev_CyRoofEdge.Info.TypeID == RoofEdgeInfoType.rfeFree)
                return;

              var prevLine = new Line2(prevPoint, edgeStart);
              int prevIndex = roof.Points.IndexOf(prev_CyRoofEdge);
              // Each offset is the zone width that GetEdgeZoneWidth gives for that edge's type and
              // its point index in the outline.
              double prevOffset = list.GetEdgeZoneWidth(prev_CyRoofEdge.Info.TypeID, prevIndex);
              var base_CyRoofEdge = origin.Tag as CyRoofEdge;
              int baseIndex = roof.Points.IndexOf(base_CyRoofEdge);
              double baseOffset = list.GetEdgeZoneWidth(base_CyRoofEdge.Info.TypeID, baseIndex);

              Poly2 corner = calcWidth2(prevLine, prevOffset, edgeLine, baseOffset, maxWidth, false);
              // The corner rectangle is subtracted, and the area is replaced only when exactly one
              // piece remains; otherwise it keeps its uncut shape.
              Poly2List cut = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, area, corner);
              if (cut != null && cut.Count == 1)
              {
                area.CopyValuesFrom(cut[0]);
                area.RemoveDuplicates();
              }
            }
          }

          // cut the area at the corner on the end of the edge
          CyRoofEdge end_CyRoofEdge = roof.FindEdge(origin.Tag as CyRoofEdge, origin.End, 0.00001);
          CyRoofEdge next_CyRoofEdge = null;
          if (end_CyRoofEdge != null)
            next_CyRoofEdge = end_CyRoofEdge.NextEdge;

          if (next_CyRoofEdge != null)
          {
            var edgeLine = new Line2(edgeStart, edgeEnd);
            var nextPoint = new Vector2(next_CyRoofEdge.x, next_CyRoofEdge.y);
            double nextDist = edgeLine.GetDistanceTo(nextPoint);
            if (nextDist < -0.0001 || nextDist > 0.0001)
            {
              if (end_CyRoofEdge.Info.TypeID == RoofEdgeInfoType.rfeFree)
                return;

              var base_CyRoofEdge = origin.Tag as CyRoofEdge;
              int baseIndex = roof.Points.IndexOf(base_CyRoofEdge);
              double baseOffset = list.GetEdgeZoneWidth(base_CyRoofEdge.Info.TypeID, baseIndex);
              var nextLine = new Line2(edgeEnd, nextPoint);
              int endIndex = roof.Points.IndexOf(end_CyRoofEdge);
              double endOffset = list.GetEdgeZoneWidth(end_CyRoofEdge.Info.TypeID, endIndex);

              Poly2 corner = calcWidth2(edgeLine, baseOffset, nextLine, endOffset, maxWidth, true);
              Poly2List cut = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, area, corner);
              if (cut != null && cut.Count == 1)
              {
                area.CopyValuesFrom(cut[0]);
                area.RemoveDuplicates();
              }
            }
          }

          edgeAreas.Add(new Poly2Ex(area.Clone() as Poly2));
        }
      }

      // No middle part: when the two corner widths cover the edge length, or both are zero, each
      // strip piece goes to F as it is. For example, length 8 with corners 4 and 4 leaves 0, which
      // is below 0.001, so everything is F.
      if ((length - calcWidth_1 - calcWidth_2 < 0.001) || (calcWidth_1 < 0.0001 && calcWidth_2 < 0.0001))
      {
        if (_AreaF_Poly2 != null)
        {
          foreach (Poly2Ex edgeArea in edgeAreas)
            _AreaF_Poly2.Add(edgeArea);
        }
        return;
      }

      // A zero corner width becomes -windWidth, which moves the middle blocker windWidth past that
      // end of the edge, so no F corner is left there.
      if (calcWidth_1 < 0.0001)
        calcWidth_1 = -windWidth;
      if (calcWidth_2 < 0.0001)
        calcWidth_2 = -windWidth;

      // The middle blocker runs from calcWidth_1 after the start to calcWidth_2 before the end; it
      // starts 0.02 behind the edge and is windWidth+1 deep, so it cuts the strip only along its
      // length. Example: an edge 30 long with corners 5 gives G from 5 to 25 and F from 0 to 5 and
      // from 25 to 30.
      edgePos1 = new Vector2(origin.Org.x, origin.Org.y, 0) + dir * calcWidth_1;
      edgePos2 = new Vector2(origin.Org.x + origin.Dir.x, origin.Org.y + origin.Dir.y, 0) - dir * calcWidth_2;

      areaBlocker = new Poly2();
      areaBlocker.AddPoint(edgePos1 - rot * 0.02);
      areaBlocker.AddPoint(edgePos2 - rot * 0.02);
      areaBlocker.AddPoint(edgePos2 + rot * (windWidth + 1));
      areaBlocker.AddPoint(edgePos1 + rot * (windWidth + 1));
      areaBlocker.Closed = true;

      foreach (Poly2Ex edgeArea in edgeAreas)
      {
        if (_AreaG_Poly2 != null)
        {
          // The intersection with the middle blocker becomes G and the difference becomes F; a
          // null target list skips that part.
          Poly2Ex result_1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, edgeArea, new Poly2Ex(areaBlocker));
          if (result_1 != null && result_1.Contours.Count > 0)
          {
            result_1.RemoveUnnecessaryPoints();
            _AreaG_Poly2.Add(result_1);
          }
        }

        if (_AreaF_Poly2 != null)
        {
          Poly2Ex result = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, edgeArea, new Poly2Ex(areaBlocker));
          if (result != null && result.Contours.Count > 0)
          {
            result.RemoveUnnecessaryPoints();
            _AreaF_Poly2.Add(result);
          }
        }
      }
    }

    private static void CalcAreaG(FlatRoofWindZoneProperties list, double effectWidth, double maxWidth, Poly2Ex oBlocker, RayXYZ origin, CyRoofSurface roof, List<Poly2Ex> _AreaG_Poly2, List<Poly2Ex> _AreaF_Poly2)
    {
      // Example: an effectWidth of 20 gives corners 5 long and a strip 2 deep.
      double cornerWidth = effectWidth / 4;
      double windWidth = effectWidth / 10;
      CalcAreaF(list, windWidth, cornerWidth, cornerWidth, maxWidth, oBlocker, origin, roof, _AreaG_Poly2, _AreaF_Poly2);
    }

    /// <summary>
    /// project polygon vertically into plane
    /// </summary>
    /// <param name="plane"></param>
    /// <param name="polygon"></param>
    private static Poly3Ex cutArea(PlanePN plane, Poly2Ex polygon)
    {
      var result = new Poly3Ex();
      foreach (Poly2 contour in polygon.Contours)
      {
        result.AddContour(cutArea(plane, contour));
      }
      return result;
    }

    private static Poly3 cutArea(PlanePN plane, Poly2 polygon)
    {
      var result = new Poly3();
      foreach(Vector2 point in polygon.Points)
      {
        // Each plan point is moved vertically onto the plane, so x and y stay the same and only z
        // changes.
        Vector3 point3 = Vector3.PiercingVertialWidthPlane(new Vector3(point), plane.Point, plane.Normal);
        result.Points.Add(point3);
      }
      return result;
    }

    private static void cutArea(PlanePN plane, List<Poly2Ex> srcList, Poly3ExList dstList)
    {
      // A null source list adds nothing. Results are appended, so the destination must be cleared
      // first, as CutSurfaces does.
      if (srcList != null)
      {
        foreach (var surface in srcList)
        {
          dstList.Add(cutArea(plane, surface));
        }
      }
    }

    /// <summary>
    /// This method projects the calculated wind zone areas into the plane of the roof surface.
    /// </summary>
    internal void CutSurfaces()
    {
      try
      {
        // Reads only the 2D outlines left by CalcWindZone; the 3D lists are cleared and then
        // refilled one area at a time.
        ClearAreaG();

        // The fallback is a horizontal plane at MaxH, which is replaced by the roof surface's own
        // plane whenever a surface exists; the normal times D is a point on that plane.
        var plane = new PlanePN(new Vector3(0, 0, WindProperties.MaxH), new Vector3(0, 0, 1));
        if(this.RoofSurface!=null)
        {
          var surface_plane = this.RoofSurface.GetPolygonPlane();
          plane = new PlanePN(surface_plane.Normal * surface_plane.D, surface_plane.Normal);
        }
          

        cutArea(plane, m_AreaF_Poly2, m_AreaF);
        cutArea(plane, m_AreaG_Poly2, m_AreaG);
        cutArea(plane, m_AreaH_Poly2, m_AreaH);
        cutArea(plane, m_AreaK_Poly2, m_AreaK);
        cutArea(plane, m_AreaL_Poly2, m_AreaL);
      }
      catch
      {
        ClearAreaG();
      }
    }

    /// <summary>
    /// The polygon and a reversed copy form the two faces of a flat solid, one face in each
    /// orientation. The color is stored in Tag for GetVisualizationObject, and the solid is lifted
    /// VIEW_OFFSET_Z above the roof. Any exception returns null, and createSolid skips that solid.
    /// </summary>
    internal Solid CreateSolidPoly3(Poly3 poly, Color color, int texID)
    {
      try
      {
        // create surface
        Solid s = new Solid();

        Poly3List fp = new Poly3List();
        Brivelin.CyAEC.Elements.Roof.AECRoofElement.AddFacePoly(fp, poly);

        Poly3 fp0 = new Poly3(poly);
        fp0.Points.Reverse();
        Brivelin.CyAEC.Elements.Roof.AECRoofElement.AddFacePoly(fp, fp0);
        s.Construct(fp, texID);
        s.Tag = color;
        s.TextureMatrixInverted = null;
        s.Translate(0.0, 0.0, VIEW_OFFSET_Z);

        return s;
      }
      catch
      { }
      return null;
    }
    
    internal List<Solid> createSolid(Poly3Ex poly, Color color, int texID)
    {
      
      var result = new List<Solid>();
      // Each outer contour becomes its own solid; hole contours produce no solid.
      for (int i = 0; i < poly.ContourCount; i++)
      {
        if (!poly.ContourIsHole(i))
        {
          var solid = CreateSolidPoly3(poly.Contours[i], color, texID);
          if (solid != null)
            result.Add(solid);
        }
      }
      return result;
    }

    /// <summary>
    /// Appends to the shared solids list, so the caller must clear it first, as
    /// ConstructSolidGeometry does.
    /// </summary>
    internal void CreateSolidPoly3(Poly3ExList poly, Color color, int texID)
    {

            foreach (var item in poly)
            {
                foreach (var sol in createSolid(item, color, texID))
                    solids.Add(sol);
            }
    }

    public override void ConstructSolidGeometry()
    {
      try
      {
        // trigger recreation
        if (this.visualizationObject != null) this.DisposeVisualizationObject(false);
        solids.Clear();

        // The solids are built from the 3D area lists, so CutSurfaces must have run first. Each
        // area gets its own texture id, with K taking 4 and L taking 3.
        CreateSolidPoly3(m_AreaF, m_ColorAreaF, 0);
        CreateSolidPoly3(m_AreaG, m_ColorAreaG, 1);
        CreateSolidPoly3(m_AreaH, m_ColorAreaH, 2);
        CreateSolidPoly3(m_AreaK, m_ColorAreaK, 4);
        CreateSolidPoly3(m_AreaL, m_ColorAreaL, 3);
      }
      catch
      {}
    }

    /// <summary>
    /// Rebuilds this element's material list from the wind properties' materials: they are
    /// instantiated or cloned, their indices are reset, and they are copied into the cleared list.
    /// Without wind properties, the list is left unchanged.
    /// </summary>
    public void CreateVisuMaterials()
    {
      var g = this.WindProperties;
      if (g != null)
      {
        this.visualizationMaterials.Clear();
        g.Materials.CloneOrInstantiateVisuMaterials();
        g.Materials.ResetVisuMaterialIndices();
        g.Materials.UpdateVisuMaterials(this.visualizationMaterials);
      }
    }

    /// <summary>
    /// Builds the scene group once and caches it until it is disposed. Each solid's material is
    /// overridden with the color stored in its Tag, with no texture and full opacity, and default
    /// materials are created first when fewer than two exist. A solid that fails is left out
    /// without aborting the group.
    /// </summary>
    public override ISceneNode GetVisualizationObject()
    {
      if ((this.visualizationObject == null) && (this.solids != null))
      {
        IGroupNode groupNode = SceneManager.CreateGroupNode();
        groupNode.GUID = this.ObjectGuid;
        foreach (Solid solid in this.Solids)
        {
          try
          {
            System.Drawing.Color color = (System.Drawing.Color)solid.Tag;

            if (visualizationMaterials.Count < 2)
            {
              if (WindProperties.Materials.Count<2)
                WindProperties.CreateDefaultMaterials();
              CreateVisuMaterials();
            }

            ISceneNode v = solid.VisualizationObject(this.VisualizationMaterials);
            if (v.Material != null)
            {
              double r = color.R / 255.0;
              double g = color.G / 255.0;
              double b = color.B / 255.0;

              v.Material.BaseColor = new Brivelin.CyVisu.Color4(r, g, b);
              v.Material.BaseTexture = null;
              v.Material.Transparency = 0.0;
            }

            groupNode.AddChild(v);
          }
          catch
          { }
        }

        this.visualizationObject = groupNode;
        groupNode.Selectable = true;

        groupNode.LockDispose = true;
      }
      return this.visualizationObject;
    }

    internal CyRoofSurface transformRoofSurface(BaseRoofShape me, CyRoofSurface src, Matrix34 level)
    {
      // if we haven't a surface we can quit
      if (src == null) return null;

      // The level Z translation is multiplied on the left of level, and the cloned surface is
      // tagged with this element.
      Matrix34 global = Matrix34.Translation(0, 0, me.GetLevelZ());
      global = global * level;
      CyRoofSurface d = Brivelin.CyAEC.Elements.Roof.AECRoofSurface.SurfacePolyCloneFrom(src, global);

      d.Tag = this;
      return d;
    }

    public override void FinalizeUpdate(bool initializeResult)
    {
      // when we didn't cancel we will update our parent's wind zone properties from ours
      if (!initializeResult)
      {
        FlatRoofElement flatRoof = FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
        if (flatRoof != null) 
          flatRoof.WindZoneProps.CopyValuesFrom(this.WindProperties);
      }
      base.FinalizeUpdate(initializeResult);
    }

    public override void OnReconstructReferences()
    {
      // Materials are rebuilt after the references are restored; a failure in that step is
      // ignored.
      base.OnReconstructReferences();

      try
      {
        CreateVisuMaterials();
      }
      catch
      {}
    }

    public override void InitDelegates(TreeMutationReason reason)
    {
      // Under a flat roof, except when copying, undo, update and data requests go to this element,
      // rebuilds go to the flat roof, and no transformed-tree delegate is set; otherwise the base
      // handling applies.
      FlatRoofElement flatRoof = FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
      if (flatRoof != null)
      {
        if (reason == TreeMutationReason.Copy)
        {
          base.InitDelegates(reason);
          return;
        }

        this.Tree.SetUndoEntryDelegate = this;
        this.Tree.SetUpdateDelegates = this;
        this.Tree.SetRebuildDelegates = flatRoof;
        this.Tree.SetTransformedTreeDelegate = null;
        this.Tree.SetGetUpdateDataDelegate = this;
      }
      else
        base.InitDelegates(reason);
    }

    protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
    {
      
      // Notify my children
      base.OnBaseObjectNotification(eventArgs);
    }

    /// <summary>
    /// Handle update of modified values from the dialog etc.
    /// </summary>
    /// <param name="eventArgs"></param>
    public override void UpdateModified(BaseObjectEventArgs eventArgs)
    {
      base.UpdateModified(eventArgs);
    }

    /// <summary>
    /// Update of the bough, handled by the base class.
    /// </summary>
    /// <param name="treeElement"></param>
    /// <param name="undoMode"></param>
    public override void UpdateBough(AECElement treeElement, Document.UndoMode undoMode)
    {
      base.UpdateBough(treeElement, undoMode);
    }


    /// <summary>
    /// Insert the 2D representation of the object
    /// </summary>
    /// <param name="viewMan">the view</param>
    public override void Insert2DRep(ViewMan2D viewMan)
    {
      // Insert simple Edge as default view
      base.Insert2DRep(viewMan);
      // Fills use alpha 125 over the zone color so the roof stays visible beneath them, while
      // outlines use the opaque color.
      int alpha = 125;

      if(m_AreaF!=null)
      {
        var lineF = new Brivelin.CyGUI.Drawing.LineProperties();
        lineF.LineStyle = Brivelin.CyGUI.Drawing.LineStyle.Solid;
        lineF.LineColor = m_ColorAreaF;

        var fillF = new Brivelin.CyCore.Hatchures.HatchFillProperties();
        fillF.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        fillF.FillColor = Color.FromArgb(alpha, m_ColorAreaF);
        foreach (var poly3Ex in m_AreaF)
        {
          viewMan.InsertPoly3Ex(this, poly3Ex, lineF, fillF, V2DObjectBehaviorFlags.Visible);
        }
      }

      if (m_AreaG != null)
      {
        var lineG = new Brivelin.CyGUI.Drawing.LineProperties();
        lineG.LineStyle = Brivelin.CyGUI.Drawing.LineStyle.Solid;
        lineG.LineColor = m_ColorAreaG;

        var fillG = new Brivelin.CyCore.Hatchures.HatchFillProperties();
        fillG.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        fillG.FillColor = Color.FromArgb(alpha, m_ColorAreaG);
        foreach (var poly3Ex in m_AreaG)
        {
          viewMan.InsertPoly3Ex(this, poly3Ex, lineG, fillG, V2DObjectBehaviorFlags.Visible);
        }
      }

      if (m_AreaH != null)
      {
        var lineH = new Brivelin.CyGUI.Drawing.LineProperties();
        lineH.LineStyle = Brivelin.CyGUI.Drawing.LineStyle.Solid;
        lineH.LineColor = m_ColorAreaH;

        var fillH = new Brivelin.CyCore.Hatchures.HatchFillProperties();
        fillH.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        fillH.FillColor = Color.FromArgb(alpha, m_ColorAreaH);
        foreach (var poly3Ex in m_AreaH)
        {
          viewMan.InsertPoly3Ex(this, poly3Ex, lineH, fillH, V2DObjectBehaviorFlags.Visible);
        }
      }

      if (m_AreaL != null)
      {
        var lineL = new Brivelin.CyGUI.Drawing.LineProperties();
        lineL.LineStyle = Brivelin.CyGUI.Drawing.LineStyle.Solid;
        lineL.LineColor = m_ColorAreaL;

        var fillL = new Brivelin.CyCore.Hatchures.HatchFillProperties();
        fillL.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        fillL.FillColor = Color.FromArgb(alpha, m_ColorAreaL);
        foreach (var poly3Ex in m_AreaL)
        {
          viewMan.InsertPoly3Ex(this, poly3Ex, lineL, fillL, V2DObjectBehaviorFlags.Visible);
        }
      }

      if (m_AreaK != null)
      {
        var lineK = new Brivelin.CyGUI.Drawing.LineProperties();
        lineK.LineStyle = Brivelin.CyGUI.Drawing.LineStyle.Solid;
        lineK.LineColor = m_ColorAreaK;

        var fillK = new Brivelin.CyCore.Hatchures.HatchFillProperties();
        fillK.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        fillK.FillColor = Color.FromArgb(alpha, m_ColorAreaK);
        foreach (var poly3Ex in m_AreaK)
        {
          viewMan.InsertPoly3Ex(this, poly3Ex, lineK, fillK, V2DObjectBehaviorFlags.Visible);
        }
      }
    }

    /// <summary>
    /// Insert the 3D representation of the object
    /// </summary>
    /// <param name="viewMan">the view</param>
    public override void Insert3DRep(ViewMan3D viewMan)
    {
      base.Insert3DRep(viewMan);
    }

    /// <summary>
    /// The wind zone properties of this element.
    /// </summary>
    public FlatRoofWindZoneProperties WindProperties
    {
      get
      {
        // Scans objectProps on every access and returns the first FlatRoofWindZoneProperties, or
        // null when there is none; members that dereference it directly rely on such properties
        // being present.
        foreach (var item in this.objectProps)
        {
          if (item is FlatRoofWindZoneProperties)
            return item as FlatRoofWindZoneProperties;
        }
        return null;
      }
    }
  }
}
