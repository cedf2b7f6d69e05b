/*
 * Draws the preview for a wall being placed by a FacadeWallTool. Draw, the 2D path, works out both
 * ends from the tool's StartPoint and the cursor, in parallel mode projects the end onto the
 * tool's InputDirection, shifts the axis by half the wall thickness for Left or Right input,
 * stores the result in startPoint and endPoint and outlines a box of wall thickness and
 * StoryHeight. In parallel mode it also draws a red XOR guide line along the snap line before a
 * start point exists. Draw3D reuses the stored ends and has CreateGeometry build a two-sided
 * vertical quad up to the story top.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    using System;
    using System.Drawing;

    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyVisu.Public;
    using Brivelin.PlugIns.ConstructionalParts.Wall;

    public class FacadeWallCursor : Cursor
    {
        private Vector3 startPoint;
        private Vector3 endPoint;
        /// <summary>
        /// Fixed per cursor, so a scene node dropped for zero length is recreated under the same
        /// GUID.
        /// </summary>
        private readonly Guid facadeWallCursor3DNodeGuid;

        public FacadeWallCursor(Tool wallTool) : base(wallTool)
        {
            this.startPoint = null;
            this.endPoint = null;

            this.facadeWallCursor3DNodeGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Reuses the existing Cursor3D node after clearing it, or creates a new one; a Cursor3D of
        /// another node type makes the method stop without changes.
        /// </summary>
        private void CreateGeometry(FacadeWallTool facadeWallTool, Vector3 start, Vector3 end)
        {
            var baseHeight = start.z;
            // The quad always ends at the story top: StoryLevel 0, StoryHeight 3 and a base of 0.5
            // give a height of 2.5.
            var height = facadeWallTool.StoryLevel + facadeWallTool.StoryHeight - baseHeight;
            IGeometryNode geoNode;
            if (this.Cursor3D == null)
            {
                geoNode = SceneManager.CreateGeometryNode();
                geoNode.GUID = this.facadeWallCursor3DNodeGuid;
            }
            else
            {
                geoNode = this.Cursor3D as IGeometryNode;
                if (geoNode == null)
                {
                    return;
                }

                geoNode.ClearGeometry();
            }

            // Zero-length input drops Cursor3D, so Draw3D skips its base draw and the next call
            // builds a new node.
            if (start.NearEqual(end))
            {
                // show nothing
                this.Cursor3D = null;
                return;
            }

            var p0 = new Vector2();
            geoNode.AddVertex(start.x, start.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddFace();

            // Second face with reversed vertex order, so the wall plane has a face for each side.
            geoNode.AddVertex(end.x, end.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddFace();

            this.Cursor3D = geoNode;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            var facadeWallTool = this.Tool as FacadeWallTool;
            if (facadeWallTool != null)
            {
                // Parallel mode before any point or direction: preview the first snap line as a
                // guide, but only in the view where the tool started.
                if (facadeWallTool.Parallel && facadeWallTool.Count == 0 && facadeWallTool.InputDirection == null)
                {
                    var viewMap2d = viewMap as ViewMap2D;
                    if (viewMap2d?.ViewForm == null)
                    {
                        return;
                    }

                    var rect = viewMap2d.ViewForm.ClientRectangle;
                    var p1 = viewMap2d.DCtoViewManC(new Point(rect.Left, rect.Top));
                    var p2 = viewMap2d.DCtoViewManC(new Point(rect.Right, rect.Bottom));
                    // Diagonal of the visible area in view coordinates; stretching that far both
                    // ways from the snap point makes the guide cross the whole window.
                    var max = p1.GetDistanceTo(p2);

                    if (facadeWallTool.SnapInfo != null && facadeWallTool.SnapInfo.Count > 0 && facadeWallTool.SnapInfo[0].SnapLine != null && viewMap == facadeWallTool.StartViewMap)
                    {
                        // The guide passes through the snap line's p1 and runs in the direction of
                        // its p2.
                        var startPoint = new Vector2(facadeWallTool.SnapInfo[0].SnapLine.p1);
                        var sDir = new Vector2(facadeWallTool.SnapInfo[0].SnapLine.p2);

                        sDir = sDir.SubtractNormalized(startPoint);

                        var lineStart = startPoint.AddedToPoint(max, sDir);
                        var lineEnd = startPoint.AddedToPoint(max, sDir.Inverted());

                        var dcSPos = viewMap2d.ViewManCtoDC(lineStart);
                        var dcEPos = viewMap2d.ViewManCtoDC(lineEnd);

                        // XOR drawing, one pixel wide, in red.
                        using (GdiXorDrawing gdi = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
                        {
                            gdi.DrawLine(dcSPos, dcEPos);
                        }
                    }
                }

                // In parallel mode a set distance lets the preview go on with no counted input;
                // otherwise Count must be above zero.
                if (facadeWallTool.Parallel)
                {
                    if (facadeWallTool.Count <= 0 && !facadeWallTool.DistanceSet)
                    {
                        return;
                    }
                }
                else
                {
                    if (facadeWallTool.Count <= 0)
                    {
                        return;
                    }
                }

                var halfThickness = facadeWallTool.WallProps.Thickness / 2;
                var baseHeight = point.z;
                // The box is StoryHeight tall above the cursor's z, while the 3D quad ends at the
                // story top.
                var height = facadeWallTool.StoryHeight;
                // Without a StartPoint the ends stored by the previous call stay in place.
                if (facadeWallTool.StartPoint != null)
                {
                    this.startPoint = new Vector3(facadeWallTool.StartPoint);
                    this.endPoint = new Vector3(point);
                }

                // Get Endpoint by input direction
                if (facadeWallTool.Parallel && facadeWallTool.InputDirection != null)
                {
                    var viewMap2d = viewMap as ViewMap2D;
                    if (viewMap2d == null)
                    {
                        return;
                    }

                    var viewMan = viewMap2d.ViewMan2D;
                    // Distance set but no start point yet: draw the guide along SnapLine, mark
                    // where the cursor's line perpendicular to InputDirection meets it, and stop
                    // without a wall outline.
                    if (facadeWallTool.StartPoint == null && facadeWallTool.DistanceSet)
                    {
                        var rect = viewMap2d.ViewForm.ClientRectangle;
                        var p1 = viewMap2d.DCtoViewManC(new Point(rect.Left, rect.Top));
                        var p2 = viewMap2d.DCtoViewManC(new Point(rect.Right, rect.Bottom));
                        var max = p1.GetDistanceTo(p2);

                        var startPoint = new Vector2(facadeWallTool.SnapLine.p1);
                        var sDir = new Vector2(facadeWallTool.SnapLine.p2);

                        sDir = sDir.SubtractNormalized(startPoint);

                        var lineStart = startPoint.AddedToPoint(max, sDir);
                        var lineEnd = startPoint.AddedToPoint(max, sDir.Inverted());

                        var dcSPos = viewMap2d.ViewManCtoDC(lineStart);
                        var dcEPos = viewMap2d.ViewManCtoDC(lineEnd);

                        using (GdiXorDrawing gdi = new GdiXorDrawing(graphics, 1, GdiXorDrawing.RGB(255, 0, 0)))
                        {
                            gdi.DrawLine(dcSPos, dcEPos);
                        }

                        var inpPoint = new Vector2(viewMap2d.ViewMan2D.WCtoViewManC(point));
                        // The second point, 10 units along the perpendicular of InputDirection,
                        // only fixes the line's direction.
                        var inpPoint2 = inpPoint.AddedToPoint(10, facadeWallTool.InputDirection.Perpendiculared());

                        var belogDis = Intersection2.IntersectionTwoLines(new Line2(inpPoint, inpPoint2), facadeWallTool.SnapLine);
                        if (belogDis.Hit)
                        {
                            var oPoint = viewMap2d.ViewManCtoDC(belogDis.IntersectionPoint);
                            this.DrawSnapLine(graphics, oPoint);
                            return;
                        }

                        // Without a hit no marker is drawn.
                        return;
                    }

                    this.startPoint = new Vector3(facadeWallTool.StartPoint);
                    this.endPoint = new Vector3(point);

                    // The end is projected onto the line through the start along InputDirection,
                    // in view coordinates: start (0, 0), direction (1, 0) and cursor (5, 3) give
                    // (5, 0), because the cursor's line runs perpendicular to that direction.
                    var start = new Vector2(viewMan.WCtoViewManC(facadeWallTool.StartPoint));
                    var sI = start.AddedToPoint(10, facadeWallTool.InputDirection);

                    var end = new Vector2(viewMan.WCtoViewManC(point));
                    var eI = end.AddedToPoint(10, facadeWallTool.InputDirection.Perpendiculared());

                    var result = Intersection2.IntersectionTwoLines(start, sI, end, eI);
                    // Without a hit the unprojected ends set just above remain.
                    if (result.Hit)
                    {
                        this.startPoint = viewMan.ViewManCtoWC(new Vector3(start));
                        this.endPoint = viewMan.ViewManCtoWC(new Vector3(result.IntersectionPoint));
                    }
                }

                // startPoint is still null when the tool has never had a StartPoint during Draw.
                if (this.startPoint == null || this.startPoint.NearEqual(this.endPoint))
                {
                    // nothing to do
                    return;
                }

                // Left and Right move the axis half a thickness sideways so the input line becomes
                // one face of the wall: Left shifts toward PerpendicularedRight, Right toward
                // Perpendiculared, e.g. thickness 0.3 and input (0, 0) to (4, 0) move both ends by
                // 0.15; Axis keeps the input line as the center.
                var sLoc2 = new Vector2(this.startPoint);
                var eLoc2 = new Vector2(this.endPoint);

                // Correct shape
                switch (facadeWallTool.Mode)
                {
                    case WallTool.InputMode.Left:
                        var vec = eLoc2.Subtracted(sLoc2).Normalized().PerpendicularedRight();
                        sLoc2.AddToPoint(halfThickness, vec);
                        eLoc2.AddToPoint(halfThickness, vec);
                        break;

                    case WallTool.InputMode.Right:
                        vec = eLoc2.Subtracted(sLoc2).Normalized().Perpendiculared();
                        sLoc2.AddToPoint(halfThickness, vec);
                        eLoc2.AddToPoint(halfThickness, vec);
                        break;

                    case WallTool.InputMode.Axis:
                        break;
                }

                // The shifted axis is written back, so Draw3D builds its quad on it as well.
                this.startPoint.x = sLoc2.x;
                this.startPoint.y = sLoc2.y;
                this.endPoint.x = eLoc2.x;
                this.endPoint.y = eLoc2.y;

                // Footprint corners: c and a lie half a thickness to the Perpendiculared side of
                // start and end, d and b to the PerpendicularedRight side.
                var dir = eLoc2.SubtractNormalized(sLoc2);
                var leftDir = dir.Perpendiculared();
                var rightDir = dir.PerpendicularedRight();
                var c = sLoc2.AddedToPoint(halfThickness, leftDir);
                var d = sLoc2.AddedToPoint(halfThickness, rightDir);
                var a = eLoc2.AddedToPoint(halfThickness, leftDir);
                var b = eLoc2.AddedToPoint(halfThickness, rightDir);

                // Rebuilt on each call as six closed outlines: four vertical rectangles over the
                // footprint's sides (start d-c, side b-d, end a-b, side c-a), then the footprint
                // at baseHeight and again at baseHeight + height.
                this.Lines3D.Clear();

                // top
                var poly = new Poly3();
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight));
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight + height));
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight + height));
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight));
                this.Lines3DAddPoly(poly);

                // bottom
                poly = new Poly3();
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight));
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight + height));
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight + height));
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight));
                this.Lines3DAddPoly(poly);

                // left
                poly = new Poly3();
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight));
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight + height));
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight + height));
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight));
                this.Lines3DAddPoly(poly);

                // right
                poly = new Poly3();
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight));
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight + height));
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight + height));
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight));
                this.Lines3DAddPoly(poly);

                // ground
                poly = new Poly3();
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight));
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight));
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight));
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight));
                this.Lines3DAddPoly(poly);

                // roof
                poly = new Poly3();
                poly.Points.Add(new Vector3(d.x, d.y, baseHeight + height));
                poly.Points.Add(new Vector3(b.x, b.y, baseHeight + height));
                poly.Points.Add(new Vector3(a.x, a.y, baseHeight + height));
                poly.Points.Add(new Vector3(c.x, c.y, baseHeight + height));
                this.Lines3DAddPoly(poly);

                // The origin is passed since the outlines already hold absolute coordinates.
                base.Draw(graphics, viewMap, new Vector3());
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var facadeWallTool = this.Tool as FacadeWallTool;
            // Nothing is shown in 3D until Count is above zero, even in parallel mode with a
            // distance set.
            if (facadeWallTool != null && facadeWallTool.Count > 0)
            {
                // These fallbacks apply only when Draw has not stored any ends yet.
                if (this.startPoint == null)
                {
                    this.startPoint = new Vector3(facadeWallTool.StartPoint);
                }

                if (this.endPoint == null)
                {
                    this.endPoint = new Vector3(point);
                }

                var sLoc2 = new Vector2(this.startPoint);
                var eLoc2 = new Vector2(this.endPoint);
                // Both ends are put at the cursor's z before the quad is built.
                this.CreateGeometry(facadeWallTool, new Vector3(sLoc2.x, sLoc2.y, point.z), new Vector3(eLoc2.x, eLoc2.y, point.z));

                if (this.Cursor3D != null)
                {
                    // The base draw uses the node's world position with its z set to the cursor's.
                    var vec = this.Cursor3D.GetWorldPosition();
                    vec.z = point.z;
                    base.Draw3D(viewMap, vec);
                }
            }
        }
    }
}
