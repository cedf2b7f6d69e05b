/*
 * Previews a trim on the tool's current view-map, and only while ClipLine is set. The clip line is
 * stretched across the whole visible area and drawn in red with the XOR helper. The segments to be
 * added are drawn in green, then the segments to be removed in red. Callers set ClipLine and fill
 * SegmentsToAdd and SegmentsToDel before the cursor is redrawn.
 */
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  public class CursorTrimLines : Cursor
  {
    public CursorTrimLines(Tool tool) : base(tool) {}

    /// <summary>
    /// Draws the cursor.
    /// </summary>
    /// <param name="graphics">The target device-context.</param>
    /// <param name="viewMap">The current view-map.</param>
    /// <param name="point">The cursor-point [model].</param>
    public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
    {
      // call base-class method
      base.Draw(graphics, viewMap, point);

      // check if there is a something to draw
      if (clipLine != null && viewMap == tool.CurrentViewMap)
      {
        // draw the trim-line
        ViewMap2D map2d = viewMap as ViewMap2D;
        // Stretching the line needs a 2D view-map with a form to measure, so any other view-map
        // skips the preview.
        if (map2d == null || map2d.ViewForm == null)
          return;

        Rectangle area = map2d.ViewForm.ClientRectangle;
        Vector2 lt = map2d.DCtoViewManC(new Point(area.Left, area.Top));
        Vector2 br = map2d.DCtoViewManC(new Point(area.Right, area.Bottom));
        // dist is the diagonal of the client area in view-man units, for example 50 for corners at
        // (0,0) and (30,40). Running that far from p1 in both directions reaches past every
        // visible edge.
        double dist = lt.GetDistanceTo(br);

        Vector2 pnt1 = new Vector2(clipLine.p1);
        // This gives the unit direction from p1 to p2, which is used below to step along the line
        // both ways.
        Vector2 dir = new Vector2(clipLine.p2).SubtractNormalized(pnt1);
        Vector2 vec1 = pnt1.AddedToPoint(dist, dir);
        Vector2 vec2 = pnt1.AddedToPoint(dist, dir.Inverted());
        Point pt1 = map2d.ViewManCtoDC(vec1);
        Point pt2 = map2d.ViewManCtoDC(vec2);

        using (var selectedLine = new Cursor.GdiXorDrawing(graphics, 1, Cursor.GdiXorDrawing.RGB(0xFF, 0, 0)))
        {
          selectedLine.DrawLine(pt1, pt2);
        }

        if (segmentsToAdd.Count > 0)
        {
          lineWidth = 2;
          lineColor = Color.Green;

          // draw new lines
          DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, segmentsToAdd);
        }

        // Deleted segments are drawn after added ones, so red covers green wherever the two
        // overlap.
        if (segmentsToDel.Count > 0)
        {
          lineWidth = 2;
          lineColor = Color.Red;

          DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, segmentsToDel);
        }
      }
    }

    #region Public Properties

    public Line2 ClipLine
    {
      get { return clipLine; }
      set { clipLine = value; }
    }

    public Line2List SegmentsToAdd
    {
      get { return segmentsToAdd; }
    }

    public Line2List SegmentsToDel
    {
      get { return segmentsToDel; }
    }

    #endregion

    #region Private data

    private Line2 clipLine;

    private readonly Line2List segmentsToAdd = new Line2List(1);

    private readonly Line2List segmentsToDel = new Line2List(1);

    #endregion
  }
}
