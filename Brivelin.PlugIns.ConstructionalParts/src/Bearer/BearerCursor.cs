/*
 * Builds and draws a live preview box for a bearer being placed, running from the tool's start
 * point to the current pointer position. Draw fills the inherited Lines3D with six outline quads
 * for the plan view, and Draw3D builds a solid with the same six faces through
 * CreateSolid3DGeometry and stores it as Cursor3D. Both methods first shift the picked line by
 * half the wall thickness in Left or Right mode. Draw3D remembers the start and end points of the
 * last solid it built, and skips the rebuild while both stay the same.
 */
using System;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Elements;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Visu;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Wall;

namespace Brivelin.PlugIns.ConstructionalParts.Bearer
{
    /// <summary>
    /// Does nothing until the BearerTool holds at least one point (Count &gt; 0), because every
    /// preview is measured from tool.StartPoint.
    /// </summary>
    public class BearerCursor : Cursor
    {
        #region Private Vars
        /// <summary>
        /// Start point of the solid currently in Cursor3D. It is null until Draw3D first builds one
        /// and is compared with the tool's start point on later calls.
        /// </summary>
        private Vector3 _point;
        /// <summary>
        /// End point of the solid currently in Cursor3D, paired with _point for the same
        /// comparison.
        /// </summary>
        private Vector3 _endPoint;
        /// <summary>
        /// Identifier for this cursor instance, given to each geometry node that
        /// CreateSolid3DGeometry creates.
        /// </summary>
        private Guid Guid;
        #endregion

        #region Constructors
        /// <summary>
        /// Both cached points begin as null, so the first Draw3D call always builds the solid.
        /// </summary>
        public BearerCursor(Tool Tool) : base(Tool)
        {
            _point = null;
            _endPoint = null;
            Guid = System.Guid.NewGuid();
        }
        #endregion

