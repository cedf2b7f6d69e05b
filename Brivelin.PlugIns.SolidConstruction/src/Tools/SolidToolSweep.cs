/*
 * Sweep tool built on ToolPolygon, whose path points come from clicks or from a received polygon,
 * with a plane recorded for each point. Every path change calls CreateSweep, which copies the path
 * and planes into the shared sweep template node. The _inserted flag limits insertion to once per
 * path and is reset when a new path starts. Receiving a plane sets the plane for later points and
 * constrains drawing to it; receiving a polygon replaces the path outright.
 */
#region Using directives

using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid.Csg;
using Application = Brivelin.CyCore.Application;

#endregion

namespace Brivelin.PlugIns.SolidConstruction.Tools
{
  /// <summary>
  /// Draws a sweep path point by point and builds a swept solid from the shared sweep properties
  /// once the path is complete (a closing point, Enter, finishing or a received polygon); a path's
  /// solid is inserted once.
  /// </summary>
  public class SolidToolSweep : ToolPolygon
  {
    #region Fields (5)

    /// <summary>
    /// Shared application list for PrimitiveType.Sweep. A default entry is added when it is empty,
    /// and CreateSweep overwrites its sweep node.
    /// </summary>
    private readonly BasePropertiesCollList _props;
    /// <summary>
    /// Plane recorded for points added after it is set; null until a plane or a tagged polygon is
    /// received.
    /// </summary>
    private Plane _relativeToPlane;
    private Poly3 _reverted;
    /// <summary>
    /// Kept in step with the path, one entry per Poly point, and handed to the sweep node as its
    /// planes.
    /// </summary>
    private readonly List<Plane> _planes;
    /// <summary>
    /// True once the current path's element has been inserted.
    /// </summary>
    private bool _inserted;

    #endregion Fields (5)

    #region Constructors (1)

    public SolidToolSweep(Document doc, BFoil foil, bool closedPoly)
      : base(
        doc,
        foil,
        SolidConstruction.GetGeneralPrimitiveName(PrimitiveType.Sweep),
        null,
        ExclusiveMode.None,
        closedPoly ? PolyType.PolygonOpen : PolyType.Line)
    {
      this.adjustAtObjectFlags = SnapOnObjectFlags.SnapOn2Obj;
      this.restrictToWorkingPlane = false;
      this._props = Application.BaseProps.FindBasePropertiesList(
        typeof (BaseSolidConstruction),
        (int) PrimitiveType.Sweep);
      if (this._props.Count == 0)
      {
        this._props.Add(
          new SolidConstructionProperties(PrimitiveType.Sweep));
      }
      this._planes = new List<Plane>();
      // SweepCursor is given the same shared properties, and UpdateAllViews refreshes it.
      this.cursor = new SweepCursor(this, this._props);
    }

    #endregion Constructors (1)

    #region Properties (2)

    public override BasePropertiesCollList Properties
    {
      get { return this._props; }
    }

    public List<Plane> Planes
    {
      get { return this._planes; }
    }

    #endregion Properties (2)

    #region Methods (7)

    public override Tool.Result Finish(bool aborted)
    {
      // When not aborted, the sweep is attempted and Success is returned whatever the base
      // returned; aborting passes the base result through.
      Tool.Result finish = base.Finish(aborted);
      if (!aborted)
      {
        this.CreateSweep();
        return Tool.Result.Success;
      }
      return finish;
    }

    public override void OnDataReceived(Tool.Result result)
    {
      if (this.resultingObject is Plane)
      {
        this._relativeToPlane = this.resultingObject as Plane;
        // Existing constraints are dropped, so the new plane is the only constraint applied to
        // further points.
        this.ToolConstraintStack.Clear();
        this.ToolConstraintStack.Push(
          new ToolConstraintPlane(this._relativeToPlane));
      }
      else if (this.resultingObject is Poly3)
      {
        this._reverted = this.resultingObject as Poly3;
        if (this._reverted != null)
        {
          // A received polygon becomes the whole path. The planes are rebuilt from empty with the
          // polygon's Tag plane for every point, and the reset flag lets this path insert its own
          // element.
          this.Poly.CopyValuesFrom(this._reverted);
          this.Poly.RemoveUnnecessaryPoints();
          this._relativeToPlane = this._reverted.Tag as Plane;
          this._planes.Clear();
          this._inserted = false;
          for (
            int i = this._planes.Count;
            i < this.Poly.PointCount;
            ++i)
          {
            this._planes.Add(this._relativeToPlane);
          }
          this.CreateSweep();
        }
      }
      base.OnDataReceived(result);
    }

