/*
 * Draws a red, two-pixel-wide preview of the segments a split will delete, on the tool's start
 * view-map only. Callers fill SegmentsToDel and set CurrentSegment. Draw then adds CurrentSegment
 * to the list for a moment, so one DrawViewManLines2D call renders both, and removes it again
 * afterwards.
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
  public class CursorSplitLines : Cursor
  {
    public CursorSplitLines(Tool tool) : base(tool) { }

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

      // Other view-maps get only the base cursor, so the preview appears only in the view where
      // the tool began.
      if (viewMap == tool.StartViewMap)
      {
        if (segmentsToDel.Count > 0 || currentSegment != null)
        {
          lineWidth = 2;
          lineColor = Color.Red;

          // The segment is added only for this drawing call and is taken out again below, so
          // SegmentsToDel keeps just the entries the caller added.
          if (currentSegment != null)
            segmentsToDel.Add(currentSegment);

          // draw lines
          DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, segmentsToDel);

          if (currentSegment != null)
            segmentsToDel.Remove(currentSegment);
        }
      }
    }

    #region Public Properties

    public Line2 CurrentSegment
    {
      get { return currentSegment; }
      set { currentSegment = value; }
    }

    public Line2List SegmentsToDel
    {
      get { return segmentsToDel; }
    }

    #endregion

    #region Private data

    private Line2 currentSegment;

    private readonly Line2List segmentsToDel = new Line2List(1);

    #endregion
  }
}