        #region Public Methods
        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            if (Tool is BearerTool tool && tool.Count > 0)
            {
                Vector3 v0 = new Vector3(tool.StartPoint);
                Vector3 v1 = new Vector3(point);

                Vector2 p0 = new Vector2(v0);
                Vector2 p1 = new Vector2(v1);

                // Half the thickness, because the box extends this far on each side of its axis; a
                // thickness of 0.24 gives 0.12 per side.
                double thickness = tool.WallProps.Thickness / 2;
                double startLevel = tool.Story.Level;
                // For a SuperWall the box sits below the story: its base is the story's bottom
                // level at the start point minus the wall height, so the box top reaches that
                // level.
                if (tool.WallProps.WallType == WallType.SuperWall)
                {
                    startLevel = tool.Story.LevelAtPos(p0, StoryLevelType.Bottom, false) - tool.WallProps.Height;
                }

                double wallHeight = tool.WallProps.Height;

                // Start and end must differ, or the direction below could not be normalised. This
                // return comes before Lines3D.Clear, so the lines built on the previous call stay
                // in place.
                if (v0.NearEqual(v1)) { return; }

                Vector2 l0, l1, dir;

                //2D Plan
                switch (tool.Mode)
                {
                    // In Axis mode the picked line is the centre of the box.
                    case WallTool.InputMode.Axis:
                        break;
                    // The picked line is moved half a thickness along the perpendicular given by
                    // PerpendicularedRight. With a thickness of 0.24, the axis moves 0.12 and the
                    // box spans 0.24, so the picked line becomes one long face instead of the
                    // centre.
                    case WallTool.InputMode.Left:
                        dir = p1.Subtracted(p0).Normalized();
                        Vector2 leftOffsetDir = dir.PerpendicularedRight();
                        p0.AddToPoint(thickness, leftOffsetDir);
                        p1.AddToPoint(thickness, leftOffsetDir);
                        break;
                    // Same as Left but along the opposite perpendicular, so the box lies on the
                    // other side of the picked line.
                    case WallTool.InputMode.Right:
                        dir = p1.Subtracted(p0).Normalized();
                        Vector2 rightOffsetDir = dir.Perpendiculared();
                        p0.AddToPoint(thickness, rightOffsetDir);
                        p1.AddToPoint(thickness, rightOffsetDir);
                        break;
                    
                }

                v0.x = p0.x;
                v0.y = p0.y;
                v1.x = p1.x;
                v1.y = p1.y;

                Vector2 normal = new Vector2();

                // The direction is taken again from the shifted points. Since the shift is
                // perpendicular to it, the direction matches the unshifted one.
                Vector2 l = p1.SubtractNormalized(p0);
                l0 = l.Perpendiculared();
                l1 = l.PerpendicularedRight();

                Vector2 p0Side0 = new Vector2(p0.AddedToPoint(thickness, l0));
                Vector2 p0Side1 = new Vector2(p0.AddedToPoint(thickness, l1));
                Vector2 p1Side0 = new Vector2(p1.AddedToPoint(thickness, l0));
                Vector2 p1Side1 = new Vector2(p1.AddedToPoint(thickness, l1));

                // Lines from the previous pointer position are removed before the six quads are
                // added, so only the current box is shown.
                Lines3D.Clear();
                Poly3 wallPoly = new  Poly3();
                // The quads follow the same order as the faces in CreateSolid3DGeometry: start
                // cap, side-1 long face, end cap, side-0 long face, bottom, top.
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel));
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel));
                Lines3DAddPoly(wallPoly);

                wallPoly = new Poly3();
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel));
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel));
                
                Lines3DAddPoly(wallPoly);
                wallPoly = new Poly3();
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel));
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel));
                
                Lines3DAddPoly(wallPoly);
                wallPoly = new Poly3();
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel));
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel));

                
                Lines3DAddPoly(wallPoly);
                wallPoly = new Poly3();
                // Bottom quad, every corner at startLevel.
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel));
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel));
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel));
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel));

                
                Lines3DAddPoly(wallPoly);
                wallPoly = new Poly3();
                // Top quad at startLevel plus wallHeight.
                wallPoly.Points.Add(new Vector3(p0Side1.x, p0Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side1.x, p1Side1.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p1Side0.x, p1Side0.y, startLevel + wallHeight));
                wallPoly.Points.Add(new Vector3(p0Side0.x, p0Side0.y, startLevel + wallHeight));
                
                Lines3DAddPoly(wallPoly);

                // The quads already hold absolute coordinates, and the base call receives a zero
                // vector as its point.
                base.Draw(graphics, viewMap, new Vector3());
            }
        }

        
        /// <summary>
        /// Rebuilds the solid only when the start or end point has moved. Otherwise it repositions
        /// the existing Cursor3D, which keeps the scene node and its faces from being rebuilt on
        /// every call.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (Tool is BearerTool tool && tool.Count > 0)
            {
                Vector2 p0 = new Vector2(tool.StartPoint);
                Vector2 p1 = new Vector2(point);

                Vector3 v0 = tool.StartPoint;
                Vector3 v1 = point;

                // Check if acceleratorframe is valid
                if (Cursor3D != null && _point != null && _endPoint != null && _point.NearEqual(v0) && _endPoint.NearEqual(v1))
                {
                    // Cached path. Only the two points are compared with the last build, so the
                    // existing solid is drawn again at its current world position with z replaced.
                    Vector3 rv = Cursor3D.GetWorldPosition();
                    rv.z = point.z;

                    // SuperWall uses the same base level rule as Draw, taken at the unshifted
                    // start point.
                    if (tool.WallProps.WallType == WallType.SuperWall)
                    {
                        rv.z = tool.Story.LevelAtPos(p0, StoryLevelType.Bottom, false) - tool.WallProps.Height;
                    }

                    base.Draw3D(viewMap, rv);
                    return;
                }

                // Each mode passes shifted or unshifted points with the pointer's z.
                // CreateSolid3DGeometry uses only their x and y values.
                switch (tool.Mode)
                {
                    case WallTool.InputMode.Axis:
                        CreateSolid3DGeometry(tool, new Vector3(p0.x, p0.y, point.z), new Vector3(p1.x, p1.y, point.z));
                        break;
                    case WallTool.InputMode.Left:
                        Vector2 offsetDir = p1.Subtracted(p0).Normalized().PerpendicularedRight();
                        p0.AddToPoint(tool.WallProps.Thickness / 2, offsetDir);
                        p1.AddToPoint(tool.WallProps.Thickness / 2, offsetDir);
                        CreateSolid3DGeometry(tool, new Vector3(p0.x, p0.y, point.z), new Vector3(p1.x, p1.y, point.z));
                        break;
                    case WallTool.InputMode.Right:
                        Vector2 offsetDir1 = p1.Subtracted(p0).Normalized().Perpendiculared();
                        p0.AddToPoint(tool.WallProps.Thickness / 2, offsetDir1);
                        p1.AddToPoint(tool.WallProps.Thickness / 2, offsetDir1);
                        CreateSolid3DGeometry(tool, new Vector3(p0.x, p0.y, point.z), new Vector3(p1.x, p1.y, point.z));
                        break;
                    
                }

                
                if (Cursor3D != null) // reference cursor for acceleration
                {
                    // These points are recorded only once a solid exists. When
                    // CreateSolid3DGeometry cleared Cursor3D because the points coincided, this
                    // block is skipped and the next call tries to build again.
                    _point = tool.StartPoint;
                    _endPoint = point;
                    Vector3 rv = Cursor3D.GetWorldPosition();
                    rv.z = point.z;

                    if (tool.WallProps.WallType == WallType.SuperWall)
                    {
                        rv.z = tool.Story.LevelAtPos(p0, StoryLevelType.Bottom, false) - tool.WallProps.Height;
                    }

                    base.Draw3D(viewMap, rv);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Outline in plan
        /// </summary>
        private void DrawOutline(GdiXorDrawing xorDrawing, IViewMapGeo viewMap, BearerTool tool, Vector2 p0, Vector2 p1)
        {
            // Draws the same rectangle as the plan footprint in Draw, but in device pixels through
            // XOR drawing. Each corner is converted with WCtoDC before its edge is drawn.
            double thickness = tool.WallProps.Thickness / 2;

            Vector2 direction = p1.SubtractNormalized(p0);
            Vector2 offsetDir0 = direction.Perpendiculared();
            Vector2 offsetDir1 = direction.PerpendicularedRight();

            // The corners are visited in order p0 side 0, p1 side 0, p1 side 1, p0 side 1, and
            // back to the first, which gives four connected edges.
            Vector2 p0Side0 = p0.AddedToPoint(thickness, offsetDir0);
            Vector2 corner = p1.AddedToPoint(thickness, offsetDir0);

            System.Drawing.Point start = ((IViewMap)viewMap).WCtoDC(new Vector3(p0Side0));
            System.Drawing.Point end = ((IViewMap)viewMap).WCtoDC(new Vector3(corner));
            xorDrawing.DrawLine(start, end);

            // The start and end variables swap roles from edge to edge, so each new edge begins
            // where the last one ended.
            corner = p1.AddedToPoint(thickness, offsetDir1);
            start = ((IViewMap)viewMap).WCtoDC(new Vector3(corner));
            xorDrawing.DrawLine(end, start);

            corner = p0.AddedToPoint(thickness, offsetDir1);
            end = ((IViewMap)viewMap).WCtoDC(new Vector3(corner));
            xorDrawing.DrawLine(start, end);

            // The first corner is converted again to close the loop.
            start = ((IViewMap)viewMap).WCtoDC(new Vector3(p0Side0));
            xorDrawing.DrawLine(end, start);
        }

        /// <summary>
        /// Building Solid
        /// </summary>
        private void CreateSolid3DGeometry(BearerTool tool, Vector3 v0, Vector3 v1)
        {
            // The base level is always the story level; the z values of v0 and v1 do not set the
            // height of the box.
            double thickness = tool.WallProps.Thickness / 2;
            double startLevel = tool.Story.Level;

            double wallHeight = tool.WallProps.Height;

            IGeometryNode cursorGeometry;
            // A new node is created only when no cursor exists yet. Otherwise the current node's
            // faces are cleared and refilled, so the same scene node is reused.
            if (Cursor3D == null)
            {
                cursorGeometry = SceneManager.CreateGeometryNode();
                cursorGeometry.GUID = Guid;
            }
            else
            { 
                // When Cursor3D is not a geometry node, the method returns and leaves Cursor3D as
                // it was.
                cursorGeometry = Cursor3D as IGeometryNode;

                if (cursorGeometry == null)
                {
                    return;
                }

                cursorGeometry.ClearGeometry();
            }

            // Coinciding points give no direction. Cursor3D is cleared here, which also drops a
            // node created just above, and Draw3D then skips its final draw.
            if (v0.NearEqual(v1)) // avoid division by zero
            {
                Cursor3D = null;
                return;
            }

            // Every vertex below receives the components of this zero vector as its last two
            // arguments.
            Vector2 normal = new Vector2();
            Vector2 p0 = new Vector2(v0);
            Vector2 p1 = new Vector2(v1);

            // Corners lie half a thickness on each side of the axis. With axis (0,0)–(4,0) and
            // thickness 0.24, they sit 0.12 off the axis line at x = 0 and x = 4.
            Vector2 direction = p1.SubtractNormalized(p0);
            Vector2 offsetDir0 = direction.Perpendiculared();
            Vector2 offsetDir1 = direction.PerpendicularedRight();

            Vector2 p0Side0 = new Vector2(p0.AddedToPoint(thickness, offsetDir0));
            Vector2 p0Side1 = new Vector2(p0.AddedToPoint(thickness, offsetDir1));
            Vector2 p1Side0 = new Vector2(p1.AddedToPoint(thickness, offsetDir0));
            Vector2 p1Side1 = new Vector2(p1.AddedToPoint(thickness, offsetDir1));

            //Side position
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel, normal.x, normal.y);        // Vertex 0 (Face 0)
            // Each face is four AddVertex calls followed by AddFace, which closes them into one
            // quad. The vertices of one face must be added before its AddFace call.
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 1 (Face 0)
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 2 (Face 0)
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel, normal.x, normal.y);        // Vertex 3 (Face 0)
            cursorGeometry.AddFace();                                                           // Face 0

            // Long face along side 1, from the end back to the start.
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel, normal.x, normal.y);        // Vertex 0 (Face 1)
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 1 (Face 1)
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 2 (Face 1)
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel, normal.x, normal.y);        // Vertex 3 (Face 1)
            cursorGeometry.AddFace();                                                           // Face 1

            // End cap at p1, the counterpart of face 0.
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel, normal.x, normal.y);        // Vertex 0 (Face 2)
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 1 (Face 2)
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 2 (Face 2)
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel, normal.x, normal.y);        // Vertex 3 (Face 2)
            cursorGeometry.AddFace();                                                           // Face 2

            // Long face along side 0, from the start to the end.
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel, normal.x, normal.y);        // Vertex 0 (Face 3)
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 1 (Face 3)
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 2 (Face 3)
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel, normal.x, normal.y);        // Vertex 3 (Face 3)
            cursorGeometry.AddFace();                                                           // Face 3

            // Bottom face at startLevel.
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel, normal.x, normal.y);        // Vertex 0 (Face 4)
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel, normal.x, normal.y);        // Vertex 1 (Face 4)
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel, normal.x, normal.y);        // Vertex 2 (Face 4)
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel, normal.x, normal.y);        // Vertex 3 (Face 4)
            cursorGeometry.AddFace();                                                           // Face 4

            // Top face, visiting the side-1 corners first, the reverse of the bottom face.
            cursorGeometry.AddVertex(p0Side1.x, p0Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 0 (Face 5)
            cursorGeometry.AddVertex(p1Side1.x, p1Side1.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 1 (Face 5)
            cursorGeometry.AddVertex(p1Side0.x, p1Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 2 (Face 5)
            cursorGeometry.AddVertex(p0Side0.x, p0Side0.y, startLevel + wallHeight, normal.x, normal.y);        // Vertex 3 (Face 5)
            cursorGeometry.AddFace();              


            // A newly created node becomes the cursor here, so later calls take the reuse branch.
            Cursor3D = (ISceneNode)cursorGeometry;
        }
        #endregion
        
    }
}
