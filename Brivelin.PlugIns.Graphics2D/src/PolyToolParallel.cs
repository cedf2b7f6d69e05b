/*
 * Draws a polygon point by point and inserts a copy whose edges are shifted sideways by a set
 * distance. The distance starts at 0.25, can be replaced by the Distance value of the plugin's
 * configuration category, and is edited through an options control shown after the first point.
 * While drawing, ModifyCursorOnReplace recomputes the offset preview in ParallelPoly from the
 * points plus the cursor position. On UserAborted from keys, Finish or TransferPoint, AddPolygon
 * offsets and inserts the polygon, the options control is removed and the points are cleared so
 * the tool continues.
 */
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.Graphics2D
{
  /// <summary>
  /// The polytool interactively creates a new polygon offset parallel to the entered points.
  /// </summary>
  public class PolyToolParallel : ToolPolygon
  {
    private readonly Filled2DProperties polyProperty;
    private const double DEFDIST = 0.25;
    private double distance = DEFDIST;
    private Poly2 m_paraPoly = new Poly2();

    public PolyToolParallel(Document doc, BFoil foil)
      : base(doc, foil, ResourceHelper.GetString("strPoly"), null, ExclusiveMode.None, PolyType.Polygon)
    {
      restrictToWorkingPlane = false;
      // Uses the polygon properties registered for BasePoly, otherwise a concave default set.
      polyProperty = (Filled2DProperties) Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof (BasePoly));
      if (polyProperty == null)
      {
        polyProperty = new Filled2DProperties(typeof (BasePoly), 0, Filled2DType.Concave);
      }

      string cfgCatName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Plugin, this);
      CyConfigCategory polyToolCfgCat = GlobalConfig.Categories[cfgCatName];
      if (polyToolCfgCat != null)
      {
        // A configuration category overrides the default distance, with DEFDIST passed as the
        // fallback value.
        distance = polyToolCfgCat.GetValue<double>("Distance", DEFDIST);
      }

      cursor = new CursorParallel(this);
    }

    public override BasePropertiesCollList Properties
    {
      get
      {
        BasePropertiesCollList propList = new BasePropertiesCollList();
        propList.Add(polyProperty);
        return propList;
      }
    }

    public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
    {
      Result result = base.OnKeyDown(sender, e, viewMap);
      if (result == Result.UserAborted)
      {
        AddPolygon();
        optionsControl = null;
        Poly.Points.Clear();
        return Result.Continue;
      }
      return result;
    }

    public override Result Finish(bool aborted)
    {
      Result result = base.Finish(aborted);
      if (result == Result.UserAborted)
      {
        AddPolygon();
        optionsControl = null;
        Poly.Points.Clear();
        result = Result.Continue;
      }
      return result;
    }

    protected override Result TransferPoint(Vector3 point)
    {
      Result result = base.TransferPoint(point);
      if (result == Result.UserAborted)
      {
        AddPolygon();
        optionsControl = null;
        Poly.Points.Clear();
        result = Result.Continue;
      }
      else if (Count == 1)
      {
        // The distance options control appears once Count reaches one.
        optionsControl = new DistanceOptionsControl(this);
      }
      return result;
    }

    public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
    {
      // A preview is computed only for the current view, only with a 2D view manager and only when
      // at least one point has been entered.
      if (viewMap != currentViewMap)
      {
        return;
      }
      ViewMan2D manager = viewMap.ViewMan as ViewMan2D;
      if (manager == null)
      {
        return;
      }
      if (Poly.PointCount == 0)
      {
        return;
      }
      // The preview is built in view-manager coordinates from the entered points, adding the
      // cursor point unless it coincides with the last one.
      m_paraPoly = new Poly2(manager.WCtoViewManC(Poly), Util.AxisType.Z);
      Vector2 nextPoint = new Vector2(manager.WCtoViewManC(currentPoint));
      if (!m_paraPoly.LastPoint.NearEqual(nextPoint))
      {
        m_paraPoly.Points.Add(nextPoint);
      }
      // Two coincident points leave no edge to offset, so ParallelPoly keeps the unshifted points.
      if (m_paraPoly.PointCount == 2 && m_paraPoly.Points[0].NearEqual(m_paraPoly.Points[1]))
      {
        return;
      }
      m_paraPoly.MoveEdgesParallel(distance);
    }

    public double Distance
    {
      get { return distance; }
      set
      {
        // Only a change beyond near-equality stores the value and redraws every view with the new
        // offset.
        if (!Util.NearEqual(distance, value))
        {
          distance = value;
          UpdateAllViews(ViewUpdateReason.Option);
        }
      }
    }

    public Poly2 ParallelPoly
    {
      get { return m_paraPoly; }
    }

    private void AddPolygon()
    {
      // The background is redrawn first; when the start view has no 2D view manager, nothing is
      // inserted.
      UpdateAllViews(ViewUpdateReason.DrawBackground);
      ViewMan2D man2D = startViewMap.ViewMan as ViewMan2D;
      if (man2D == null)
      {
        return;
      }
      m_paraPoly = new Poly2(man2D.WCtoViewManC(Poly), Util.AxisType.Z);
      // A polygon of more than two points that ends on its first point is closed, and its
      // duplicate end is removed before offsetting.
      if (!m_paraPoly.Closed && m_paraPoly.Points.Count > 2 && m_paraPoly.FirstPoint.NearEqual(m_paraPoly.LastPoint))
      {
        m_paraPoly.Closed = true;
        m_paraPoly.Points.RemoveAt(m_paraPoly.PointCount - 1);
      }

      m_paraPoly.MoveEdgesParallel(distance);
      // The offset polygon is mapped back to world coordinates, then inserted view-specifically
      // into the start view or otherwise into the foil.
      Poly3 polyWorld = man2D.ViewManCtoWC(m_paraPoly);
      BasePoly basePoly = new BasePoly(document, man2D.PrefersViewSpecific, polyWorld, polyProperty, false, true);
      if (basePoly.IsViewSpecific)
      {
        document.InsertExclusively(basePoly, startViewMap, undoText);
      }
      else
      {
        document.Insert(basePoly, foil, undoText);
      }
    }
  }
}