    protected override Tool.Result TransferPoint(Vector3 point)
    {
      Tool.Result result = base.TransferPoint(point);
      // The first point begins a new path, whose solid is not inserted yet.
      if (this.Poly.PointCount == 1)
      {
        this._inserted = false;
      }
      // If points were removed, the whole plane list is emptied on the first pass of this loop and
      // then refilled with the current plane. For example, 5 planes for 3 points leaves 3 copies
      // of _relativeToPlane, dropping the earlier per-point planes.
      for (int i = this._planes.Count; i > this.Poly.PointCount; --i)
      {
        this._planes.Clear();
      }
      for (int i = this._planes.Count;
           i < this.Poly.PointCount;
           ++i)
      {
        this._planes.Add(this._relativeToPlane);
      }
      // Only a successful point on a valid polygon attempts the sweep; anything else returns
      // Error.
      if (result == Tool.Result.Success && this.Poly.IsValid)
      {
        this.CreateSweep();
        return Tool.Result.Success;
      }
      return Tool.Result.Error;
    }

    public override Tool.Result TransferObject()
    {
      // With a received polygon, the object transfer is reported done without asking the base
      // tool.
      if (this._reverted != null)
      {
        return Tool.Result.Success;
      }
      return base.TransferObject();
    }

    public override void UpdateAllViews(ViewUpdateReason reason)
    {
      if (reason == ViewUpdateReason.UpdateCursors)
      {
        SweepCursor snapableCursor = this.cursor as SweepCursor;
        if (snapableCursor != null)
        {
          snapableCursor.Update();
        }
      }
      base.UpdateAllViews(reason);
    }

    public override Tool.Result OnKeyDown(
      object sender,
      KeyEventArgs e,
      IViewMapGeo viewMap)
    {
      Tool.Result result = base.OnKeyDown(sender, e, viewMap);
      // A key the base tool reports as Success triggers the sweep, like a completed path would.
      if (result == Tool.Result.Success)
      {
        this.CreateSweep();
        return Tool.Result.Success;
      }
      return result;
    }

    private void CreateSweep()
    {
      SolidConstructionProperties currSolidProps =
        this._props.GetTypedObject(typeof (SolidConstructionProperties))
        as SolidConstructionProperties;
      if (currSolidProps == null)
      {
        return;
      }
      CsgNodeSweep sweepNode =
        currSolidProps.SolidTree.Root as CsgNodeSweep;
      if (sweepNode == null)
      {
        return;
      }
      // At least two points are needed and the first two must differ; a path whose first two
      // points coincide builds nothing.
      if (this.Poly == null
          || this.Poly.PointCount < 2
          || this.Poly.Points[0].NearEqual(this.Poly.Points[1]))
      {
        return;
      }
      // The path and planes are copied into the shared template node on every call; a new element
      // is built from it and inserted once per path.
      sweepNode.Path.CopyValuesFrom(this.Poly);
      sweepNode.ValidatePath();
      sweepNode.Planes.Clear();
      sweepNode.Planes.AddRange(this._planes);
      if (this._inserted)
      {
        return;
      }
      // Built from the shared list, so the element takes the template node's current path and
      // planes.
      BaseSolidConstruction sweepElement =
        new BaseSolidConstruction(
          this.document,
          this._props,
          false);
      sweepElement.ConstructSolidGeometry();
      this.document.Insert(
        sweepElement,
        this.foil,
        this.undoText);
      this._inserted = true;
    }

    #endregion Methods
  }
}
