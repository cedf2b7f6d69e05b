/*
 * Previews a straight strip foundation while its second point is being picked, both in the 2D view
 * and in the 3D scene. Both paths start from the tool's start point and the current pointer
 * position. When the input mode is Left or Right they shift both points sideways by half the strip
 * thickness, then build a box whose vertical extent comes from the story and strip properties.
 * Draw fills the base cursor's Lines3D with six outline quadrilaterals, while Draw3D builds a
 * solid geometry node through Draw3DLines and keeps it in Cursor3D. Draw3D caches the last start
 * and end points, so that while they stay the same only the node's height is updated and its faces
 * are not rebuilt.
 */
using System;
using System.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Foundation;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.ConstructionalParts.Wall;
using Brivelin.PlugIns.VisuMan;

namespace Brivelin.PlugIns.ConstructionalParts.Foundation
{
    public class FoundationCursor : Cursor
    {
        /// <summary>
        /// Start and end points from the last Draw3D call that left a geometry node, compared with
        /// NearEqual to decide whether the faces can be reused. Both stay null until such a call
        /// happens.
        /// </summary>
        private Vector3 _lastStart = null;
        private Vector3 _lastEnd = null;
        /// <summary>
        /// Assigned to the geometry node when it is first created, so every node this cursor
        /// creates carries the same GUID.
        /// </summary>
        private Guid _id = Guid.NewGuid();

        public FoundationCursor(Tool Tool) : base(Tool)
        {
        }

        /// <summary>
        /// Draws the strip footprint as a closed rectangle in device coordinates. Each endpoint is
        /// moved half the thickness to each side, giving four corners. Four lines then run along
        /// one side, across the end, back along the other side and across the start. For start
        /// (0,0), end (4,0) and thickness 0.3 the corners are (0,±0.15) and (4,±0.15).
        /// </summary>
        private void Draw2DLines(GdiXorDrawing gd, IViewMapGeo viewMap, FoundationToolStripes tool, 
                                  Vector2 start, Vector2 end)
        {
            var bDir = end.SubtractNormalized(start);
            var rightDir = bDir.Perpendiculared();
            var leftDir = bDir.PerpendicularedRight();

            Point one, two;

            var wallP1 = start.AddedToPoint(tool.WallProps.Thickness / 2, rightDir);
            var wallP2 = end.AddedToPoint(tool.WallProps.Thickness / 2, rightDir);

            one = (viewMap as IViewMap).WCtoDC(new Vector3(wallP1));
            two = (viewMap as IViewMap).WCtoDC(new Vector3(wallP2));

            gd.DrawLine(one, two);

            // wallP2 is reused for the opposite corner at the end; "two" still holds the first
            // side's end corner, so this line draws the end cap.
            wallP2 = end.AddedToPoint(tool.WallProps.Thickness / 2, leftDir);
            one = (viewMap as IViewMap).WCtoDC(new Vector3(wallP2));

            gd.DrawLine(two, one);

            wallP2 = start.AddedToPoint(tool.WallProps.Thickness / 2, leftDir);
            two = (viewMap as IViewMap).WCtoDC(new Vector3(wallP2));

            gd.DrawLine(one, two);

            // wallP1 is converted again because "one" was overwritten; this closes the rectangle
            // at the start corner.
            one = (viewMap as IViewMap).WCtoDC(new Vector3(wallP1));
            gd.DrawLine(two, one);
        }

