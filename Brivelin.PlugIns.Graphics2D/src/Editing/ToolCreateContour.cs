using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;
using Brivelin.CyMath.Basis;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  /// <summary>
  /// Joins an arc, line or polyline with the supported objects chained end to end to it into one
  /// polyline, in two undo steps.
  /// </summary>
  public class ToolCreateContour : Tool
  {
    #region Static and Constant Data

    /// <summary>
    /// Exact types only: CheckObject compares by equality, so subclasses of these types are
    /// rejected.
    /// </summary>
    public static Type[] SupportedObjectTypes = { typeof(BaseArc), typeof(BaseLine), typeof(BasePoly) };

    #endregion

    #region Constructor and Destructor

    public ToolCreateContour(Document doc, BFoil foil, BaseObject sourceObject)
      : base(doc, foil, null, null, ExclusiveMode.Exclusive)
    {
      // All points are compared in the view-man coordinates of this one view-map, so the tool must
      // stay on it.
      restrictToStartViewMap = true; // use view-map where the first result came from throughout the Tool
      viewMan2d = startViewMap.ViewMan as ViewMan2D;
      // Point matching needs a 2D view-man, so the tool cannot run in any other view.
      if (viewMan2d == null)
        throw new BaseNotSupportedException("The contour tool only supports 2D-views.");

      if (sourceObject != null)
      {
        // save the result
        objectToContour = sourceObject;
        // Throws for an unsupported source object, so construction fails instead of the tool
        // starting.
        CheckObject();
      }
    }

    #endregion

    #region Public Methods

    public override void OnActivate()
    {
      // call base-class method
      base.OnActivate();

      // save tool's current view-map as the one in use by the active view-man, if it is a 2D one
      ViewMan2D activeViewMan2d = Application.ActiveViewMap.ViewMan as ViewMan2D;
      if (activeViewMan2d != null)
      {
        startViewMap = Application.ActiveViewMap; // set both start and current to be same
        currentViewMap = startViewMap;
        viewMan2d = activeViewMan2d;
      }
    }

    public override void OnDataReceived(Result result)
    {
      BaseObject obj = resultingObject as BaseObject;
      if (obj != null)
      {
        // save the result
        objectToContour = obj;
        CheckObject();
      }

      // call base-class method
      base.OnDataReceived(result);
    }

    public override Tool.Result TransferObject()
    {
      if (objectToContour != null)
      {
        // save new data
        SaveNewObject();

        return Tool.Result.Done;
      }

      // call base-class method
      return base.TransferObject();
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Throws BaseNotSupportedException unless the object's exact type is in SupportedObjectTypes.
    /// </summary>
    private void CheckObject()
    {
      // is data of a supported type?
      Type objType = objectToContour.GetType();
      bool supported = false;
      foreach (Type supportedType in SupportedObjectTypes)
      {
        if (objType == supportedType)
        {
          supported = true;
          break;
        }
      }
      if (!supported)
        throw new BaseNotSupportedException("Selected object is not supported by the parallel copy tool.");
    }

    /// <summary>
    /// Builds the contour points in world coordinates and fills contourObjects with the joined
    /// objects in the order found. Returns null if the source has no foil, no other supported
    /// object exists or nothing connects.
    /// </summary>
    private Poly3 CreateContour(BaseObjectCollList contourObjects)
    {
      // check foil
      if (objectToContour == null || objectToContour.Foil == null || Foil != objectToContour.Foil)
        return null;

      // enumerate all groups in the foil, select the ones included in the group
      var filter = new ObjectTypeFilter();
      foreach (Type objType in SupportedObjectTypes)
        filter.IncludeTypes.Add(objType);

      // create list of objects that are supported by this tool
      var objectList = new BaseObjectCollList();
      // The source object is left out, so it cannot be matched against its own ends.
      foreach (BaseObject obj in ((BGroup)Foil).BaseObjectList)
      {
        // ignore operation if not supported
        if (!filter.Matches(obj))
          continue;

        // ignore object being considered
        if (objectToContour == obj)
          continue;

        // save object
        objectList.Add(obj);
      }
      if (objectList.Count == 0)
        return null;

      var curViewMan2D = currentViewMap.ViewMan as ViewMan2D;
      if (curViewMan2D == null)
        return null;

      // find start and first point
      Vector3 pnt1 = null;
      Vector3 pnt2 = null;

      BaseArc sourceArc = objectToContour as BaseArc;
      if (sourceArc != null)
      {
        pnt1 = curViewMan2D.WCtoViewManC(sourceArc.StartPoint);
        pnt2 = curViewMan2D.WCtoViewManC(sourceArc.EndPoint);
      }

      BaseLine sourceLine = objectToContour as BaseLine;
      if (sourceLine != null)
      {
        pnt1 = curViewMan2D.WCtoViewManC(sourceLine.StartPoint);
        pnt2 = curViewMan2D.WCtoViewManC(sourceLine.EndPoint);
      }

      BasePoly sourcePoly = objectToContour as BasePoly;
      if (sourcePoly != null)
      {
        pnt1 = curViewMan2D.WCtoViewManC(sourcePoly.Polygon.FirstPoint);
        pnt2 = curViewMan2D.WCtoViewManC(sourcePoly.Polygon.LastPoint);
      }

      // Null when the source is none of the three types.
      if (pnt1 == null || pnt2 == null)
        return null;

      // Copies of the chain's open ends; after a match, comparing them with the moved ends tells
      // which end grew.
      var fpnt1 = new Vector3(pnt1);
      var fpnt2 = new Vector3(pnt2);

      // reset
      Poly3 allPoints = null;

      // process list of objects
      while (FindNextObject(ref pnt1, ref pnt2, objectList, contourObjects, curViewMan2D))
      {
        // The source's points are added only once a neighbour is found, so an isolated source
        // returns null.
        if (allPoints == null)
        {
          allPoints = new Poly3(8);

          // init points data
          var arc1 = objectToContour as BaseArc;
          if (arc1 != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(arc1.Arc.Discretize(false, arc1.Props2D.NumSegments));
            allPoints.Points.AddRange(pnts.Points);
          }
          var line1 = objectToContour as BaseLine;
          if (line1 != null)
          {
            allPoints.Points.Add(curViewMan2D.WCtoViewManC(line1.StartPoint));
            allPoints.Points.Add(curViewMan2D.WCtoViewManC(line1.EndPoint));
          }
          var poly1 = objectToContour as BasePoly;
          if (poly1 != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(poly1.Polygon);
            allPoints.Points.AddRange(pnts.Points);
          }
        }

        // FindNextObject has just added the matched object last.
        BaseObject lastObject = contourObjects[contourObjects.Count - 1] as BaseObject;
        if (lastObject == null)
          break;

        // test where plug point and insert object accordingly
        if (!pnt1.NearEqual(fpnt1))
        {
          // if arc reverse the order if point 1 does not match, insert reserved at start
          var arc = lastObject as BaseArc;
          if (arc != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(arc.Arc.Discretize(false, arc.Props2D.NumSegments));
            if (pnts.FirstPoint.NearEqual(pnt1))
              pnts.Points.Reverse();
            for (int i = 1; i < pnts.Points.Count; i++)
              allPoints.Points.Insert(0, pnts.Points[i]);
          }

          // if line swap points if point 1 does not match, insert only endpoint at start
          var line = lastObject as BaseLine;
          if (line != null)
          {
            Line3 pnts = curViewMan2D.WCtoViewManC(new Line3(line.StartPoint, line.EndPoint));
            if (pnts.p2.NearEqual(pnt1))
              pnts.SwapPoints();
            // After the swap p2 is the shared point, so only the far end p1 is inserted.
            allPoints.Points.Insert(0, pnts.p1);
          }

          // if poly reverse the order if point 1 does not match, insert reserved at start
          var poly = lastObject as BasePoly;
          if (poly != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(poly.Polygon);
            if (pnts.FirstPoint.NearEqual(pnt1))
              pnts.Points.Reverse();
            for (int i = 1; i < pnts.Points.Count; i++)
              allPoints.Points.Insert(0, pnts.Points[i]);
          }

          // next iteration...
          fpnt1.CopyValuesFrom(pnt1);
          continue;
        }
        // The end point moved, so the new piece's points are appended with the shared first point
        // skipped.
        if (!pnt2.NearEqual(fpnt2))
        {
          // if arc reverse the order if point 2 matches its start, add at end
          var arc = lastObject as BaseArc;
          if (arc != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(arc.Arc.Discretize(false, arc.Props2D.NumSegments));
            if (pnts.FirstPoint.NearEqual(pnt2))
              pnts.Points.Reverse();
            for (int i = 1; i < pnts.Points.Count; i++)
              allPoints.Points.Add(pnts.Points[i]);
          }

          // if line swap points if point 2 matches, add reversed point at end
          var line = lastObject as BaseLine;
          if (line != null)
          {
            Line3 pnts = curViewMan2D.WCtoViewManC(new Line3(line.StartPoint, line.EndPoint));
            if (pnts.p1.NearEqual(pnt2))
              pnts.SwapPoints();
            allPoints.Points.Add(pnts.p2);
          }

          // if poly reverse the order if point 2 matches its start, add at end
          var poly = lastObject as BasePoly;
          if (poly != null)
          {
            Poly3 pnts = curViewMan2D.WCtoViewManC(poly.Polygon);
            if (pnts.FirstPoint.NearEqual(pnt2))
              pnts.Points.Reverse();
            for (int i = 1; i < pnts.Points.Count; i++)
              allPoints.Points.Add(pnts.Points[i]);
          }

          // next iteration...
          fpnt2.CopyValuesFrom(pnt2);
          continue;
        }

        // Neither end moved even though an object matched; the loop still goes on with the next
        // object.
        Logging.Log(this, string.Format("Creating contour failed.{0}{1}", Environment.NewLine, allPoints), LoggingType.Error);
      }

      // make it closed?
      if (allPoints != null && allPoints.FirstPoint.NearEqual(allPoints.LastPoint))
      {
        allPoints.Points.Remove(allPoints.LastPoint);
        allPoints.Closed = true;
      }

      // return contour points
      return allPoints == null ? null : curViewMan2D.ViewManCtoWC(allPoints);
    }

    private Filled2DProperties GetProperties2D()
    {
      // copy BaseProperties filled-2D class
      var arc = objectToContour as BaseArc;
      if (arc != null)
        return arc.Props2D;
      var poly = objectToContour as BasePoly;
      if (poly != null)
        return poly.Props2D;

      // default is BasePoly properties since there are not specific properties with only 'Filled-2D'
      return Application.BaseProps.FindBaseProperties(typeof (BasePoly)) as Filled2DProperties;
    }

    /// <summary>
    /// Takes the first object in list with an end near pnt1 or pnt2, moves that end to the object's
    /// other end, adds the object to result and removes it from list. Later checks use the updated
    /// points, so one object touching both ends can move both.
    /// </summary>
    private static bool FindNextObject(ref Vector3 pnt1, ref Vector3 pnt2, BaseObjectCollList list, BaseObjectCollList result, ViewMan2D viewMan2D)
    {
      // test all objects in list
      int oldCount = result.Count;
      foreach (BaseObject obj in list)
      {
        var arc = obj as BaseArc;
        if (arc != null)
        {
          Vector3 arcPnt1 = viewMan2D.WCtoViewManC(arc.StartPoint);
          Vector3 arcPnt2 = viewMan2D.WCtoViewManC(arc.EndPoint);
          bool same11 = pnt1.NearEqual(arcPnt1);
          bool same12 = pnt1.NearEqual(arcPnt2);
          bool same21 = pnt2.NearEqual(arcPnt1);
          bool same22 = pnt2.NearEqual(arcPnt2);
          if (same11)
            pnt1 = arcPnt2;
          if (same12)
            pnt1 = arcPnt1;
          if (same21)
            pnt2 = arcPnt2;
          if (same22)
            pnt2 = arcPnt1;
          if (!(same11 || same12 || same21 || same22))
            continue;

          result.Add(arc);
          break;
        }

        var line = obj as BaseLine;
        if (line != null)
        {
          Vector3 linePnt1 = viewMan2D.WCtoViewManC(line.StartPoint);
          Vector3 linePnt2 = viewMan2D.WCtoViewManC(line.EndPoint);
          bool same11 = pnt1.NearEqual(linePnt1);
          bool same12 = pnt1.NearEqual(linePnt2);
          bool same21 = pnt2.NearEqual(linePnt1);
          bool same22 = pnt2.NearEqual(linePnt2);
          if (same11)
            pnt1 = linePnt2;
          if (same12)
            pnt1 = linePnt1;
          if (same21)
            pnt2 = linePnt2;
          if (same22)
            pnt2 = linePnt1;
          if (!(same11 || same12 || same21 || same22))
            continue;

          result.Add(line);
          break;
        }

        var poly = obj as BasePoly;
        if (poly != null)
        {
          Vector3 polyPnt1 = viewMan2D.WCtoViewManC(poly.Polygon.FirstPoint);
          Vector3 polyPnt2 = viewMan2D.WCtoViewManC(poly.Polygon.LastPoint);
          bool same11 = pnt1.NearEqual(polyPnt1);
          bool same12 = pnt1.NearEqual(polyPnt2);
          bool same21 = pnt2.NearEqual(polyPnt1);
          bool same22 = pnt2.NearEqual(polyPnt2);
          if (same11)
            pnt1 = polyPnt2;
          if (same12)
            pnt1 = polyPnt1;
          if (same21)
            pnt2 = polyPnt2;
          if (same22)
            pnt2 = polyPnt1;
          if (!(same11 || same12 || same21 || same22))
            continue;

          result.Add(poly);
          break;
        }
      }

      // found an object?
      if (result.Count > oldCount)
      {
        // The object is removed after the loop, because removing it during the foreach would
        // change the list being enumerated.
        list.Remove(result[result.Count - 1]);
        return true;
      }

      return false;
    }

    /// <summary>
    /// Replaces the source and its joined objects with one new polyline. Shows a message and
    /// changes nothing if no contour can be built.
    /// </summary>
    internal void SaveNewObject()
    {
      // sanity checks
      if (objectToContour == null || objectToContour.Foil == null)
        return;

      // init data
      foil = objectToContour.Foil;

      // create contour and n objects that were composing the contour
      var contourObjects = new BaseObjectCollList(8);
      Poly3 contourPoints = CreateContour(contourObjects);
      if (contourPoints == null || contourObjects.Count == 0)
      {
        MessageBox.Show(
          ResourceHelper.GetString("msgCreateContourFailed"),
          ResourceHelper.GetString("strToolCreateContour"),
          MessageBoxButtons.OK,
          MessageBoxIcon.Information);
        return;
      }
      // The source is added only now, so it is deleted with the pieces but not searched by
      // CreateContour.
      contourObjects.Add(objectToContour);

      // disable all view-mans during transaction
      bool wasDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.HiddenViewMan); // avoids refreshing old object position (not removed by default since it does that itself via Collection events)
      try
      {
        // two steps
        var totalText = ResourceHelper.GetString("strToolCreateContour");
        var stepText = ResourceHelper.GetString("strToolStep");
        // In "1//2" the braces are not special, so the text shows the two slashes as they stand.
        var firstStepText = string.Format("{0} ({1} 1//2)", totalText, stepText);

        // first delete objects
        document.DocUndoManager.OpenEntry(UndoManager.UndoType.Normal, firstStepText, null);
        {
          foreach (BaseObject obj in contourObjects)
            document.Remove(obj, Document.UndoMode.Permanent); // remove permanently into the same undo-redo entry, else the restoring does not work correctly
        }
        document.DocUndoManager.CloseEntry();

        // then insert new created contour-line
        document.DocUndoManager.OpenEntry(UndoManager.UndoType.FreezeRedo, string.Format("{0} ({1} 2//2)", totalText, stepText), null);
        // create new polyline
        var props2d = GetProperties2D();
        // Properties come from the source arc or polyline, or from the BasePoly defaults when the
        // source is a line.
        var poly = new BasePoly(document, objectToContour.IsViewSpecific, contourPoints, props2d, false, true);
        {
          // insert object into document
          if (objectToContour.IsViewSpecific)
            document.InsertExclusively(poly, currentViewMap, undoText);
          else
            document.Insert(poly, Foil, undoText);
        }
        document.DocUndoManager.CloseEntry();

        // select object 
        document.SelectObject(poly, true);
      }
      finally
      {
        // enable view-mans again
        if (wasDisabled)
          document.EnableAllViewMans(true);
      }
    }

    #endregion

    #region Private data

    private BaseObject objectToContour;

    private ViewMan2D viewMan2d;

    #endregion
  }
}
