using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath.Geo3D;


namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Cursor showing a rubber-band line from the first picked point plus a fixed-size XOR
	/// crosshair at the current position.
	/// </summary>
	public class TerrainFormDrainCursor : CyCore.Cursors.Cursor
	{
		public TerrainFormDrainCursor(CyCore.Tools.Tool Tool)
			: base(Tool)
		{
		}

		/// <summary>
		/// Draw the terrain specific tool crosshair cursor
		/// </summary>
		/// <param name="graphics">the graphics object to use when drawning crosshairs</param>
		/// <param name="viewMap">the current view transform object</param>
		/// <param name="point">the last point selected</param>
		public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			// get the DC position for the passed 3D position
			Point p3 = ((IViewMap)viewMap).WCtoDC(point);
			// if this tool is a ToolNPoints with at least one point picked
			var toolNPoints = Tool as ToolNPoints;
			// The rubber-band line is drawn only once a first point exists; before that only the
			// crosshair shows.
			if (toolNPoints != null && toolNPoints.Points.Count > 0)
			{
				// clear the existing cursor 3D lines
				Lines3D.Clear();
				// add a line from the first picked point to the current position
				Lines3DAddLine(new Line3(toolNPoints.Points[0], point));
				// draw the 3D crosshairs
				base.Draw(graphics, viewMap, new Vector3());
			}

			// now the terrain form drain specific cursor

			// create the 2D 20x20 pixel cross-hair to mark the exact point location
			using (GdiXorDrawing tool_xor_drawing = new GdiXorDrawing(graphics))
			{
				// Arms reach 10 pixels each way, giving a 20x20 pixel cross; XOR drawing lets a
				// second draw erase it.
				Point pt1 = new Point(p3.X, p3.Y - 10);
				Point pt2 = new Point(p3.X, p3.Y + 10);
				tool_xor_drawing.DrawLine(pt1, pt2);
				pt1.X = p3.X - 10; pt1.Y = p3.Y;
				pt2.X = p3.X + 10; pt2.Y = p3.Y;
				tool_xor_drawing.DrawLine(pt1, pt2);
			}
		}

	}
}