        /// <summary>
        /// Builds a six-faced box for the strip into the cursor's 3D geometry node, reusing the
        /// existing node when there is one. Only the x and y of start and end are used for the
        /// corners, which are computed as in Draw2DLines. The vertical extent comes from the story
        /// and the strip properties.
        /// </summary>
        private void Draw3DLines(FoundationToolStripes tool, Vector3 start, Vector3 end)
        {
            var bStripProps = tool.WallProps as BaseStripFoundationProperties;

            // The box top sits at the story's Level plus its Height, and the box hangs down by the
            // strip height. With Level 0, story Height 3 and strip Height 0.5, the box spans 2.5
            // to 3.0.
            var level = ((AECModelNode) tool.Story).Level + tool.Story.Height - bStripProps.Height;
            var height = bStripProps.Height;

            IGeometryNode geo;
            // A new node gets the cursor's GUID. An existing node is cleared so that the new faces
            // replace the old ones instead of adding to them. If Cursor3D holds something that is
            // not a geometry node, nothing is drawn.
            if (Cursor3D == null)
            {
                geo = SceneManager.CreateGeometryNode();
                geo.GUID = _id;
            }
            else
            {
                geo = Cursor3D as IGeometryNode;
                if (geo == null)
                    return;
                geo.ClearGeometry();
            }

            // A zero-length strip has no direction to offset along, so the cursor drops its 3D
            // geometry instead of building a flat box. This check comes after the node is fetched,
            // so a node created just above is discarded.
            if (start.NearEqual(end))
            {
                Cursor3D = null;
                return;
            }

            var dir = new Vector2();
            var v0 = new Vector2(start);
            var v1 = new Vector2(end);

            var perpDir = v1.SubtractNormalized(v0);
            var rightDir = perpDir.Perpendiculared();
            var leftDir = perpDir.PerpendicularedRight();

            var wallStart1 = v0.AddedToPoint(tool.WallProps.Thickness / 2, rightDir);
            var wallStart2 = v0.AddedToPoint(tool.WallProps.Thickness / 2, leftDir);

            var wallEnd1 = v1.AddedToPoint(tool.WallProps.Thickness / 2, rightDir);
            var wallEnd2 = v1.AddedToPoint(tool.WallProps.Thickness / 2, leftDir);

            // Faces are added in this order: start cap, the side through the second corners, end
            // cap, the side through the first corners, bottom at level, and top at level plus
            // height. Each face is four vertices followed by AddFace.
            geo.AddVertex(wallStart2.x, wallStart2.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallStart2.x, wallStart2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallStart1.x, wallStart1.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallStart1.x, wallStart1.y, level,
                dir.x, dir.y);
            geo.AddFace();

            geo.AddVertex(wallEnd2.x, wallEnd2.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallEnd2.x, wallEnd2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallStart2.x, wallStart2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallStart2.x, wallStart2.y, level,
                dir.x, dir.y);
            geo.AddFace();

            geo.AddVertex(wallEnd1.x, wallEnd1.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallEnd1.x, wallEnd1.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd2.x, wallEnd2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd2.x, wallEnd2.y, level,
                dir.x, dir.y);
            geo.AddFace();

            geo.AddVertex(wallStart1.x, wallStart1.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallStart1.x, wallStart1.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd1.x, wallEnd1.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd1.x, wallEnd1.y, level,
                dir.x, dir.y);
            geo.AddFace();

            geo.AddVertex(wallStart2.x, wallStart2.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallStart1.x, wallStart1.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallEnd1.x, wallEnd1.y, level,
                dir.x, dir.y);
            geo.AddVertex(wallEnd2.x, wallEnd2.y, level,
                dir.x, dir.y);
            geo.AddFace();

            geo.AddVertex(wallStart2.x, wallStart2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd2.x, wallEnd2.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallEnd1.x, wallEnd1.y, level + height,
                dir.x, dir.y);
            geo.AddVertex(wallStart1.x, wallStart1.y, level + height,
                dir.x, dir.y);
            geo.AddFace();

            Cursor3D = geo;
        }

