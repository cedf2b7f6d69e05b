/*
 * Draws line paths point by point and turns each finished sequence into a BaseLinePath while the
 * tool stays active. Whenever the base key handling, Finish or TransferPoint reports UserAborted,
 * AddPolyLine commits the current points, the points are cleared and Continue is returned instead.
 * AddPolyLine closes a path whose end returns to its start and inserts it into the start view
 * alone or into the foil.
 */
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using System;
using Brivelin.CyCore;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.Graphics2D
{
  /// <summary>
  /// The polytool interactively creates a new baselinepath.
  /// </summary>
  public class LinePathTool : ToolPolygon
  {
    private readonly bool rotated;
    private readonly Line2DProperties lineProperty;

    public LinePathTool(Document doc, BFoil foil, string undoText, PolyType polyType)
      : base(doc, foil, undoText, null, ExclusiveMode.None, polyType)
    {
      restrictToWorkingPlane = false;
      // Uses the line properties registered for BaseLinePath, or fresh defaults when none exist or
      // the registered entry has another type.
      lineProperty = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof (BaseLinePath)) as Line2DProperties;
      if (lineProperty == null)
      {
        lineProperty = new Line2DProperties(typeof (BaseLinePath));
      }
      CreateDefaultCursor(false);
    }

    /// <summary>
    /// Each read builds a new list holding only the line properties.
    /// </summary>
    public override BasePropertiesCollList Properties
    {
      get
      {
        BasePropertiesCollList propList = new BasePropertiesCollList();
        propList.Add(lineProperty);
        return propList;
      }
    }

    public override Result OnKeyDown(Object sender, KeyEventArgs e, IViewMapGeo viewMap)
    {
      Result result = base.OnKeyDown(sender, e, viewMap);
      if (result == Result.UserAborted)
      {
        AddPolyLine();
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
        AddPolyLine();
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
        AddPolyLine();
        Poly.Points.Clear();
        result = Result.Continue;
      }
      return result;
    }

    private void AddPolyLine()
    {
      // View-specific placement follows the start view's 2D manager and stays false for any other
      // kind of view manager.
      bool prefersViewSpecific = false;
      ViewMan2D man2D = startViewMap.ViewMan as ViewMan2D;
      if (man2D != null)
      {
        prefersViewSpecific = man2D.PrefersViewSpecific;
      }

      // A path of more than two points whose last point lies within 0.001 of the first in both x
      // and y is closed and loses that duplicate end. For example, (1, 2) … (1.0005, 2) becomes a
      // closed path without the last point.
      if (!Poly.Closed && Poly.Points.Count > 2 && Util.Abs(Poly.Points[0].y - Poly.Points[Poly.Points.Count - 1].y) < 1/1000.0 &&
          Util.Abs(Poly.Points[0].x - Poly.Points[Poly.Points.Count - 1].x) < 1/1000.0)
      {
        Poly.Points.RemoveAt(Poly.Points.Count - 1);
        Poly.Closed = true;
      }

      BaseLinePath baseLinePath = new BaseLinePath(document, prefersViewSpecific, Poly, lineProperty, true, true);
      // View-specific paths go only into the view where drawing started, and others into the
      // tool's foil, both under undoText.
      if (baseLinePath.IsViewSpecific)
      {
        document.InsertExclusively(baseLinePath, startViewMap, undoText);
      }
      else
      {
        document.Insert(baseLinePath, foil, undoText);
      }
    }
  }
}
