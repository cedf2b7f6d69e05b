/*
 * Previews a building rotation while the user drags. In 2D views it XOR-draws the contour turned
 * about the rotation tool's start point, together with a cross at the cursor, a ray from the start
 * point to the cursor, a ray along the zero-angle axis and an arc between the two rays. In 3D
 * views it builds one group node for the objects and rotates it in steps, undoing the previously
 * applied angle before applying the new one. Both paths take the angle from
 * RotateBuildingTool.CalculateAngle and draw nothing until that tool has a start point.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
    public class RotateBuildingCursor : CursorBaseObject
    {
        /// <summary>
        /// Used only to fill Lines3D on the first 2D draw.
        /// </summary>
        private Poly3List contour;

        /// <summary>
        /// lastAngle and lastPoint hold the rotation last applied to visuObject so that Draw3D can
        /// undo it. They start as a zero angle about the origin, so the first undo changes nothing.
        /// </summary>
        private double lastAngle;
        Vector3 lastPoint = new Vector3(0, 0, 0);

        public RotateBuildingCursor(
            Tool tool,
            BaseObjectCollList baseObjects,
            Poly3List contour,
            Vector3 refPoint)
            : base(tool, baseObjects, refPoint)
        {
            this.contour = contour;
        }

        public override void Draw(
            Graphics graphics,
            IViewMapGeo viewMap,
            Vector3 point)
        {
            using (var gdiXorDrawing = new GdiXorDrawing(graphics, lineWidth, lineColor))
            {
                // Cursor position in device pixels, used for the cross and as one end of the arc.
                Point currentPoint = viewMap.WCtoDC(point);

                // Drawing happens only for a RotateBuildingTool; with any other tool nothing is
                // drawn.
                if (tool is RotateBuildingTool rotateBuildingTool)
                {
                    if (rotateBuildingTool.StartPoint == null)
                    {
                        return;
                    }
        
                    // Rotate objects
                    var fixpoint = (Vector3)rotateBuildingTool.StartPoint.Clone();
                    var angle = rotateBuildingTool.CalculateAngle(point);
        
                    var transformMat = new Matrix4();
                    // A rotation by -angle about the axis, wrapped in translations to and from the
                    // start point, so the contour turns about that point rather than about the
                    // origin.
                    transformMat.InitAxisRotated(rotateBuildingTool.Axis, -angle);
                    transformMat.PreTranslate(fixpoint.Inverted());
                    transformMat.PostTranslate(fixpoint);
        
                    // Lines3D is filled from the contour once and reused; each draw only
                    // transforms it.
                    if (Lines3D.Count == 0)
                    {
                        var poly3Ex = new Poly3ExList();
                        foreach (Poly3 item in contour)
                        {
                            poly3Ex.Add(new Poly3Ex(item));
                        }
                        Lines3DAddPolys(poly3Ex);
                    }
        
                    // Draw contours
                    var pointColl = new LinePixList();
                    foreach (Line3 line in Lines3D)
                    {
                        Vector3 p1 = line.p1.Transformed(transformMat);
                        Vector3 p2 = line.p2.Transformed(transformMat);
        
                        Point a = viewMap.WCtoDC(p1);
                        Point b = viewMap.WCtoDC(p2);
        
                        var newLinePix = new LinePix(a.X, a.Y, b.X, b.Y);
        
                        // Lines that land on the same pixels are drawn only once, because
                        // XOR-drawing a line twice erases it.
                        bool isAlreadyContained = false;
                        foreach (LinePix linePix in pointColl)
                        {
                            isAlreadyContained = linePix.Equals(newLinePix);
                            if (isAlreadyContained) { break; }
                        }
        
                        if (!isAlreadyContained)
                        {
                            pointColl.Add(newLinePix);
                        }
                    }
                    foreach (LinePix linePix in pointColl)
                    {
                        gdiXorDrawing.DrawLine(linePix.p1, linePix.p2);
                    }
        
                    // Cross on the reference point
                    Point scp1 = new Point(currentPoint.X, currentPoint.Y - 10);
                    // The cross reaches 10 pixels on each side of the cursor, first vertical, then
                    // horizontal.
                    Point scp2 = new Point(currentPoint.X, currentPoint.Y + 10);
                    gdiXorDrawing.DrawLine(scp1, scp2);
        
                    scp1.X = currentPoint.X - 10;
                    scp1.Y = currentPoint.Y;
                    scp2.X = currentPoint.X + 10;
                    scp2.Y = currentPoint.Y;
                    gdiXorDrawing.DrawLine(scp1, scp2);
        
                    // Draw circle from reference point to point
                    Point p1S = viewMap.WCtoDC(fixpoint);
                    // This ray follows the cursor. The next one runs from the start point along
                    // BaseAxis with the same length, marking angle zero.
                    gdiXorDrawing.DrawLine(p1S, currentPoint);
        
                    double dist = fixpoint.GetDistanceTo(point);
                    Point p3 = viewMap.WCtoDC(fixpoint + (rotateBuildingTool.BaseAxis * dist));
                    gdiXorDrawing.DrawLine(p3, p1S);
        
                    Vector2 circlePoint1 = new Vector2();
                    Vector2 circlePoint2 = new Vector2();
                    // The circle lies in XY around the start point, with 0.75 of the cursor
                    // distance as radius. Its two corners from GetCorners are handed to DrawArc,
                    // together with the cursor point and the end of the base-axis ray.
                    var circle = new Circle2(new Vector2(fixpoint.x, fixpoint.y), dist * 0.75);
                    circle.GetCorners(ref circlePoint1, ref circlePoint2);
        
                    var pc1 = viewMap.WCtoDC(new Vector3(circlePoint1));
                    var pc2 = viewMap.WCtoDC(new Vector3(circlePoint2));
                    var pc3 = p3;
                    var pc4 = currentPoint;
                    gdiXorDrawing.DrawArc(pc1, pc2, pc4, pc3);
                }
            } // using	
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // The preview node is built once. For each object it uses the 3D cursoring object, or
            // failing that a Clone of a constructional element's visualization.
            if (visuObject is null)
            {
                var geometryGroup = SceneManager.CreateGroupNode();
                var viewMan = viewMap.ViewMan as ViewMan3D;
                foreach (IBaseObject io in baseObjects)
                {
                    BaseObject bo = (BaseObject)io;
                    var tmpVisuObj = viewMan.GetCursoringObject(bo);

                    if (tmpVisuObj != null)
                    {
                        geometryGroup.AddChild(tmpVisuObj);
                    }
                    else
                    {
                        if (bo is BConstructionalElement constructionalElement)
                        {
                            var cmgn = constructionalElement.GetVisualizationObject();
                            if (cmgn != null)
                            {
                                tmpVisuObj = (ISceneNode)cmgn.Clone();
                                geometryGroup.AddChild(tmpVisuObj);
                            }
                        } // if
                    } // else
                } // foreach

                // With no children, visuObject stays null, so the build is tried again on the next
                // call and nothing is drawn.
                if (geometryGroup.ChildCount > 0)
                {
                    visuObject = geometryGroup;
                }
            } // if

            if (visuObject is null)
            {
                return;
            }

            if (viewMap is ViewMap3D viewMap3d)
            {
                if (tool is RotateBuildingTool rotateBuildingTool)
                {
                    if (rotateBuildingTool.StartPoint == null)
                    {
                        return;
                    }
                    
                    // Rotate objects
                    var fixpoint = (Vector3)rotateBuildingTool.StartPoint.Clone();
                    var angle = rotateBuildingTool.CalculateAngle(point);
        
        
                    // The previous rotation is undone before the new one is applied. With angle
                    // 0.3 the first call rotates by -0 and then by -0.3 and stores lastAngle =
                    // -0.3. With angle 0.5 the next call rotates back by 0.3 and then by -0.5, so
                    // rotations never pile up.
                    visuObject.TransformControl.Rotate(lastPoint, rotateBuildingTool.Axis, -lastAngle); // undo
                    visuObject.TransformControl.Rotate(fixpoint, rotateBuildingTool.Axis, -angle); // do

                    // The node is passed to the 3D view on every call, after its transform is
                    // updated.
                    viewMap3d.AddVisuObject(visuObject);
        
                    lastAngle = -angle;
                    lastPoint.CopyValuesFrom(fixpoint);
                }
            }
        }
    } // class RotateBuildingCursor
} // namespace