        /// <summary>
        /// Builds the 2D preview as six outline quadrilaterals in Lines3D and leaves the drawing to
        /// the base cursor. Nothing is drawn until the tool holds at least one point, or while the
        /// pointer is on the start point.
        /// </summary>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            var t = Tool as FoundationToolStripes;
            if (t != null && t.Count > 0)
            {
                var start = new Vector3(t.StartPoint);
                var end = new Vector3(point);

                var start2D = new Vector2(start);
                var end2D = new Vector2(end);

                var hThick = t.WallProps.Thickness/2;
                // Same vertical placement as in Draw3DLines, but read from WallProps directly
                // rather than through the strip properties cast.
                var level = ((AECModelNode) t.Story).Level + t.Story.Height - t.WallProps.Height;

                var height = t.WallProps.Height;

                if (start.NearEqual(end))
                    return;

                // In Axis mode the picked line is the strip's centre line. In Left and Right modes
                // both endpoints move half a thickness sideways, so the picked line becomes one
                // long edge of the strip.
                switch (t.InputType)
                {
                    case WallTool.InputMode.Axis:
                    {
                        break;
                    }
                    case WallTool.InputMode.Left:
                    {
                        var perpDir = end2D.Subtracted(start2D).Normalized();
                        var leftDir = perpDir.PerpendicularedRight();

                        start2D.AddToPoint(hThick, leftDir);
                        end2D.AddToPoint(hThick, leftDir);

                        break;
                    }
                    case WallTool.InputMode.Right:
                    {
                        var perpDir = end2D.Subtracted(start2D).Normalized();
                        var rightDir = perpDir.Perpendiculared();

                        start2D.AddToPoint(hThick, rightDir);
                        end2D.AddToPoint(hThick, rightDir);

                        break;
                    }
                }
                start.x = start2D.x;
                start.y = start2D.y;
                end.x = end2D.x;
                end.y = end2D.y;

                // Direction and corners are recomputed from the shifted points. The shift is
                // perpendicular to the line, so the direction itself does not change.
                var perpDir2 = end2D.SubtractNormalized(start2D);
                var rightDir2 = perpDir2.Perpendiculared();
                var leftDir2 = perpDir2.PerpendicularedRight();

                var pWallStart1 = start2D.AddedToPoint(hThick, rightDir2);
                var pWallStart2 = start2D.AddedToPoint(hThick, leftDir2);

                var pWallEnd1 = end2D.AddedToPoint(hThick, rightDir2);
                var pWallEnd2 = end2D.AddedToPoint(hThick, leftDir2);

                // Cleared first so that outlines from the previous pointer position do not stay in
                // the preview.
                Lines3D.Clear();
                Poly3 currPoly;

                // ok, create lines between points Vec2D
                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level));
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level + height));
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level));
                Lines3DAddPoly(currPoly);

                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level));
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level));
                Lines3DAddPoly(currPoly);

                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level));
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level));
                Lines3DAddPoly(currPoly);

                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level));
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level));
                Lines3DAddPoly(currPoly);

                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level));
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level));
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level));
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level));
                Lines3DAddPoly(currPoly);

                // Top face. Together with the bottom and the four vertical faces, the outline
                // matches the faces that Draw3DLines builds.
                currPoly = new Poly3();
                currPoly.Points.Add(new Vector3(pWallStart2.x, pWallStart2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd2.x, pWallEnd2.y, level + height));
                currPoly.Points.Add(new Vector3(pWallEnd1.x, pWallEnd1.y, level + height));
                currPoly.Points.Add(new Vector3(pWallStart1.x, pWallStart1.y, level + height)); 
                Lines3DAddPoly(currPoly);

                // The outline already sits in Lines3D, so the base call receives a new Vector3
                // instead of the pointer point.
                base.Draw(graphics, viewMap, new Vector3());
            }
        }

        /// <summary>
        /// Shows the 3D preview, either moving the cached box or rebuilding it. As in Draw, nothing
        /// happens until the tool holds a start point.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var t = Tool as FoundationToolStripes;
            if (t != null && t.Count > 0)
            {
                var start = new Vector2(t.StartPoint);
                var end = new Vector2(point);

                var start3 = t.StartPoint;
                var end3 = point;

                // When start and end match the cached pair, the existing faces are still valid, so
                // only the node's height is recalculated and passed on. Example: point.z 0, strip
                // Height 0.5, strip Level 0 and StoryHeight 3 give a z of 2.5.
                if (Cursor3D != null && _lastStart != null && _lastEnd != null &&
                    _lastStart.NearEqual(start3) && _lastEnd.NearEqual(end3))
                {
                    var p = Cursor3D.GetWorldPosition();
                    var props = (t.WallProps as BaseStripFoundationProperties);
                    p.z = point.z - (props.Height) + props.Level + t.StoryHeight;

                    base.Draw3D(viewMap, p);
                }
                else 
                {
                    // The endpoints are shifted exactly as in Draw before the faces are rebuilt.
                    // The z passed to Draw3DLines only affects its zero-length check, not the
                    // vertex heights.
                    switch (t.InputType)
                    {
                        case WallTool.InputMode.Axis:
                        {
                            Draw3DLines(t, new Vector3(start.x, start.y, point.z + t.StoryHeight), new Vector3(end.x, end.y, point.z + t.StoryHeight));
                            break;
                        }
                        case WallTool.InputMode.Left:
                        {
                            var perpDir = end.Subtracted(start).Normalized();
                            var leftDir = perpDir.PerpendicularedRight();

                            start.AddToPoint(t.WallProps.Thickness / 2, leftDir);
                            end.AddToPoint(t.WallProps.Thickness / 2, leftDir);
                            Draw3DLines(t, new Vector3(start.x, start.y, point.z + t.StoryHeight), new Vector3(end.x, end.y, point.z + t.StoryHeight));

                            break;
                        }
                        case WallTool.InputMode.Right:
                        {
                            var perpDir = end.Subtracted(start).Normalized();
                            var rightDir = perpDir.Perpendiculared();

                            start.AddToPoint(t.WallProps.Thickness / 2, rightDir);
                            end.AddToPoint(t.WallProps.Thickness / 2, rightDir);
                            Draw3DLines(t, new Vector3(start.x, start.y, point.z + t.StoryHeight), new Vector3(end.x, end.y, point.z + t.StoryHeight));
                            break;
                        }
                    }

                    // last values
                    
                    if (Cursor3D != null)
                    {
                        _lastStart = t.StartPoint;
                        _lastEnd = point;

                        var position = Cursor3D.GetWorldPosition();

                        var props = (t.WallProps as BaseStripFoundationProperties);
                        position.z = point.z - (props.Height) + props.Level + t.StoryHeight;

                        base.Draw3D(viewMap, position);
                    }
                }
            }
        }
    }
}
