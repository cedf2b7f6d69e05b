namespace Brivelin.PlugIns.SolarPlants.Flat.Cursors
{
    using Brivelin.CyCore;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyUtil;
    using Brivelin.CyVisu;
    using Brivelin.PlugIns.SolarPlants.Flat.Tools;
    using System.Drawing;

    /// <summary>
    /// Represents a grid cursor.
    /// </summary>
    public class CursorGrid : Cursor
    {
        #region variables

        /// <summary>
        /// Base arrow length for the grid cursor, in world units.
        /// </summary>
        private const double ArrowLength = 2.0;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CursorGrid"/> class.
        /// </summary>
        /// <param name="tool">Tool.</param>
        public CursorGrid(Tool tool)
            : this(tool, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CursorGrid"/> class.
        /// </summary>
        /// <param name="tool">Tool. </param>
        /// <param name="show3D">True, if cursor should be shown in 3D views too. </param>
        public CursorGrid(Tool tool, bool show3D)
            : base(tool)
        {
            this.lineColor = Color.Green;
            this.lineWidth = 2;

            // Without show3D, all draw flags are cleared, so Draw3D only clears old geometry and
            // then returns.
            if (show3D)
            {
                this.CreateDefaultCursor3D();
            }
            else
            {
                this.drawFlags = CursorDrawingFlags.None;
            }
        }

        #endregion

        #region Overriden Methodes

        /// <summary>
        /// Draws the crosswire cursor in 2D.
        /// </summary>
        /// <param name="graphics">The graphics to draw on.</param>
        /// <param name="viewMap">The ViewMap.</param>
        /// <param name="point">the position where to draw the cursor.</param>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // While the grid tool is active, the cursor shows the grid axes as arrows from the
            // tool origin instead of a crosswire. The X arrow is 4 units (2.0 * 2.0) and the Y
            // arrow 2, so the longer arrow marks the X direction.
            if (Tool is ToolSetGrid setGrid)
            {
                this.Lines3D.Clear();
                Line3 line3 = new Line3(setGrid.Pos, setGrid.DirX, 2.0 * 2.0);
                this.Lines3DAddLines(this.CreateArrowLines(line3, setGrid.ReferencePlane.Normal));
                line3 = new Line3(setGrid.Pos, setGrid.DirY, 2.0);
                this.Lines3DAddLines(this.CreateArrowLines(line3, setGrid.ReferencePlane.Normal));
                // The arrow lines are built at the tool position, so the base draw gets the zero
                // vector instead of the mouse point.
                base.Draw(graphics, viewMap, Vector3.zeroVector);
            }
            else
            {
                // A 10-pixel crosswire is drawn each way around the device point. XOR drawing lets
                // a second identical draw erase it.
                Point devicePoint = viewMap.WCtoDC(point);
                using (GdiXorDrawing xorDrawing = new GdiXorDrawing(graphics, this.lineWidth, this.lineColor))
                {
                    Point armStart = new Point(devicePoint.X, devicePoint.Y - 10);
                    Point armEnd = new Point(devicePoint.X, devicePoint.Y + 10);
                    xorDrawing.DrawLine(armStart, armEnd);
                    armStart.X = devicePoint.X - 10;
                    armStart.Y = devicePoint.Y;
                    armEnd.X = devicePoint.X + 10;
                    armEnd.Y = devicePoint.Y;
                    xorDrawing.DrawLine(armStart, armEnd);
                }

                base.Draw(graphics, viewMap, point);
            }
        }

        /// <summary>
        /// Draws the wireframe cursor in 3D.
        /// </summary>
        /// <param name="viewMap">The ViewMap.</param>
        /// <param name="point">the position where to draw the cursor.</param>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            //catch invalid conditions in the calling method to avoid exceptions
            var viewMap3D = viewMap as Brivelin.CyCore.ViewMap3D;

            // Only 3D view maps can show this cursor; other views are ignored.
            if (viewMap3D == null)
            {
                return;
            }

            if (this.visuObject == null)
            {
                return;
            }

            // Old geometry is cleared before the flag check, so a disabled cursor leaves nothing
            // behind.
            this.visuObject.Lines3D.Clear();
            this.visuFaces.ClearGeometry();

            if (!FlagSet.AnyFlagsSet(this.drawFlags, CursorDrawingFlags.Cursor))
            {
                return;
            }

            if (Tool is ToolSetGrid setGrid)
            {
                // Six lines are expected, three per arrow. The loop draws the first three (the X
                // arrow) red and the next three (the Y arrow) green, so each arrow must produce
                // exactly three lines.
                var lineList = new Line3List(6);
                Line3 line3 = new Line3(setGrid.Pos, setGrid.DirX, 2.0 * 2.0);
                lineList.AddRange(this.CreateArrowLines(line3, setGrid.ReferencePlane.Normal));
                line3 = new Line3(setGrid.Pos, setGrid.DirY, 2.0);
                lineList.AddRange(this.CreateArrowLines(line3, setGrid.ReferencePlane.Normal));
                Color4 normalColor = new Color4(Color.Green);
                Color4 rotateColor = new Color4(Color.Red);

                for (int i = 0; i < lineList.Count / 2; ++i)
                {
                    this.DrawLine3D(lineList[i].p1, lineList[i].p2, rotateColor, false, true, false, 3);
                    this.DrawLine3D(lineList[i + 3].p1, lineList[i + 3].p2, normalColor, false, true, false, 3);
                }
            }
            else
            {
                this.DrawCrosswire3D(point, null);
            }

            // The visual object is added again on every call, after its geometry was rebuilt.
            viewMap3D.AddVisuObject(this.visuObject);
        }

        #endregion
    }
}
