/*
 * Splits a line or polygon outline at each point where it crosses the other lines, polygons and
 * guides on the same foil, and lets the user pick pieces to drop. SetupTool checks the outline
 * type and calls SetObjectVectors, which converts everything to the 2D view manager's coordinates
 * and cuts the outline into pieces. Clicks go through TransferPoint, which uses FindSegmentInData
 * to toggle the picked piece in the cursor's delete set. SplitLines then writes the kept pieces
 * back to the document in world coordinates, reusing the original object for the first piece and
 * inserting clones for the rest, under undo entries. The pieces are held in that view's
 * coordinates, so they must be rebuilt whenever the outline or the view manager changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using AxisType = Brivelin.CyMath.Util.AxisType;
using Application = Brivelin.CyCore.Application;
using Brivelin.CyUtil;

namespace Brivelin.PlugIns.Graphics2D.Editing {
  /// <summary>
  /// Tool that allows to trim-off one boundary with an other one
  /// </summary>
  public class ToolSplitLines : Tool {
    /// <summary>
    /// Initializes a new instance of the <see cref="ToolSplitLines"/> class.
    /// </summary>
    /// <param name="doc">Document</param>
    /// <param name="foil">Foil to insert new contours in</param>
    /// <param name="sourceObject">The source outline</param>
    public ToolSplitLines(Document doc, BFoil foil, BaseObject sourceObject)
      : base(doc, foil, null, null, Tool.ExclusiveMode.Silent) {
      // Tool settings
      this.restrictToWorkingPlane = false;
      this.restrictToStartViewMap = true;
      flags |= Tool.ToolFlags.AcceptsLocalSelections;
      // Every piece and cutting segment is held in this view manager's coordinates, so a view that
      // is not 2D is rejected here rather than later.
      vm = this.startViewMap.ViewMan as ViewMan2D;
      if (vm == null) {
        throw new BaseNotSupportedException("The split lines tool only supports 2D-views.");
      }

      // Source line
      if (sourceObject != null) {
        // Without a source object, no pieces or split cursor exist yet; they are built once an
        // outline arrives through OnDataReceived.
        outline = sourceObject;
        SetupTool();
      }
    }

    /// <summary>
    /// On activate
    /// </summary>
    public override void OnActivate() {
      base.OnActivate();
      // The active view map is taken again on activation when it is a 2D view, and the pieces are
      // rebuilt in that view's coordinates.
      ViewMan2D newVm = Application.ActiveViewMap.ViewMan as ViewMan2D;
      if (newVm != null) {
        this.startViewMap = Application.ActiveViewMap;
        this.currentViewMap = this.startViewMap;
        if (newVm != vm) {
          vm = newVm;
          if (outline != null) {
            SetupTool();
          }
        }
      }

      // Force update
      UpdateAllViews(ViewUpdateReason.ToolToggled);
    }

    /// <summary>
    /// Called when data was received
    /// </summary>
    /// <param name="result">Transfer result</param>
    public override void OnDataReceived(Tool.Result result) {
      // The new outline is read from resultingObject, not from the result argument; anything that
      // is not a BaseObject leaves the current outline and pieces unchanged.
      BaseObject newOutline = resultingObject as BaseObject;
      if (newOutline != null) {
        this.outline = newOutline;
        // Setting up again recomputes the pieces and replaces the cursor, so pieces marked for
        // deletion on the old cursor are dropped.
        SetupTool();
        // Force update
        UpdateAllViews(ViewUpdateReason.ToolToggled);
      }
      base.OnDataReceived(result);
    }

    /// <summary>
    /// Called when tool is finished
    /// </summary>
    /// <param name="aborted">Whether tool is aborted</param>
    public override Tool.Result Finish(bool aborted) {
      Tool.Result result = base.Finish(aborted);
      // Finishing with nothing marked would leave the document unchanged, so NewPoint is returned
      // instead and the user can keep picking pieces.
      if (!aborted && result == Tool.Result.Successful) {
        CursorSplitLines splitCursor = this.cursor as CursorSplitLines;
        if (splitCursor == null || splitCursor.SegmentsToDel.Count == 0) {
          return Tool.Result.NewPoint; // Keep tool running
        }
        SplitLines();
      }
      return result;
    }

    /// <summary>
    /// Called when point has to be transferred
    /// </summary>
    /// <param name="point">Point</param>
    protected override Tool.Result TransferPoint(Vector3 point) {
      UpdateAllViews(ViewUpdateReason.LeftMouse);

      // The point is kept so that FindSegmentInData can convert it and find the nearest piece for
      // an edge snap.
      currentPoint = point;
      // Let tool be finished when no function is in cursor
      CursorSplitLines splitCursor = this.cursor as CursorSplitLines;
      if (splitCursor == null) {
        return Tool.Result.Successful;
      }

      // The hover highlight is cleared before the pick changes the delete set.
      splitCursor.CurrentSegment = null;
      Line2 segmenProp = FindSegmentInData();
      // Picking a piece twice toggles it: the first click marks it for deletion and the second
      // unmarks it. A click that matches no piece changes nothing but still falls through to the
      // Shift check below.
      if (segmenProp != null) {
        if (splitCursor.SegmentsToDel.Contains(segmenProp)) {
          splitCursor.SegmentsToDel.Remove(segmenProp);
        }
        else {
          splitCursor.SegmentsToDel.Add(segmenProp);
        }
      }
      // Holding Shift keeps collecting picks, while a plain click applies the split at once with
      // whatever is marked. For example, one click on the middle piece of a line crossed twice
      // leaves only the two outer pieces.
      if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
        return Tool.Result.Continue;
      }
      SplitLines();
      return Tool.Result.Successful;
    }

    /// <summary>
    /// Is called when cursor is replaced with a new one.
    /// This function is used to modify parameters of the new cursor object after a replace.
    /// </summary>
    /// <param name="viewMap">ViewMap for this method</param>
    public override void ModifyCursorOnReplace(IViewMapGeo viewMap) {
      // Only the view where the pieces were computed is considered, because their coordinates
      // belong to that view's manager.
      if (viewMap != this.startViewMap) {
        return;
      }
      if (!(viewMap is ViewMap2D)) {
        return;
      }
      CursorSplitLines splitCursor = this.cursor as CursorSplitLines;
      if (splitCursor == null) {
        return;
      }
      // The piece under the current snap becomes the cursor's highlighted segment, or null when
      // the snap is not on a piece.
      splitCursor.CurrentSegment = FindSegmentInData();
    }

    /// <summary>
    /// Update the statusbar
    /// </summary>
    public override void SetStatusbarText() {
      // An empty piece list means the outline crosses nothing, so the status bar tells the user
      // that a split is impossible.
      if (segments.Count == 0) {
        Application.StatusbarText = ResourceHelper.GetString("strToolSplitImpossible");
      }
      else {
        Application.StatusbarText = ResourceHelper.GetString("strToolSplit");
      }
    }

    /// <summary>
    /// Called when key is down
    /// </summary>
    /// <param name="sender">Sender of event</param>
    /// <param name="e">Event data</param>
    /// <param name="viewMap">ViewMap for this event</param>
    /// <returns><c>true</c> if event has been handled, <c>false</c> otherwise</returns>
    public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
      Tool.Result result = base.OnKeyDown(sender, e, viewMap);
      // As in Finish, a successful key with nothing marked keeps the tool running instead of
      // closing it.
      if (result == Tool.Result.Successful) {
        CursorSplitLines splitCursor = this.cursor as CursorSplitLines;
        if (splitCursor == null || splitCursor.SegmentsToDel.Count == 0) {
          return Tool.Result.NewPoint; // Keep tool running
        }
        SplitLines();
      }
      return result;
    }

    private void SetupTool() {
      Type type = outline.GetType();
      bool gotOutline = false;
      // The match is on the exact runtime type, so a subclass of BaseLine or BasePoly finds no
      // match and throws below.
      foreach (Type objType in SupportedObjectTypes) {
        if (type == objType) {
          gotOutline = true;
          break;
        }
      }

      // Unsupported object
      if (!gotOutline) {
        throw new BaseNotSupportedException("Selected object is not supported by the parallel copy tool.");
      }
      SetObjectVectors();
      // A fresh cursor starts with an empty delete set for the new pieces.
      cursor = new CursorSplitLines(this);
    }

    private void SetObjectVectors() {
      // Both lists are rebuilt from scratch, so repeated setups never accumulate stale pieces.
      this.segments.Clear();
      this.oSegments.Clear();
      Line2List cuttingSegments = new Line2List();
      // Every other object on the foil acts as a cutter; the outline itself is skipped so that it
      // does not cut itself.
      foreach (IBaseObject o in foil.BaseObjectList) {
        if (o == this.outline) {
          continue;
        }
        BaseLine newLine = o as BaseLine;
        if (newLine != null) {
          Line2 segment = new Line2(new Vector2(vm.WCtoViewManC(newLine.StartPoint)), new Vector2(vm.WCtoViewManC(newLine.EndPoint)));
          cuttingSegments.Add(segment);
          continue;
        }
        BasePoly newPoly = o as BasePoly;
        if (newPoly != null) {
          Poly2 poly = new Poly2(vm.WCtoViewManC(newPoly.Polygon), AxisType.Noz);
          cuttingSegments.AddRange(poly.GetEdges());
          continue;
        }
        BGuide newGuide = o as BGuide;
        if (newGuide != null) {
          // Guides are taken from their 2D representations in this view rather than from world
          // data, so their segments are already in view manager coordinates.
          V2DObjectList newGuidesV2dObjects = vm.ObjectV2DDictionary[newGuide];
          if (newGuidesV2dObjects != null) {
            foreach (V2DObject v2dObj in newGuidesV2dObjects) {
              V2DLine currLine = v2dObj as V2DLine;
              if (currLine != null) {
                Line2 guideSegment = new Line2(currLine.Line);
                // A line guide with no extension is lengthened by 100 at each end before cutting,
                // so it can reach outlines beyond its drawn ends.
                if (newGuide.Type == GuideType.Line && newGuide.ExtensionType == GuideLineExtensionType.None) {
                  guideSegment.Extend(100, 100);
                }
                cuttingSegments.Add(guideSegment);
                continue;
              }

              V2DPolygon newV2DPolygon = v2dObj as V2DPolygon;
              if (newV2DPolygon != null) {
                // Only the first contour of a guide polygon contributes cutting edges.
                cuttingSegments.AddRange(newV2DPolygon.Poly.Contours[0].GetEdges());
              }
            }
          }
        }
      }

      BaseLine line = this.outline as BaseLine;
      if (line != null) {
        Line2 lineSegment = new Line2(new Vector2(vm.WCtoViewManC(line.StartPoint)), new Vector2(vm.WCtoViewManC(line.EndPoint)));
        Vector2List intersections = new Vector2List();
        foreach (Line2 cuttingSegment in cuttingSegments) {
          IntersectionResult iResult = lineSegment.Intersection(cuttingSegment);
          // Requiring both lambdas to lie in [0, 1] keeps only crossings that fall within the
          // outline segment and within the cutting segment, not on their infinite extensions.
          if (iResult.IsIntersecting &&
              (iResult.LambdaA >= 0) &&
              (iResult.LambdaA <= 1) &&
              (iResult.LambdaB >= 0) &&
              (iResult.LambdaB <= 1)) {
            intersections.Add(iResult.Intersection2);
          }
        }

        // Sorting by distance from p1 orders the cuts along the line, so each pair of consecutive
        // points bounds one piece.
        intersections.Sort(new VectorDistanceComparer(lineSegment.p1));
        // For n crossings this makes n+1 pieces. With x0 and x1, step 0 adds p1–x0 and x0–x1, and
        // step 1 adds x1–p2. With a single crossing, step 0 adds both p1–x0 and x0–p2. No
        // crossings leaves the list empty. A crossing found by two cutters appears twice and
        // yields a zero-length piece.
        for (int i = 0; i < intersections.Count; i++) {
          if (i == 0) {
            this.segments.Add(new Line2(lineSegment.p1, intersections[i]));
          }
          if (i == (intersections.Count - 1)) {
            this.segments.Add(new Line2(intersections[i], lineSegment.p2));
          }
          else {
            this.segments.Add(new Line2(intersections[i], intersections[i + 1]));
          }
        }
      }

      BasePoly outlinePoly = this.outline as BasePoly;
      if (outlinePoly != null) {
        Poly2 oPoly = new Poly2(vm.WCtoViewManC(outlinePoly.Polygon), AxisType.Noz);
        Line2List oEdges = oPoly.GetEdges();
        // Each polygon edge is cut on its own, by the same rule as the line case.
        foreach (Line2 edge in oEdges) {
          Vector2List mids = new Vector2List();
          foreach (Line2 cuttingSegment in cuttingSegments) {
            IntersectionResult iResult = edge.Intersection(cuttingSegment);
            if (iResult.IsIntersecting &&
                (iResult.LambdaA >= 0) &&
                (iResult.LambdaA <= 1) &&
                (iResult.LambdaB >= 0) &&
                (iResult.LambdaB <= 1)) {
              mids.Add(iResult.Intersection2);
            }
          }
          if (mids.Count > 1) {
            mids.Sort(new VectorDistanceComparer(edge.p1));
          }
          if (mids.Count > 0) {
            for (int j = 0; j < mids.Count; j++) {
              if (j == 0) {
                this.segments.Add(new Line2(edge.p1, mids[j]));
              }
              if (j == (mids.Count - 1)) {
                this.segments.Add(new Line2(mids[j], edge.p2));
              }
              else {
                this.segments.Add(new Line2(mids[j], mids[j + 1]));
              }
            }
          }
          else {
            // Uncut edges go to oSegments. They are kept in the result but cannot be picked,
            // because FindSegmentInData searches only segments.
            this.oSegments.Add(edge);
          }
        }
      }
    }

    private Line2 FindSegmentInData() {
      Line2 result = null;
      // Only the first snap result is used; with no snap, the result is null.
      if (this.snapInfo != null && this.snapInfo.Count > 0) {
        if ((this.snapInfo[0].Type == SnapData.SnapType.Endpoint) ||
            (this.snapInfo[0].Type == SnapData.SnapType.Vertex)) {
          // For an endpoint or vertex snap, the first piece that starts or ends there is returned.
          // A cut point is shared by two pieces, so the one earlier in the list wins.
          foreach (Line2 got in this.segments) {
            if (got.p1.NearEqual(this.snapInfo[0].SnapPoint) || got.p2.NearEqual(this.snapInfo[0].SnapPoint)) {
              result = got;
              break;
            }
          }
        }
        else {
          if (this.snapInfo[0].Type == SnapData.SnapType.Edge) {
            // For an edge snap, the clicked world point is converted into view manager coordinates
            // and the nearest piece is taken.
            Vector2 nPoint = new Vector2(vm.WCtoViewManC(currentPoint));
            result = this.segments.GetNearestLine(nPoint);
          }
        }
      }
      return result;
    }

    private Line2List CalcSegmentsToAdd() {
      Line2List segmentsToAdd = new Line2List();
      CursorSplitLines splitCursor = this.cursor as CursorSplitLines;
      if (splitCursor == null) {
        return segmentsToAdd;
      }
      // Marked pieces are removed from segments itself, so after this call that list no longer
      // holds them. They are the very objects FindSegmentInData returned from this list.
      foreach (Line2 seg in splitCursor.SegmentsToDel) {
        this.segments.Remove(seg);
      }
      // The result lists the kept pieces first, then the uncut polygon edges.
      segmentsToAdd.AddRange(this.segments);
      segmentsToAdd.AddRange(this.oSegments);
      return segmentsToAdd;
    }

    private void SplitLines() {
      // nothing to do
      if (this.segments.Count == 0) {
        return;
      }
      Line2List segmentsToAdd = CalcSegmentsToAdd();
      // If every piece was marked and no uncut edges remain, the outline is left as it is.
      if (segmentsToAdd.Count == 0) {
        return;
      }
      // Redraws and selection handling are suspended while objects are removed, changed and
      // inserted. The finally block turns them back on only if this call was the one that turned
      // them off.
      bool update = document.DisableAllViewMans(ViewManEnableToggleFlags.SelectionMans | ViewManEnableToggleFlags.UpdateViews);
      try {
        // Splitting Lines
        BaseLine bLine = this.outline as BaseLine;
        if (bLine != null) {
          string mainStep = ResourceHelper.GetString("strToolSplitLines");
          string toolStep = ResourceHelper.GetString("strToolStep");
          string undoTitle = (segmentsToAdd.Count > 1 ? string.Format("{0} ({1} 1//2)", mainStep, toolStep) : mainStep);

          // The first undo entry records the original line before it changes. The line is taken
          // out of the view managers so it can be reinserted with its new endpoints.
          document.DocUndoManager.OpenEntry(UndoManager.UndoType.DialogColorChanged, undoTitle, null);
          document.DocUndoManager.AddElement(bLine);
          document.ViewManRemove(bLine);
          // The first kept piece is converted back to world coordinates and written into the
          // original line, so that object stays in the document with its other properties.
          Line3 transformedSeg = this.vm.ViewManCtoWC(segmentsToAdd[0]);
          bLine.StartPoint.CopyValuesFrom(transformedSeg.p1);
          bLine.EndPoint.CopyValuesFrom(transformedSeg.p2);
          document.ViewManInsert(bLine);
          document.DocUndoManager.CloseEntry();

          // Each further piece becomes a clone of the changed line and is added to the foil under
          // a second, appended undo entry; the titles number the two entries as steps 1 and 2.
          if (segmentsToAdd.Count > 1) {
            document.DocUndoManager.OpenEntry(UndoManager.UndoType.Append, string.Format("{0} ({1} 2//2)", mainStep, toolStep), null);
            for (int i = 1; i < segmentsToAdd.Count; i++) {
              BaseLine clone = (BaseLine)bLine.Clone();
              Line3 transformedSeg2 = this.vm.ViewManCtoWC(segmentsToAdd[i]);
              clone.StartPoint.CopyValuesFrom(transformedSeg2.p1);
              clone.EndPoint.CopyValuesFrom(transformedSeg2.p2);
              document.Insert(clone, foil, Document.UndoMode.DialogColorChanged);
            }
            document.DocUndoManager.CloseEntry();
          }
        }

        // Splitting Polys
        BasePoly bPoly = this.outline as BasePoly;
        if (bPoly != null) {
          Poly2 oPoly = new Poly2(vm.WCtoViewManC(bPoly.Polygon), AxisType.Noz);

          // The kept pieces and uncut edges are passed to CreatePolygons with the original
          // polygon's winding, and each polygon it returns becomes one object.
          Poly2List newPolys = segmentsToAdd.CreatePolygons(false, oPoly.Winding);

          string mainStep = ResourceHelper.GetString("strToolSplitLines");
          string toolStep = ResourceHelper.GetString("strToolStep");
          string undoTitle = (newPolys.Count > 1 ? string.Format("{0} ({1} 1//2)", mainStep, toolStep) : mainStep);

          document.DocUndoManager.OpenEntry(UndoManager.UndoType.DialogColorChanged, undoTitle, null);
          document.DocUndoManager.AddElement(bPoly);
          document.ViewManRemove(bPoly);
          // The first polygon replaces the original's geometry in place, converted back to world
          // coordinates; the others are inserted below as clones.
          bPoly.Polygon.CopyValuesFrom(this.vm.ViewManCtoWC(newPolys[0]));
          document.ViewManInsert(bPoly);
          document.DocUndoManager.CloseEntry();

          if (newPolys.Count > 1) {
            document.DocUndoManager.OpenEntry(UndoManager.UndoType.Append, string.Format("{0} ({1} 2//2)", mainStep, toolStep), null);
            for (int i = 1; i < newPolys.Count; i++) {
              BasePoly clone = (BasePoly)bPoly.Clone();
              clone.Polygon.CopyValuesFrom(this.vm.ViewManCtoWC(newPolys[i]));
              document.Insert(clone, foil, Document.UndoMode.DialogColorChanged);
            }
            document.DocUndoManager.CloseEntry();
          }
        }
      }
      finally {
        if (update) {
          document.EnableAllViewMans(true);
        }
      }
    }

    #region Fields

    /// <summary>
    /// Cut pieces of the outline in view manager coordinates; only these can be picked for
    /// deletion.
    /// </summary>
    private readonly Line2List segments = new Line2List();
    /// <summary>
    /// Polygon edges that no cutter crossed, kept whole in every result.
    /// </summary>
    private readonly Line2List oSegments = new Line2List();
    private BaseObject outline;
    private ViewMan2D vm;

    /// <summary>
    /// Exact types that SetupTool accepts as an outline.
    /// </summary>
    public static Type[] SupportedObjectTypes = new Type[] {typeof(BaseLine), typeof(BasePoly) };

    #endregion
  }
}
