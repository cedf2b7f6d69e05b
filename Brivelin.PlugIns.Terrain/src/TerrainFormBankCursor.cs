/*
 * Draws a tool cursor as a crosshair at the pointer position and, when the tool is a ToolNPoints
 * with picked points, a line from its first point to the pointer.
 */
using System.Drawing;

using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.Plugins.Terrain
{
  /// <summary>
  /// Class for a terrain form bank cursor.
  /// </summary>
  public class TerrainFormBankCursor : Cursor
  {
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="Tool">The Tool.</param>
    public TerrainFormBankCursor( Tool Tool )
      : base( Tool )
    {
    }

    #endregion

    #region Functions

    /// <summary>
    /// Draws the cursor.
    /// </summary>
    /// <param name="graphics">Graphics.</param>
    /// <param name="viewMap">View map.</param>
    /// <param name="point">Point to consider.</param>
    public override void Draw( Graphics graphics, IViewMapGeo viewMap, Vector3 point )
    {
      // Converts the world point to device pixels for the crosshair.
      Point pt = viewMap.WCtoDC( point );

      ToolNPoints tool = Tool as ToolNPoints;
      if ( tool != null && tool.Points.Count > 0 )
      {
        // Clears the old segment so only the current one is drawn.
        Lines3D.Clear();
        Lines3DAddLine( new Line3( tool.Points[ 0 ], point ));
        base.Draw( graphics, viewMap, new Vector3() );
      }


      // The using block disposes the drawing helper after both arms are drawn.
      using ( GdiXorDrawing gdi = new GdiXorDrawing(graphics ))
          {
            // Vertical arm, e.g. (100,50) gives (100,40) to (100,60).
            Point pt1 = new Point( pt.X, pt.Y - 10 );
            Point pt2 = new Point( pt.X, pt.Y + 10 );
            gdi.DrawLine( pt1, pt2 );

            // Reuses the points for the horizontal arm: (90,50) to (110,50).
            pt1.X = pt.X - 10;
            pt1.Y = pt.Y;
            pt2.X = pt.X + 10;
            pt2.Y = pt.Y;
            gdi.DrawLine( pt1, pt2 );
      }
    }

    #endregion
}
}
