#region Imports
using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;

using Brivelin.CyUtil;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;

#endregion Imports

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
  /// <summary>
  /// This tool implements a 1 parameter tool to lengthen a wall.
  /// </summary>
  public class ExtendWallTool : ChooseWallTool, ISnapableTool
  {
    /// <summary>
    /// Holds the wall chosen by the first click; null means the tool is still in its choosing step.
    /// </summary>
    protected BaseWall wall;
    protected Vector3 wallStartPoint;
    protected Vector2 wallDirection;
    protected bool startAtP1;
    private Vector3 wall2Point;
    private readonly bool showOptionsControl;
    protected BaseObjectCollList allWalls = new BaseObjectCollList();

    #region Constructor/Destructor
    /// <summary>
    ///Constructor
    /// </summary>
    public ExtendWallTool(Document doc, BFoil foil, string undoText, bool showOptionsControl)
      : base(doc, foil, undoText, ChooseType.NotDefined)
    {
      // Exclude other tools
      exclusivityMode = ExclusiveMode.Exclusive;

      this.showOptionsControl = showOptionsControl;

      // Switch base constraint with specific constraint
      if (this.ToolConstraintStack.Peek() is ToolConstraintChooseObject)
      {
        this.ToolConstraintStack.Pop();
      }

      this.ToolConstraintStack.Push(new ToolConstraintExtendWall());

      this.wall = null;
      this.wallStartPoint = null;
      this.wallDirection = null;
    }
    #endregion Constructor/Destructor

    #region Public methods

    /// <summary>
    /// Finish method of the ExtendWallTool
    /// </summary>
    /// <param name="aborted">True if ESC key was pressed</param>
    public override Result Finish(bool aborted)
    {
      // The wall is changed only on a normal end, not after ESC.
      Result res = base.Finish(aborted);

      if (aborted == false && res == Result.End)
      {
        this.InsertAKPart();
      }

      return res;
    }

    /// <summary>
    /// Get called when this tool gets activated
    /// </summary>
    public override void OnActivate()
    {
      base.OnActivate();

      this.SetWallVisualizationEdges(true);
    }

    /// <summary>
    /// Too gets called when it is deactivated
    /// </summary>
    /// <param name="result">How the tool terminated</param>
    public override void OnDeactivate(Result result)
    {
      // Forward
      base.OnDeactivate(result);

      this.UpdateAllViews(ViewUpdateReason.ClearOverlay);
      // Edges are hidden again after the overlay is cleared, so walls are not left showing their
      // edges.
      this.SetWallVisualizationEdges(false);
    }

    /// <summary>
    /// Handle the mouse movement event
    /// </summary>
    /// <param name="sender">sender object</param>
    /// <param name="e">mouse event args</param>
    /// <param name="viewMap">viewmap associated with the current event</param>
    /// <returns>
    /// Handled: Event was processed -> do not deliver this event to further viewman objects
    /// NotHandled: Event was not processed -> deliver to other viewman objects
    /// </returns>
    public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
    {
      var result = base.OnMouseMove(sender, e, viewMap);

      // With no wall under the mouse, the base result is passed on unchanged.
      if (CurrentWall == null)
      {
        return result;
      }

      ToolExtendWallControl extendWallOptions = null;

      if (this.optionsControl != null)
      {
        extendWallOptions = this.optionsControl as ToolExtendWallControl;
      }

      // Get current Wall length
      if (extendWallOptions != null)
      {
        Vector3 perpendicularPoint = this.CurrentWall.CenterLine.PerpendicularPoint(currentPoint);
        // Length readout: distance from centre line p1 to the mouse projected onto the line.
        extendWallOptions.CurrentLength = this.CurrentWall.CenterLine.p1.GetDistanceTo(perpendicularPoint);
      }

      // Decide which side the wall will be moved
      double distToP1 = this.CurrentWall.CenterLine.p1.GetDistanceTo(currentPoint);
      double distToP2 = this.CurrentWall.CenterLine.p2.GetDistanceTo(currentPoint);
      Vector2 direction;

      // The end nearer the mouse is the one that moves; towards p1 the direction is flipped.
      if (distToP1 < distToP2)
      {
        direction = new Vector2(this.CurrentWall.Direction.Inverted());
        this.startAtP1 = true;
      }
      else
      {
        direction = new Vector2(this.CurrentWall.Direction);
        this.startAtP1 = false;
      }

      // Views are redrawn only when the side changes, not on every mouse move.
      if (this.wallDirection == null || this.wallDirection.NearEqual(direction) == false)
      {
        wallDirection = direction;
        this.UpdateAllViews(ViewUpdateReason.CursorRefresh);
      }
      
      return Result.Handled;
    }

    /// <summary>
    /// Set the status bar to show context specific text
    /// </summary>
    public override void SetStatusbarText()
    {
      if (wall == null)
      {
        base.SetStatusbarText();
        return;
      }

      if (cursor == null)
      {
        return;
      }

      var extendWallCursor = this.Cursor as ExtendWallCursor;

      if (extendWallCursor == null)
      {
        return;
      }

      // The cursor's points are updated here, so the status text and the preview stay in step.
      extendWallCursor.CurrentWallPoint1.CopyValuesFrom(this.wallStartPoint);
      extendWallCursor.CurrentWallPoint2.CopyValuesFrom(this.wall.CenterLine.PerpendicularPoint(currentPoint));

      // Length of resulting wall
      double length = extendWallCursor.CurrentWallPoint1.GetDistanceTo(extendWallCursor.CurrentWallPoint2);

      // Two decimals in a field six wide; for example a length of 3.456 shows as "  3.46".
      CyCore.Application.StatusbarText = String.Format("{0}; {1}: {2,6:F2})",
                                                                ResourceHelper.GetString("strStatusExtendWall"),
                                                                CyCore.ResourceHelper.GetString("strStatusToolLength"),
                                                                Util.Round(length, 2));
    }

    #endregion Public methods

    #region Protected methods

    /// <summary>
    /// React on incoming points
    /// </summary>
    /// <param name="point">New point to transfer to the tool</param>
    /// <returns>
    /// Result.Handled if the point was valid and the tool could use it in a action.
    /// Result.NotHandled if the point was not valid and the tool could not use it in no way.
    /// </returns>
    protected override Result TransferPoint(Vector3 point)
    {
      var newWallCursor = this.cursor as ExtendWallCursor;

      // We don't have a wall yet
      if (wall == null)
      {
        // Clicked on an Object
        Result result = base.TransferPoint(point);

        // Finished means the base choose step is done; CurrentWall can still be null when the
        // click hit no wall.
        if (result == Result.Finished)
        {
          // No Wall found, do nothing
          if (CurrentWall == null)
          {
            return Result.Handled;
          }

          wall = CurrentWall;

          // Switch extending side and start new action
          var dist_p1 = wall.CenterLine.p1.GetDistanceTo(point);
          var dist_p2 = wall.CenterLine.p2.GetDistanceTo(point);

          var centerPoint = wall.CenterLine.PerpendicularPoint(point);

          // Of the two ends, the one nearer the click is extended and the other end stays fixed as
          // the start point.
          if (dist_p1 < dist_p2)
          {
            // Don't extend if wall is not free at exact this position
            if (wall.HasFixedIntersection(true) == true)
            {
              wall = null;
              return Result.Handled;
            }

            this.startAtP1 = true;
            wallStartPoint = new Vector3(wall.CenterLine.p2);
            this.WallPoint2 = centerPoint;
            wallDirection = new Vector2(wall.Direction.Inverted());
          }
          else
          {
            // Don't extend if wall is not free at exact this position
            if (wall.HasFixedIntersection(false) == true)
            {
              wall = null;
              return Result.Handled;
            }

            wallStartPoint = new Vector3(wall.CenterLine.p1);
            this.WallPoint2 = centerPoint;
            wallDirection = new Vector2(wall.Direction);
          }

          //  Setup option control
          if (this.showOptionsControl == true)
          {
            var wallOptionsControl = new ToolExtendWallControl(this);
            wallOptionsControl.CurrentLength = wallStartPoint.GetDistanceTo(WallPoint2);
            this.optionsControl = wallOptionsControl;
          }

          // Expose connected walls
          this.ExposeAllWalls(startAtP1);
          this.SetWallVisualizationEdges(true);
          this.ResetCursor();

          if (newWallCursor != null)
          {
            newWallCursor.CurrentWallPoint1.CopyValuesFrom(wallStartPoint);
            newWallCursor.CurrentWallPoint2.CopyValuesFrom(point);
          }
        }

        // Object snapping is turned off after the first click.
        this.adjustAtObjectFlags = SnapOnObjectFlags.NoObjectSnap | SnapOnObjectFlags.NoAutosnap;
        return Result.Handled;
      }
      else // The user has made a second match, change the wall
      {
        // if a wall was already modified we do not allow further actions
        if (this.document.DocUndoManager.CurrentEntry != null)
        {
          // This tool is not neccessary any longer
          return Result.End;
        }

        // Check if wall is extended by length or exact point
        if (newWallCursor != null && newWallCursor.CurrentWallPoint1.NearEqual(newWallCursor.CurrentWallPoint2))
        {
          return Result.Handled;
        }
        var ss = newWallCursor != null ? newWallCursor.CurrentWallPoint2 : null;
        this.WallPoint2 = ss;

        this.InsertAKPart();

        // Keep tool running until we have a proper match
        return Result.Handled;
      }
    }

    /// <summary>
    /// React on a recalculation of the object with a changed cursor.
    /// </summary>
    /// <param name="viewMap">gdi graphics device</param>
    protected override void CreateCursorLines3D(IViewMapGeo viewMap)
    {
      base.CreateCursorLines3D(viewMap);
      // Restored on every redraw; it becomes the No cursor below when the end is fixed.
      this.FormCursor = Cursors.Default;
      
      if (CurrentWall == null)
      {
        cursor.Lines3DClear();
        return;
      }

      bool ok = true;
      Vector2 corner1;
      Vector2 corner2;
      Vector2 pWall;

      if (startAtP1)
      {
        // Don't extend if wall is not free at exact this position
        if (CurrentWall.HasFixedIntersection(true) == true)
        {
          ok = false;
        }

        // The top-view edges taken here are the corners at the moving end: 3 and 0 at p1, 1 and 2
        // at p2.
        corner1 = new Vector2(CurrentWall.TopViewEdges[3]);
        corner2 = new Vector2(CurrentWall.TopViewEdges[0]);
        pWall = new Vector2(CurrentWall.CenterLine.p1);

        if (this.wallDirection == null)
        {
          wallDirection = new Vector2(CurrentWall.Direction.Inverted());
        }
      }
      else
      {
        // Don't extend if wall is not free at exact this position
        if (CurrentWall.HasFixedIntersection(false) == true)
        {
          ok = false;
        }

        corner1 = new Vector2(CurrentWall.TopViewEdges[1]);
        corner2 = new Vector2(CurrentWall.TopViewEdges[2]);
        pWall = new Vector2(CurrentWall.CenterLine.p2);

        if (this.wallDirection == null)
        {
          wallDirection = new Vector2(CurrentWall.Direction);
        }
      }

      // Corners are pushed half a thickness outward and the tip one and a half, giving an
      // arrowhead. With thickness 0.2 the tip is 0.3 past the wall end.
      corner1.AddToPoint(CurrentWall.Thickness * 0.5, wallDirection);
      corner2.AddToPoint(CurrentWall.Thickness * 0.5, wallDirection);
      pWall.AddToPoint(CurrentWall.Thickness * 1.5, wallDirection);

      if (ok == true)
      {
        Line3 outline = new Line3(new Vector3(corner1, CurrentWall.LowerLevel),
                                  new Vector3(pWall, CurrentWall.LowerLevel));
        cursor.Lines3DAddLine(outline);

        outline = new Line3(new Vector3(corner2, CurrentWall.LowerLevel),
                            new Vector3(pWall, CurrentWall.LowerLevel));
        cursor.Lines3DAddLine(outline);
      }
      else
      {
        this.FormCursor = Cursors.No;
      }
    }

    /// <summary>
    /// Set the current wall as the one to modify
    /// and start the extendwall related cursor
    /// </summary>
    protected override void OnCurrentObjectChanged()
    {
      base.OnCurrentObjectChanged();

      // compute wall direction relative to cursor
      if (CurrentWall != null)
      {
        double distToP1 = CurrentWall.CenterLine.p1.GetDistanceTo(currentPoint);
        double distToP2 = CurrentWall.CenterLine.p2.GetDistanceTo(currentPoint);
        Vector2 direction;

        if (distToP1 < distToP2)
        {
          direction = new Vector2(CurrentWall.Direction.Inverted());
          startAtP1 = true;
        }
        else
        {
          direction = new Vector2(CurrentWall.Direction);
          startAtP1 = false;
        }

        if (wallDirection == null || wallDirection.NearEqual(direction) == false)
        {
          wallDirection = direction;
        }
      }

      this.UpdateAllViews(ViewUpdateReason.CursorRefresh);
    }

    #endregion Protected methods

    #region Private methods

    /// <summary>
    /// Insert the newWall in the AecModel or replace the current one
    /// </summary>
    private void InsertAKPart()
    {
      // Nothing is reshaped until a wall and an end point exist.
      if (this.wall == null || this.WallPoint2 == null)
      {
        return;
      }

      // Prevent issue of undoing other models
      bool disabledViews = document.DisableAllViewMans(ViewManEnableToggleFlags.EnableGeom);

      try
      {
        // Overwrite center line:
        var old = new Line3(wall.CenterLine);
        var newLine = new Line3(old);

        // Check which end of the wall was visible, extend this end in the direction
        // of the current cursor.
        if (this.ExtendDirection.NearEqual(wall.Direction))
        {
          newLine.p1 = new Vector3(wallStartPoint);
          newLine.p2 = new Vector3(this.WallPoint2);
        }
        else
        {
          newLine.p2 = new Vector3(wallStartPoint);
          newLine.p1 = new Vector3(this.WallPoint2);
        }

        var eventData = new BaseObjectEventDataReshaped(old, newLine);
        // Reshaping goes through the document with both the old and the new line, so it can be
        // undone.
        document.ReshapeObject(wall, eventData, true);

        wall.TransparentVisualization = false;
      }
      finally
      {
        if (disabledViews == true)
        {
          document.EnableAllViewMans(true);
        }


        // The reset runs even if the reshape throws, so the tool always returns to its choosing
        // step.
        wall = null;
        wallStartPoint = null;
        adjustAtObjectFlags = 0;
        wallDirection = null;

        // Reset Edge flags
        this.SetWallVisualizationEdges(false);

        // Reset cursor
        this.ResetCursor();
      }
    }

    /// <summary>
    /// Create a list of walls which should be recalulated and set visable during this action.
    /// </summary>
    /// <param name="retraction">true to collect the walls connected at P1, false for P2</param>
    private void ExposeAllWalls(bool retraction)
    {
      allWalls.Clear();

      if (wall == null)
      {
        return;
      }

      allWalls.Add(wall);

      // Get walls connected at P1 or P2, depending on which side is going to be changed...
      foreach (IntersectionWall inWall in wall.intersectedWalls)
      {
        // Joined walls whose GUID no longer resolves are skipped.
        var baseWall = document.FindBaseObjectByGuid(inWall.WallGuid) as BaseWall;

        if (baseWall == null)
        {
          continue;
        }

        if (inWall.Location != IntersectionLocation.Inner)
        {
          if (retraction == true && inWall.Location == IntersectionLocation.P1End)
          {
            allWalls.Add(baseWall);
          }

          if (retraction == false && inWall.Location == IntersectionLocation.P2End)
          {
            allWalls.Add(baseWall);
          }
        }
      }
    }

    /// <summary>
    /// Switch the wall edge visualization state of all necessary walls
    /// </summary>
    /// <param name="state">true to show the wall edges</param>
    private void SetWallVisualizationEdges(bool state)
    {
      // Prevent issue of undoing other models
      bool disabledViews = document.DisableAllViewMans(ViewManEnableToggleFlags.EnableGeom);
      try
      {
        // In order to update the wall 3d graphics in all viewmen we need to kick it off
        // and reinsert it.
        foreach (var myObj in allWalls)
        {
          var baseWall = (BaseWall)myObj;

          document.ViewManRemove(baseWall, false);
          baseWall.ShowTopViewEdges = state;
          document.ViewManInsert(baseWall, false);
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
      }
      finally
      {
        if (disabledViews == true)
        {
          document.EnableAllViewMans(true);
        }
      }
    }

    /// <summary>
    /// Switch cursor depending on the current state
    /// </summary>
    private void ResetCursor()
    {
      base.UpdateAllViews(ViewUpdateReason.ClearOverlay);

      // Start cursor...
      if (this.wall == null)
      {
        this.cursor = new CursorChooseObject(this);
        return;
      }

      // .. or extend wall cursor
      this.cursor = new ExtendWallCursor(this);
    }

    #endregion Private methods

    #region Public member properties
    /// <summary>
    /// Specified reference wall getter
    /// </summary>
    public CyAEC.Elements.BaseWall Wall
    {
      get
      {
        return wall;
      }
    }

    /// <summary>
    /// The start point of the extension action as vector
    /// </summary>
    public Vector3 WallStartPoint
    {
      get
      {
        return wallStartPoint;
      }
    }

    /// <summary>
    /// The wall direction vector
    /// </summary>
    public Vector2 WallDirection
    {
      get
      {
        return wallDirection;
      }
    }

    /// <summary>
    /// The extend direction depends from the start point and end point
    /// </summary>
    public Vector3 ExtendDirection
    {
      get
      {
        // Zero length gives a zero vector to normalise; callers guard against equal points before
        // using it.
        Vector3 direction = this.WallPoint2 - wallStartPoint;
        direction.Normalize();
        return direction;
      }
    }

    /// <summary>
    /// The endpoint of the extension action as vector (for dynamic input)
    /// </summary>
    public Vector3 WallPoint2
    {
      get
      {
        return wall2Point;
      }
      set
      {
        wall2Point = value;
      }
    }
    #endregion Public member properties

    #region Implementation of interface ISnapableTool
    public ISnapable SnapSource
    {
      get
      {
        return this.wall;
      }
    }

    public Vector3 RestrictedDir
    {
      get
      {
        return this.ExtendDirection;
      }
    }

    public ToolSnapOptions SnapSnapOptions
    {
      get
      {
        return ToolSnapOptions.SnapToPointOfObject;
      }
    }
    #endregion Implementation of interface ISnapableTool
  }
}
