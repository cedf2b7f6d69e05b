/*
 * Draws the rubber-band preview for a room-dividing wall while a DivideRoomWallTool is active.
 * Draw, the 2D path, takes the tool's StartPoint and the cursor point, stores them in startPoint
 * and endPoint and outlines a vertical rectangle between them, StoryHeight tall, twice with
 * opposite point order. Draw3D reads those stored points, falling back to the tool's StartPoint
 * and the cursor only when nothing is stored yet, and has CreateGeometry turn them into a
 * two-sided quad scene node reaching the story top. Nothing is drawn until the tool's Count is
 * above zero.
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

    public class DivideRoomWallCursor : Cursor
    {
        private Vector3 startPoint;
        private Vector3 endPoint;
        /// <summary>
        /// Fixed per cursor, so a scene node that was dropped is recreated under the same GUID.
        /// </summary>
        private Guid DivRoomWallCursor3DNodeGuid;

        public DivideRoomWallCursor(Tool Tool) : base(Tool)
        {
            this.startPoint = null;
            this.endPoint = null;

            this.DivRoomWallCursor3DNodeGuid = Guid.NewGuid();
        }

        private void OverwallCursor(GdiXorDrawing gdi, IViewMapGeo viewMap, DivideRoomWallTool divideRoomWallTool, Vector2 start, Vector2 end)
        {
        }

        /// <summary>
        /// Reuses the existing Cursor3D node after clearing its geometry, or creates a new one; a
        /// Cursor3D of another node type makes the method stop without changes.
        /// </summary>
        private void CreateGeometry(DivideRoomWallTool addOpeningTool, Vector3 start, Vector3 end)
        {
            var baseHeight = start.z;
            // The top always reaches the story top whatever the base: StoryLevel 3, StoryHeight
            // 2.8 and a base of 3.5 give a height of 2.3, ending at 5.8.
            var height = addOpeningTool.StoryLevel + addOpeningTool.StoryHeight - baseHeight;
            IGeometryNode geoNode;
            if (this.Cursor3D == null)
            {
                geoNode = SceneManager.CreateGeometryNode();
                geoNode.GUID = this.DivRoomWallCursor3DNodeGuid;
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

            // Coincident ends drop Cursor3D, so Draw3D skips its base draw and the next call
            // builds a fresh node.
            if (start.NearEqual(end))
            {
                // show nothing
                this.Cursor3D = null;
                return;
            }

            // Every vertex gets texture coordinates (0, 0) from this zero vector.
            var p0 = new Vector2();
            geoNode.AddVertex(start.x, start.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddFace();

            // The same rectangle again with reversed vertex order, so the plane has a face for
            // each side.
            geoNode.AddVertex(end.x, end.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight, p0.x, p0.y);
            geoNode.AddVertex(start.x, start.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddVertex(end.x, end.y, baseHeight + height, p0.x, p0.y);
            geoNode.AddFace();

            this.Cursor3D = geoNode;
        }

        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            var divideRoomWallTool = this.Tool as DivideRoomWallTool;
            if (divideRoomWallTool != null)
            {
                if (divideRoomWallTool.Count <= 0)
                {
                    return;
                }

                // Here the rectangle is StoryHeight tall above the cursor's z, while the 3D quad
                // from CreateGeometry ends at the story top.
                var baseHeight = point.z;
                var height = divideRoomWallTool.StoryHeight;
                // Stored for Draw3D, which falls back to the tool's start and the passed point
                // only while these are null.
                this.startPoint = new Vector3(divideRoomWallTool.StartPoint);
                this.endPoint = new Vector3(point);
                if (this.startPoint.NearEqual(this.endPoint))
                {
                    // nothing to do
                    return;
                }

                // Cleared only after the early returns, so for a zero-length segment the outlines
                // from the previous call stay stored.
                this.Lines3D.Clear();
                // top
                var poly = new Poly3();
                poly.Points.Add(new Vector3(this.startPoint.x, this.startPoint.y, baseHeight));
                poly.Points.Add(new Vector3(this.endPoint.x, this.endPoint.y, baseHeight));
                poly.Points.Add(new Vector3(this.endPoint.x, this.endPoint.y, baseHeight + height));
                poly.Points.Add(new Vector3(this.startPoint.x, this.startPoint.y, baseHeight + height));
                this.Lines3DAddPoly(poly);

                // bottom
                poly = new Poly3();
                poly.Points.Add(new Vector3(this.endPoint.x, this.endPoint.y, baseHeight));
                poly.Points.Add(new Vector3(this.startPoint.x, this.startPoint.y, baseHeight));
                poly.Points.Add(new Vector3(this.startPoint.x, this.startPoint.y, baseHeight + height));
                poly.Points.Add(new Vector3(this.endPoint.x, this.endPoint.y, baseHeight + height));
                this.Lines3DAddPoly(poly);

                // The origin is passed because the outlines already hold absolute coordinates
                // built from point.
                base.Draw(graphics, viewMap, new Vector3());
            }
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var divideRoomWallTool = this.Tool as DivideRoomWallTool;
            if (divideRoomWallTool != null && divideRoomWallTool.Count > 0)
            {
                if (this.startPoint == null)
                {
                    this.startPoint = new Vector3(divideRoomWallTool.StartPoint);
                }

                if (this.endPoint == null)
                {
                    this.endPoint = new Vector3(point);
                }

                // Both ends are flattened to the cursor's z before the quad is built.
                var sLoc2 = new Vector2(this.startPoint);
                var eLoc2 = new Vector2(this.endPoint);
                this.CreateGeometry(divideRoomWallTool, new Vector3(sLoc2.x, sLoc2.y, point.z), new Vector3(eLoc2.x, eLoc2.y, point.z));

                if (this.Cursor3D != null)
                {
                    // The base draw is placed at the node's world position with its z replaced by
                    // the cursor's.
                    var vec = this.Cursor3D.GetWorldPosition();
                    vec.z = point.z;
                    base.Draw3D(viewMap, vec);
                }
            }
        }
    }
}
