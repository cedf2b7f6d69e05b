using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  /// <summary>
  /// Preview cursor for trimming against two lines: green segments to add, red segments to remove.
  /// </summary>
  public class CursorTrimTwoLines : Cursor
  {
    public CursorTrimTwoLines(Tool tool) : base(tool) { }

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
      if (viewMap == tool.CurrentViewMap)
      {
        // Each list sets its own width and color because the draw call reads the shared cursor
        // fields.
        if (segmentsToAdd.Count > 0)
        {
          lineWidth = 2;
          lineColor = Color.Green;

          // draw new lines
          DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, segmentsToAdd);
        }

        if (segmentsToDel.Count > 0)
        {
          lineWidth = 2;
          lineColor = Color.Red;

          DrawViewManLines2D(graphics, viewMap, Vector3.zeroVector, segmentsToDel);
        }
      }
    }

    #region Public Properties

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

    private readonly Line2List segmentsToAdd = new Line2List(1);

    private readonly Line2List segmentsToDel = new Line2List(1);

    #endregion
  }
}
