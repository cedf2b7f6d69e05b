#region Imports
using System;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
#endregion Imports

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
  /// <summary>
  /// ExtendWallCursor
  /// </summary>
  public class ExtendWallCursor: Cursor, ISnapableCursor
  {
    /// <summary>
    /// Readonly references that the tool fills through CopyValuesFrom, so the instances must never
    /// be replaced.
    /// </summary>
    private readonly Vector3 currentWallPoint1;
    private readonly Vector3 currentWallPoint2;
    private readonly Guid myGUID;

    #region Constructor / destructor
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="Tool">Invoking tool</param>
    public ExtendWallCursor(Tool Tool)
      : base(Tool)
    {
      this.currentWallPoint1 = new Vector3();
      this.currentWallPoint2 = new Vector3();
      this.myGUID = Guid.NewGuid();
    }
    #endregion Constructor / destructor

    #region Private methods
    /// <summary>
    /// Create a suited 3D representation of the cursor
    /// </summary>
    /// <param name="p1">Start point of the cursor</param>
    /// <param name="p2">End point of the cursor</param>
    private void CreateCursor3D(ExtendWallTool extendWallTool, Vector3 p1, Vector3 p2)
    {
      // Reuses the existing geometry node when there is one, so the preview keeps the same GUID
      // across redraws.
      IGeometryNode node;

      if (this.Cursor3D == null)
      {
        node = SceneManager.CreateGeometryNode();
        node.GUID = this.myGUID;
      }
      else
      {
        node = this.Cursor3D as IGeometryNode;
        // Cursor3D is set but is not a geometry node, so it cannot be refilled.
        if (node == null)
        {
          // abnormal situation, don't continue
          return;
        }

        node.ClearGeometry();
      }

      // abnormal situation - as this is sensitive to precision of the pos devices we do a relaxed test
      if (p1.NearEqual(p2))
      {
        // A zero-length extension has no shape to show, so the 3D cursor is dropped rather than
        // left stale.
        this.Cursor3D = null;
        return;
      }

      var line3 = new Line3(p1, p2);

      // The node is kept only when the wall accepts it; otherwise Cursor3D keeps its previous
      // value.
      if (extendWallTool.Wall.AddCursor3D(line3, node))
      {
        this.Cursor3D = node;
      }
    }
    #endregion Private methods

    #region Public methods

    /// <summary>
    /// Update the cursor so it reflects the current environment
    /// </summary>
    /// <remarks>It's only called when the cursor was inserted in a viewman</remarks>
    /// <param name="graphics">Graphics object to be used for drawing</param>
    /// <param name="viewMap">Target viewmap object</param>
    /// <param name="point">Current cursor position</param>
    public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
    {
      ExtendWallTool extendWallTool = this.Tool as ExtendWallTool;

      if (extendWallTool != null && extendWallTool.Wall != null)
      {
        // Prevent from drawing wrong results when the cursor is exactly at the position of the starting point
        if (extendWallTool.WallStartPoint.NearEqual(point))
        {
          return;
        }

        var line = new Line3(this.currentWallPoint1, this.currentWallPoint2);

        base.Lines3D.Clear();
        Poly3ExList list = extendWallTool.Wall.CursorPolys(line, viewMap);

        if (list != null)
        {
          this.Lines3DAddPolys(list);
        }

        // The polygons are already in world coordinates, so they are drawn with a zero offset
        // instead of the mouse position.
        base.Draw(graphics, viewMap, new Vector3());
      }
    }

    /// <summary>
    /// Update the 3D cursor
    /// </summary>
    public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
    {
      var extendWallTool = this.Tool as ExtendWallTool;

      if (extendWallTool != null && extendWallTool.Wall != null)
      {
        Vector2 hull_p1 = new Vector2(currentWallPoint1);
        Vector2 hull_p2 = new Vector2(currentWallPoint2);

        // Both points are flattened to the wall's lower level so the preview lies on the wall's
        // base.
        this.CreateCursor3D(extendWallTool,
                            new Vector3(hull_p1.x, hull_p1.y, extendWallTool.Wall.LowerLevel),
                            new Vector3(hull_p2.x, hull_p2.y, extendWallTool.Wall.LowerLevel));

        if (Cursor3D != null)
        {
          Vector3 vee = Cursor3D.GetWorldPosition();
          // Forces the preview's z onto the wall base whatever the node's world position is.
          vee.z = extendWallTool.Wall.LowerLevel;
          base.Draw3D(viewMap, vee);
        }
      }
    }
    #endregion Public methods

    #region Public member properties

    public Vector3 CurrentWallPoint1
    {
      get
      {
        return currentWallPoint1;
      }
    }

    public Vector3 CurrentWallPoint2
    {
      get
      {
        return currentWallPoint2;
      }
    }

    #endregion Public member properties

    #region ISnapableCursor implementation
    public IGeo3D GetCursorHull(Vector3 point, ViewMapGeo viewMap)
    {
      // Assumes the active tool is an ExtendWallTool with a chosen wall; otherwise this throws.
      var extendWallTool = this.Tool as ExtendWallTool;

      // Define our 3D line
      Vector3 currentWallPoint2 = new Vector3(extendWallTool.Wall.CenterLine.PerpendicularPoint(point));
      var line = new Line3(this.currentWallPoint1, currentWallPoint2);
      base.Lines3D.Clear();
      Poly3ExList list = extendWallTool.Wall.CursorPolys(line, viewMap);

      if (list == null)
      {
        return null;
      }

      // Need 2D polygons to calculate the hull
      Poly2ExList polys2D = new Poly2ExList();
      foreach (Poly3Ex poly3 in list)
      {
        Poly2Ex poly2 = new Poly2Ex(poly3);
        polys2D.Add(poly2);
      }

      // If area is smaller than 1mm^2 then it is unlikely we've done anything useful
      if (list.Area > 1e-5)
      {
        return new Poly3(polys2D.ConvexHull());
      }
      return null;

    }
	  #endregion ISnapableCursor implementation
  }
}
