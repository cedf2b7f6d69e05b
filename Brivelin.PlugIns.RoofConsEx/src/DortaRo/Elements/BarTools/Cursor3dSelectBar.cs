/*
 * Draws selection feedback for bars and related geometry, both as 2D line overlays in Draw and as
 * shaded 3D scene nodes in Draw3D. Callers fill the shared theObjects list through the Add and
 * Clear methods. Each draw step walks that list and picks out entries by their runtime type. The
 * flags field decides which steps run, and both passes draw only when the owning Tool is a
 * CadToolNestable. Bars are shown by scaling a unit box with the matrix and size vector that
 * GetBoxParameter returns. Draw3D clears its geometry nodes on every pass and then hands the group
 * node to the 3D view.
 */
using System;
using System.Collections;
using System.Drawing;
using FenviVan.MelvaTix.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CySolid;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using DortaRo.Common.Tools;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// visuObject, lineColor and lineWidth are not declared here, so they come from the Cursor base
    /// class, along with the Lines3DClear, Lines3DAddLine and Lines3DAddPoly helpers that the 2D
    /// pass uses.
    /// </summary>
    public class Cursor3dSelectBar : Brivelin.CyCore.Cursors.Cursor
    {
        /// <summary>
        /// Takes the shaded boxes of plain bars in DrawTargetBar3D and the boxes around system axes
        /// in DrawSystemAxis3D.
        /// </summary>
        private IGeometryNode barNode;
        /// <summary>
        /// Takes plane triangles and also the arrow triangles from DrawTargetBar3D, so any step
        /// that clears it also removes the arrows.
        /// </summary>
        private IGeometryNode planeNode;
        /// <summary>
        /// Filled only by DrawSurfaceUnderCursor3D.
        /// </summary>
        private IGeometryNode surfaceNode;
        private IGeometryNode targetBarNode;
        private IGeometryNode subBarNode;
        /// <summary>
        /// Unit-space arrow shapes, built once in the constructor and placed per bar through a
        /// matrix at draw time.
        /// </summary>
        private Triangle3List startArrowTriangles;
        private Triangle3List endArrowTriangles;
        /// <summary>
        /// With only boxed set, the 2D pass draws bar outlines and lines, while the 3D pass draws
        /// only the boxes, because 3D lines need the separate line flag.
        /// </summary>
        private Cursor3dSelectBarFlags flags = Cursor3dSelectBarFlags.boxed;
        /// <summary>
        /// Cloned before every use, so FacesPolys never works on the stored instance. TheUnitBox
        /// can replace it.
        /// </summary>
        private Solid unitBox = new Solid();
        /// <summary>
        /// Holds a mix of types: bars, TargetBar and SubBar objects, Triangle3List planes, Line3 lines,
        /// RayXYZ axes and Vector3 nodes. Entries of any other type are ignored by every drawing
        /// step.
        /// </summary>
        public ArrayList theObjects = new ArrayList();

        /// <summary>
        /// Builds the node tree once, so later passes only clear and refill these nodes instead of
        /// creating new ones.
        /// </summary>
        public Cursor3dSelectBar(Tool tool) : base(tool)
        {
            visuObject = SceneManager.CreateGroupNode();
            visuObject.LockDispose = true;
            barNode = SceneManager.CreateGeometryNode();
            planeNode = SceneManager.CreateGeometryNode();
            surfaceNode = SceneManager.CreateGeometryNode();
            targetBarNode = SceneManager.CreateGeometryNode();
            subBarNode = SceneManager.CreateGeometryNode();
            // All five geometry nodes hang under the group node, so adding visuObject to the view
            // in Draw3D shows them together.
            barNode.Parent = visuObject;
            planeNode.Parent = visuObject;
            surfaceNode.Parent = visuObject;
            targetBarNode.Parent = visuObject;
            subBarNode.Parent = visuObject;
            barNode.Material = SceneManager.CreateBaseMaterial();
            planeNode.Material = SceneManager.CreateBaseMaterial();
            targetBarNode.Material = SceneManager.CreateBaseMaterial();
            subBarNode.Material = SceneManager.CreateBaseMaterial();
            // Chosen bars are red, target bars blue, and SubBar objects white, all at 0.75
            // transparency. Planes and arrows are opaque blue and the surface under the cursor is
            // opaque green.
            barNode.Material.BaseColor = new Color4(1, 0, 0);
            barNode.Material.Transparency = 0.75;
            planeNode.Material.BaseColor = new Color4(0, 0, 1);
            targetBarNode.Material.BaseColor = new Color4(0, 0, 1);
            targetBarNode.Material.Transparency = 0.75;
            subBarNode.Material.BaseColor = new Color4(1, 1, 1);
            subBarNode.Material.Transparency = 0.75;
            surfaceNode.Material.BaseColor = new Color4(0, 1, 0);
            surfaceNode.Material.Transparency = 0;
            // Draw steps scale this box by each bar's size vector. The shifts of -0.5 times y and
            // z then put the middle of the box's cross-section on the matrix origin, provided the
            // box spans 0 to 1 on each axis.
            unitBox.Box(new Vector3(1, 1, 1));
            CreateArrowTriangles();
        }

        /// <summary>
        /// Builds two tapered four-sided shapes from four triangles each. In the start arrow, each
        /// triangle joins one edge of the unit square at x = 1 to the midpoint of the matching edge
        /// at x = 0, so the shape narrows toward x = 0. The end arrow is its mirror: the square
        /// sits at x = -1 and the shape narrows toward x = 0. The bar-drawing methods scale x by
        /// 0.25 and y and z by the bar's cross-section.
        /// </summary>
        private void CreateArrowTriangles()
        {
            startArrowTriangles = new Triangle3List();
            endArrowTriangles = new Triangle3List();
            startArrowTriangles.Add(new Triangle3(new Vector3(0, 0.5, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1)));
            startArrowTriangles.Add(new Triangle3(new Vector3(0, 0, 0.5), new Vector3(1, 0, 0), new Vector3(1, 0, 1)));
            startArrowTriangles.Add(new Triangle3(new Vector3(0, 0.5, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0)));
            startArrowTriangles.Add(new Triangle3(new Vector3(0, 1, 0.5), new Vector3(1, 1, 1), new Vector3(1, 1, 0)));
            endArrowTriangles.Add(new Triangle3(new Vector3(-1, 1, 1), new Vector3(-1, 0, 1), new Vector3(0, 0.5, 1)));
            endArrowTriangles.Add(new Triangle3(new Vector3(-1, 0, 1), new Vector3(-1, 0, 0), new Vector3(0, 0, 0.5)));
            endArrowTriangles.Add(new Triangle3(new Vector3(-1, 0, 0), new Vector3(-1, 1, 0), new Vector3(0, 0.5, 0)));
            endArrowTriangles.Add(new Triangle3(new Vector3(-1, 1, 0), new Vector3(-1, 1, 1), new Vector3(0, 1, 0.5)));
        }

        /// <summary>
        /// Rebuilds the 2D overlay from theObjects on each call. Lines3DClear runs first, so output
        /// from the previous call never piles up.
        /// </summary>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Lines3DClear();

            // For any other tool, only the base drawing runs, with nothing added here.
            if ((Tool is CadToolNestable))
            {
                // Reset on every call, because the draw steps below only change the colour.
                lineWidth = 1;

                // The boxed flag gates both the bar outlines and the Line3 entries in 2D, whereas
                // Draw3D uses the line flag for lines.
                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxed))
                    DrawTargetBar2D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxed))
                    DrawLines2D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.plane))
                    DrawPlane2D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.systemAxis))
                    DrawSystemAxis();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.systemNodes))
                    DrawSystemNodes();
            }

            // The base class receives a newly built Vector3 rather than the cursor point.
            base.Draw(graphics, viewMap, new Vector3());
        }

        /// <summary>
        /// Each entry is cast to Triangle3List. Entries of other types become null, which
        /// DrawTriangleList2D skips.
        /// </summary>
        private void DrawPlane2D()
        {
            try
            {
                foreach (object entry in theObjects)
                {
                    Triangle3List triList = entry as Triangle3List;
                    DrawTriangleList2D(triList);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawPlane2D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Outlines each triangle as a three-point polygon. A null list draws nothing.
        /// </summary>
        private void DrawTriangleList2D(Triangle3List triList)
        {
            try
            {
                if (triList != null)
                {
                    foreach (Triangle3 tri in triList)
                    {
                        Vector3 origin = new Vector3(0, 0, 0);

                        // A triangle is skipped when p1 or p2 compares equal under == to a new (0,
                        // 0, 0) vector, or when p2 compares equal to p3. Neither p3 at the origin
                        // nor p1 equal to p3 is tested.
                        if ((tri.p1 == origin) || (tri.p2 == origin) || (tri.p2 == tri.p3))
                            continue;

                        Poly3 outline = new Poly3();
                        outline.Points.Add(tri.p1);
                        outline.Points.Add(tri.p2);
                        outline.Points.Add(tri.p3);
                        Lines3DAddPoly(outline);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawTriangleList2D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Handles only RayXYZ entries whose Tag is an IBarNcBaseElement. For each, it outlines a
        /// box that runs along the ray and then draws the ray as a line.
        /// </summary>
        private void DrawSystemAxis()
        {
            Poly3ExList lis = null;
            lineColor = Color.Blue;
            foreach (object entry in theObjects)
            {
                RayXYZ ray;
                if ((ray = (entry as RayXYZ)) == null)
                    continue;
                IBarNcBaseElement tag;
                if ((tag = (ray.Tag as IBarNcBaseElement)) == null)
                    continue;
                // The box face outlines are built only when the first matching ray appears, and
                // are then reused for the rest of the loop.
                if (lis == null)
                {
                    var solid = unitBox.Clone() as Solid;
                    lis = solid.FacesPolys();
                }
                bool onBegin = false;
                Matrix34 matrix = null;
                Vector3 vector = null;
                // Bough must be an NcBaseNode, because the direct cast throws otherwise. Its Tag
                // is passed on only if it is a Vector3, and null is passed in its place otherwise.
                if (tag.GetBoxParameter(ref matrix, ref vector, ((NcBaseNode) tag.Bough).Tag as Vector3, ref onBegin))
                {
                    // The shifts use scaled sizes, which implies the scaling acts first. For
                    // example, with vector (5, 0.1, 0.2) after the length override and lambdaPlumb
                    // 2, a 0-to-1 box runs from -2 to 3 along x and from -0.05 to 0.05 along y
                    // before matrix places it.
                    double lambdaPlumb = RayXYZ.GetLambdaPlumb(ray, matrix.Origin);
                    // The box length comes from the ray, not from the bar, so it replaces the x
                    // size that GetBoxParameter returned.
                    vector.x = ray.Dir.Length;
                    Matrix34 scaledMatrix =
                        Matrix34.Scaling(vector.x, vector.y, vector.z) *
                        Matrix34.Translation(-lambdaPlumb, (-0.5*vector.y), (-0.5*vector.z)) * matrix;

                    foreach (Poly3Ex face in lis)
                    {
                        foreach (Poly3 contour in face.Contours)
                        {
                            Poly3 placedContour = new Poly3();
                            foreach (Vector3 corner in contour.Points)
                            {
                                placedContour.Points.Add(scaledMatrix.MultPoint(corner));
                            }
                            Lines3DAddPoly(placedContour);
                        }
                    }
                }
                // Drawn for every matching ray, even when GetBoxParameter fails and no box is
                // drawn.
                Lines3DAddLine(new Line3(ray.Org, ray.End));
            }
        }

        private void DrawSystemNodes()
        {
            // Marks each Vector3 entry with a four-point polygon across a diagonal of a 0.1 cube.
            // For example, node (1, 2, 3) gives (0.95, 1.95, 2.95), (1.05, 1.95, 2.95), (1.05,
            // 2.05, 3.05) and (0.95, 2.05, 3.05).
            double halfSize = 0.05;
            lineColor = Color.Red;
            foreach (object entry in theObjects)
            {
                Vector3 point;
                if ((point = (entry as Vector3)) == null)
                    continue;
                Poly3 poly = new Poly3();
                poly.Points.Add(new Vector3(point.x - halfSize, point.y - halfSize, point.z - halfSize));
                poly.Points.Add(new Vector3(point.x + halfSize, point.y - halfSize, point.z - halfSize));
                poly.Points.Add(new Vector3(point.x + halfSize, point.y + halfSize, point.z + halfSize));
                poly.Points.Add(new Vector3(point.x - halfSize, point.y + halfSize, point.z + halfSize));
                Lines3DAddPoly(poly);
            }
        }

        /// <summary>
        /// Adds every Line3 entry as it is, in red.
        /// </summary>
        private void DrawLines2D()
        {
            lineColor = Color.Red;
            foreach (object entry in theObjects)
            {
                Line3 line = entry as Line3;
                if (line != null)
                {
                    Lines3DAddLine(line);
                }
            }
        }

        /// <summary>
        /// Outlines one bar's box and, depending on the flags, one arrow and the bar's plane
        /// triangles. It returns early when GetBoxParameter fails, so a bar without box data draws
        /// nothing.
        /// </summary>
        private void DrawBarSelect(IBarNcBaseElement bar, Poly3ExList lis, bool target)
        {
            Matrix34 matrix = null;
            Vector3 vector = null;
            bool onBegin = false;
            if (!bar.GetBoxParameter(ref matrix, ref vector, ((NcBaseNode) bar.Bough).Tag as Vector3, ref onBegin))
                return;

            // Unlike the 3D pass, no growth is added here, so the outline matches the bar size
            // exactly, starting at x = 0.
            Matrix34 scaledMatrix = Matrix34.Scaling(vector.x, vector.y, vector.z)*
                               Matrix34.Translation(0, (-0.5*vector.y), (-0.5*vector.z))*matrix;
            if (target)
            {
                foreach (Poly3Ex face in lis)
                {
                    foreach (Poly3 contour in face.Contours)
                    {
                        Poly3 placedContour = new Poly3();
                        foreach (Vector3 corner in contour.Points)
                        {
                            placedContour.Points.Add(scaledMatrix.MultPoint(corner));
                        }
                        Lines3DAddPoly(placedContour);
                    }
                }
            }
            else
            {
                foreach (Poly3Ex face in lis)
                {
                    foreach (Poly3 contour in face.Contours)
                    {
                        Poly3 placedContour = new Poly3();
                        foreach (Vector3 corner in contour.Points)
                        {
                            placedContour.Points.Add(scaledMatrix.MultPoint(corner));
                        }
                        Lines3DAddPoly(placedContour);
                    }
                }
            }
            if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxArrow))
            {
                // The arrow's cross-section is 0.01 larger than the bar's, so the arrow sits just
                // outside the box outline.
                double arrowGrowth = 0.01;
                Vector3 length ;
                // onBegin from GetBoxParameter decides whether the start arrow or the end arrow is
                // drawn.
                if (onBegin)
                {
                    // Example: for vector (4, 0.1, 0.2), length is (4, 0.11, 0.21). The
                    // translation is then (0, -0.055, -0.12), where the extra z shift of -0.015
                    // comes from -0.5 × (0.02 + 0.01). The start arrow, scaled to 0.25 in x, then
                    // covers x from 0 to 0.25.
                    length = new Vector3(vector.x, vector.y + arrowGrowth, vector.z + arrowGrowth);
                    scaledMatrix =
                        Matrix34.Scaling(0.25, length.y, length.z)*
                        Matrix34.Translation(0, (-0.5*length.y), (-0.5*length.z - 0.5*(0.02 + arrowGrowth)))*matrix;
                    foreach (Triangle3 triangle in startArrowTriangles)
                    {
                        Triangle3 placed = new Triangle3(scaledMatrix.MultPoint(triangle.p1),
                            scaledMatrix.MultPoint(triangle.p2), scaledMatrix.MultPoint(triangle.p3));
                        Poly3 outline = new Poly3();
                        outline.Points.Add(placed.p1);
                        outline.Points.Add(placed.p2);
                        outline.Points.Add(placed.p3);
                        Lines3DAddPoly(outline);
                    }
                }
                else
                {
                    length = new Vector3(vector.x, vector.y + arrowGrowth, vector.z + arrowGrowth);
                    // The end arrow covers -1 to 0 in unit space. Scaled to 0.25 and shifted to
                    // vector.x - 0.02, a bar of length 4 gets an arrow from 3.73 to 3.98 along x.
                    scaledMatrix =
                        Matrix34.Scaling(0.25, length.y, length.z)*
                        Matrix34.Translation(vector.x - 0.02, (-0.5*length.y), (-0.5*length.z))*matrix;
                    foreach (Triangle3 triangle in endArrowTriangles)
                    {
                        Triangle3 placed = new Triangle3(scaledMatrix.MultPoint(triangle.p1),
                            scaledMatrix.MultPoint(triangle.p2), scaledMatrix.MultPoint(triangle.p3));
                        Poly3 outline = new Poly3();
                        outline.Points.Add(placed.p1);
                        outline.Points.Add(placed.p2);
                        outline.Points.Add(placed.p3);
                        Lines3DAddPoly(outline);
                    }
                }
            }
            // Follows the chain from the bar's node Tag as a Vector3, to its Tag as a PlanePN, to
            // that plane's Point.Tag as a Triangle3List. Any link of the wrong type stops the
            // chain without drawing.
            if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxPlane))
            {
                Vector3 tag = ((NcBaseNode) bar.Bough).Tag as Vector3;
                if (tag != null)
                {
                    var plane = tag.Tag as PlanePN;

                    if (plane != null)
                    {
                        var triList = plane.Point.Tag as Triangle3List;
                        DrawTriangleList2D(triList);
                    }
                }
            }
        }

        /// <summary>
        /// The unit box faces are computed once per call and shared by every entry. This method has
        /// no try block, so an exception here, such as from the Bough cast, leaves Draw.
        /// </summary>
        private void DrawTargetBar2D()
        {
            lineColor = Color.Red;
            var solid = unitBox.Clone() as Solid;
            Poly3ExList lis = solid.FacesPolys();
            foreach (object entry in theObjects)
            {
                IBarNcBaseElement bar = null;
                TargetBar targetBar = null;
                SubBar subBar = null;
                // The IBarNcBaseElement test runs first. An object that is both a bar and a
                // TargetBar or SubBar is therefore drawn as a plain bar.
                if ((entry is IBarNcBaseElement))
                {
                    bar = entry as IBarNcBaseElement;
                }
                else if ((entry is TargetBar))
                {
                    targetBar =  entry as TargetBar;
                    if (targetBar != null)
                        bar = targetBar.Bar;
                }
                else
                {
                    if (!(entry is SubBar))
                        continue;

                    subBar = entry as SubBar;

                    if (subBar != null)
                    {
                        bar = subBar.Bar;
                    }
                }
                if (bar != null)
                {
                    // Only TargetBar entries are passed with target set to true.
                    DrawBarSelect(bar, lis, (targetBar != null));
                }
            }
        }

        /// <summary>
        /// Runs only for a ViewMap3D and a live visuObject. Otherwise it returns before clearing
        /// anything, and the old geometry stays as it was.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            var _3d = viewMap as ViewMap3D;
            if (_3d == null)
                return;

            if (visuObject == null) return;

            // Every line and every geometry node is emptied first, so each pass shows only what
            // the current theObjects list produces.
            visuObject.Lines3D.Clear();
            barNode.ClearGeometry();
            planeNode.ClearGeometry();
            surfaceNode.ClearGeometry();
            targetBarNode.ClearGeometry();
            subBarNode.ClearGeometry();

            var tool = Tool as CadToolNestable;
            if (tool != null)
            {
                // The boxes are drawn first. They also fill planeNode with arrows and bar planes,
                // which DrawPlane3D then adds to.
                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxed))
                    DrawTargetBar3D(tool);

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.line))
                    DrawLine3D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.plane))
                {
                    DrawPlane3D();

                    // Corner crosses for the plane triangles appear only while the tool reports
                    // IsCursor.
                    if (tool.IsCursor)
                        DrawPlane3DPoints();
                }
            
                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.systemAxis))
                    DrawSystemAxis3D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.systemNodes))
                    DrawSystemNodes3D();

                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.surfaceUnderCursor))
                {
                    // The surface under the cursor is drawn only when the tool reports no plane at
                    // the cursor point.
                    if (!tool.IsPlaneExsisting(point))
                    {
                        DrawSurfaceUnderCursor3D(tool, point);
                    }
                }
            }

            // Added even when the tool is not a CadToolNestable, in which case the group holds
            // only empty nodes.
            _3d.AddVisuObject(visuObject);
        }

        /// <summary>
        /// Fills the green surface node with the triangles that
        /// Cursor3dUniversal.SurfaceUnderCursor returns for the tool and point. A null result draws
        /// nothing.
        /// </summary>
        private void DrawSurfaceUnderCursor3D(CadToolNestable tool, Vector3 point)
        {
            try
            {
                var listUnderCursor = Cursor3dUniversal.SurfaceUnderCursor(tool, point);
                if (listUnderCursor == null)
                    return;

                foreach (Triangle3 tri in listUnderCursor)
                {
                    // The texture coordinates are the vertex's own x and y, and the same scheme is
                    // used for every node in this class.
                    surfaceNode.AddVertex(tri.p1, new Vector2(tri.p1.x, tri.p1.y));
                    surfaceNode.AddVertex(tri.p2, new Vector2(tri.p2.x, tri.p2.y));
                    surfaceNode.AddVertex(tri.p3, new Vector2(tri.p3.x, tri.p3.y));
                    surfaceNode.AddFace();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawSurfaceUnderCursor3D", ex, LoggingType.Error);
                // Clears partly added faces, so a failure leaves an empty surface instead of a
                // broken one.
                surfaceNode.ClearGeometry();
            }
        }

        /// <summary>
        /// The shaded form of DrawSystemAxis. It uses the same ray filter and the same box
        /// placement, puts the box faces into barNode, gives the box edges as white lines, and
        /// draws the ray itself.
        /// </summary>
        private void DrawSystemAxis3D()
        {
            try
            {
                Poly3ExList lis = null;
                Triangle3List boxTriangles = null;

                lineColor = Color.Blue;
                foreach (object entry in theObjects)
                {
                    RayXYZ ray;
                    if ((ray = (entry as RayXYZ)) == null)
                        continue;

                    IBarNcBaseElement tag;
                    if ((tag = (ray.Tag as IBarNcBaseElement)) == null)
                        continue;

                    // The box faces are tessellated only once, when the first matching ray
                    // appears. A face that Tesselator returns as null is left out of the shaded
                    // box.
                    if (lis == null)
                    {
                        lis = (unitBox.Clone() as Solid).FacesPolys();

                        boxTriangles = new Triangle3List();
                        foreach (Poly3Ex ex in lis)
                        {
                            Triangle3List faceTriangles = Tesselator.Tesselate(ex);
                            if (faceTriangles != null)
                                boxTriangles.AddRange(faceTriangles);
                        }
                    }

                    bool onBegin = false;
                    Matrix34 matrix = null;
                    Vector3 vector = null;
                    if (tag.GetBoxParameter(ref matrix, ref vector, ((NcBaseNode) tag.Bough).Tag as Vector3, ref onBegin))
                    {
                        double lambdaPlumb = RayXYZ.GetLambdaPlumb(ray, matrix.Origin);
                        vector.x = ray.Dir.Length;
                        Matrix34 scaledMatrix =
                            Matrix34.Scaling(vector.x, vector.y, vector.z) *
                            Matrix34.Translation(-lambdaPlumb, (-0.5*vector.y), (-0.5 * vector.z)) * matrix;

                        foreach (Triangle3 tri in boxTriangles)
                        {
                            var trinew = new Triangle3(scaledMatrix.MultPoint(tri.p1),
                                scaledMatrix.MultPoint(tri.p2), scaledMatrix.MultPoint(tri.p3));

                            barNode.AddVertex(trinew.p1, new Vector2(trinew.p1.x, trinew.p1.y));
                            barNode.AddVertex(trinew.p2, new Vector2(trinew.p2.x, trinew.p2.y));
                            barNode.AddVertex(trinew.p3, new Vector2(trinew.p3.x, trinew.p3.y));
                            barNode.AddFace();
                        }

                        // This local variable hides the inherited lineColor field for the rest of
                        // the block, so the edges use white and not the blue set above.
                        var lineColor = new Color4(1, 1, 1);
                        foreach (Poly3Ex ex in lis)
                        {
                            foreach (Poly3 contour in ex.Contours)
                            {
                                // Joins each contour point to the next one. No segment is added
                                // from the last point back to the first.
                                for (int i = 0; i < contour.Points.Count - 1; i++)
                                {
                                    Vector3 p1 = contour.Points[i];
                                    Vector3 p2 = contour.Points[i + 1];
                                    var edgeLine = new ColoredLine3();
                                    edgeLine.Line.p1.CopyValuesFrom(scaledMatrix.MultPoint(p1));
                                    edgeLine.Line.p2.CopyValuesFrom(scaledMatrix.MultPoint(p2));
                                    edgeLine.Color = lineColor;
                                    edgeLine.Endless = false;
                                    edgeLine.ParentNode = visuObject;
                                    visuObject.Lines3D.Add(edgeLine);
                                }
                            }
                        }
                    }

                    var axisLine = new ColoredLine3();
                    // Added for every matching ray, whether or not GetBoxParameter succeeded.
                    axisLine.Color = new Color4(255, 0, 0);
                    axisLine.Line.p1.CopyValuesFrom(ray.Org);
                    axisLine.Line.p2.CopyValuesFrom(ray.End);
                    axisLine.Endless = false;
                    axisLine.ParentNode = visuObject;
                    visuObject.Lines3D.Add(axisLine);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawSystemAxis3D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Returns after the first Vector3 entry, so in 3D only one node gets a cross, unlike the
        /// 2D pass, which marks every node.
        /// </summary>
        private void DrawSystemNodes3D()
        {
            foreach (object entry in theObjects)
            {
                Vector3 node;
                if ((node = (entry as Vector3)) == null)
                    continue;
                DrawNode3D(node, new Color4(1, 0, 0));
                return;
            }
        }

        /// <summary>
        /// Draws only the first Line3 entry: both the return and the break leave the loop after one
        /// line. With the cross flag set, both of its ends also get crosses.
        /// </summary>
        private void DrawLine3D()
        {
            foreach (object entry in theObjects)
            {
                Line3 line;
                if ((line = (entry as Line3)) == null)
                    continue;
                var colouredLine = new ColoredLine3();
                colouredLine.Color = new Color4(255, 0, 0);
                colouredLine.Line.p1.CopyValuesFrom(line.p1);
                colouredLine.Line.p2.CopyValuesFrom(line.p2);
                colouredLine.Endless = false;
                colouredLine.ParentNode = visuObject;
                visuObject.Lines3D.Add(colouredLine);
                if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.cross))
                {
                    DrawNode3D(line.p1, new Color4(1, 0, 0));
                    DrawNode3D(line.p2, new Color4(1, 0, 0));
                    return;
                }
                break;
            }
        }

        /// <summary>
        /// Fills the shaded boxes: TargetBar entries go to targetBarNode, SubBar entries to subBarNode, and
        /// all other bars to barNode. Every box also gets black edges.
        /// </summary>
        private void DrawTargetBar3D(CadToolNestable tool)
        {
            try
            {
                // One tessellated box is built per pass and placed separately for each entry
                // through that entry's matrix.
                Poly3ExList lis = (unitBox.Clone() as Solid).FacesPolys();
                Triangle3List boxTriangles = new Triangle3List();
                foreach (Poly3Ex ex in lis)
                {
                    Triangle3List faceTriangles = Tesselator.Tesselate(ex);
                    if (faceTriangles != null)
                        boxTriangles.AddRange(faceTriangles);
                }

                Matrix34 matrix = null;
                Vector3 vector = null;
                bool onBegin = false;
                // Each bar's box is made this much larger in every direction, so its faces sit
                // just outside the bar itself.
                double growth = 0.02;
                foreach (object entry in theObjects)
                {
                    IBarNcBaseElement bar = null;
                    TargetBar targetBar = null;
                    SubBar subBar = null;
                    if ((entry is IBarNcBaseElement))
                    {
                        bar = entry as IBarNcBaseElement;
                    }
                    else if ((entry is TargetBar))
                    {
                        targetBar = entry as TargetBar;
                        if (targetBar != null)
                            bar = targetBar.Bar;
                    }
                    else
                    {
                        if (!(entry is SubBar))
                            continue;

                        subBar = entry as SubBar;

                        if (subBar != null)
                        {
                            bar = subBar.Bar;
                            // From this entry on, growth stays 0 for the rest of the loop.
                            growth = 0;
                        }
                    }
                    // matrix, vector and onBegin are reused between bars. GetBoxParameter fills them
                    // in again for each bar.
                    if ((bar == null) ||
                        !bar.GetBoxParameter(ref matrix, ref vector, ((NcBaseNode) bar.Bough).Tag as Vector3, ref onBegin))
                        continue;

                    // Example: with growth = 0.02, a 4 x 0.1 x 0.2 bar becomes 4.02 x 0.12 x 0.22.
                    // The x shift of -0.01 then centres it over both ends.
                    vector.x += growth;
                    vector.y += growth;
                    vector.z += growth;
                    // Scaling acts before the translation, because the half-size shifts use the
                    // grown sizes.
                    Matrix34 scaledMatrix = Matrix34.Scaling(vector.x, vector.y, vector.z) *
                                       Matrix34.Translation(0d - 0.5*growth, (-0.5*vector.y), (-0.5*vector.z)) *
                                       matrix;

                    // Hides the inherited lineColor field. The box edges below are always black,
                    // whatever the field holds.
                    Color4 lineColor;
                    if (targetBar != null)
                    {
                        foreach (Triangle3 tri in boxTriangles)
                        {
                            var trinew = new Triangle3(scaledMatrix.MultPoint(tri.p1), scaledMatrix.MultPoint(tri.p2),
                                scaledMatrix.MultPoint(tri.p3));
                            targetBarNode.AddVertex(trinew.p1, new Vector2(trinew.p1.x, trinew.p1.y));
                            targetBarNode.AddVertex(trinew.p2, new Vector2(trinew.p2.x, trinew.p2.y));
                            targetBarNode.AddVertex(trinew.p3, new Vector2(trinew.p3.x, trinew.p3.y));
                            targetBarNode.AddFace();
                        }
                    }
                    else if (subBar != null)
                    {
                        foreach (Triangle3 tri in boxTriangles)
                        {
                            var trinew = new Triangle3(scaledMatrix.MultPoint(tri.p1), scaledMatrix.MultPoint(tri.p2),
                                scaledMatrix.MultPoint(tri.p3));
                            subBarNode.AddVertex(trinew.p1, new Vector2(trinew.p1.x, trinew.p1.y));
                            subBarNode.AddVertex(trinew.p2, new Vector2(trinew.p2.x, trinew.p2.y));
                            subBarNode.AddVertex(trinew.p3, new Vector2(trinew.p3.x, trinew.p3.y));
                            subBarNode.AddFace();
                        }
                    }
                    else
                    {
                        foreach (Triangle3 tri in boxTriangles)
                        {
                            var trinew = new Triangle3(scaledMatrix.MultPoint(tri.p1), scaledMatrix.MultPoint(tri.p2),
                                scaledMatrix.MultPoint(tri.p3));
                            barNode.AddVertex(trinew.p1, new Vector2(trinew.p1.x, trinew.p1.y));
                            barNode.AddVertex(trinew.p2, new Vector2(trinew.p2.x, trinew.p2.y));
                            barNode.AddVertex(trinew.p3, new Vector2(trinew.p3.x, trinew.p3.y));
                            barNode.AddFace();
                        }
                    }

                    // Black edges are added for every box, whichever of the three nodes its faces
                    // went to.
                    lineColor = new Color4(Color.Black);
                    foreach (Poly3Ex ex in lis)
                    {
                        foreach (Poly3 contour in ex.Contours)
                        {
                            for (int i = 0; i < contour.Points.Count - 1; i++)
                            {
                                Vector3 p1 = contour.Points[i];
                                Vector3 p2 = contour.Points[i + 1];
                                var edgeLine = new ColoredLine3();
                                edgeLine.Line.p1.CopyValuesFrom(scaledMatrix.MultPoint(p1));
                                edgeLine.Line.p2.CopyValuesFrom(scaledMatrix.MultPoint(p2));
                                edgeLine.Color = lineColor;
                                edgeLine.Endless = false;
                                edgeLine.ParentNode = visuObject;
                                visuObject.Lines3D.Add(edgeLine);
                            }
                        }
                    }
                    if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxArrow))
                    {
                        // Arrows go into planeNode, so they are drawn opaque blue over the
                        // transparent box.
                        double arrowGrowth = 0.01;
                        Vector3 length;
                        if (onBegin)
                        {
                            // Unlike the 2D start arrow, there is no extra z offset here: the
                            // arrow is centred on the cross-section and covers x from 0 to 0.25.
                            length = new Vector3(vector.x, vector.y + arrowGrowth, vector.z + arrowGrowth);
                            scaledMatrix =
                                Matrix34.Scaling(0.25, length.y, length.z)*
                                Matrix34.Translation(0d + 0.0*0, (-0.5*length.y), (-0.5*length.z))*matrix;
                            foreach (Triangle3 triangle in startArrowTriangles)
                            {
                                var placed = new Triangle3(scaledMatrix.MultPoint(triangle.p1),
                                    scaledMatrix.MultPoint(triangle.p2), scaledMatrix.MultPoint(triangle.p3));
                                planeNode.AddVertex(placed.p1, new Vector2(placed.p1.x, placed.p1.y));
                                planeNode.AddVertex(placed.p2, new Vector2(placed.p2.x, placed.p2.y));
                                planeNode.AddVertex(placed.p3, new Vector2(placed.p3.x, placed.p3.y));
                                planeNode.AddFace();
                            }
                        }
                        else
                        {
                            length = new Vector3(vector.x, vector.y + arrowGrowth, vector.z + arrowGrowth);
                            // vector.x already includes growth. For a bar of length 4, it is 4.02,
                            // and the shift 4.02 - 0.02 = 4.00 puts the arrow from 3.75 to 4.00.
                            // After a SubBar sets growth to 0, the shift is the plain length.
                            scaledMatrix =
                                Matrix34.Scaling(0.25, length.y, length.z)*
                                Matrix34.Translation(vector.x - growth, (-0.5*length.y), (-0.5*length.z))*matrix;
                            foreach (Triangle3 triangle in endArrowTriangles)
                            {
                                var placed = new Triangle3(scaledMatrix.MultPoint(triangle.p1),
                                    scaledMatrix.MultPoint(triangle.p2), scaledMatrix.MultPoint(triangle.p3));
                                planeNode.AddVertex(placed.p1, new Vector2(placed.p1.x, placed.p1.y));
                                planeNode.AddVertex(placed.p2, new Vector2(placed.p2.x, placed.p2.y));
                                planeNode.AddVertex(placed.p3, new Vector2(placed.p3.x, placed.p3.y));
                                planeNode.AddFace();
                            }
                        }
                    }
                    if (FlagSet.AnyFlagsSet(flags, Cursor3dSelectBarFlags.boxPlane))
                    {
                        Vector3 tag = ((NcBaseNode) bar.Bough).Tag as Vector3;
                        if (tag != null)
                        {
                            var plane = tag.Tag as PlanePN;

                            if (plane != null)
                            {
                                var triList = plane.Point.Tag as Triangle3List;
                                // If DrawTriangleList3D fails, its handler clears all of
                                // planeNode, which includes the arrows and planes already added in
                                // this pass.
                                DrawTriangleList3D(triList);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from this method are logged under the name DrawBars3D.
                Logging.Log(this, "DrawBars3D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Adds each kept triangle twice, once as given and once with p1 and p3 swapped, so
        /// planeNode holds the face in both windings. For example, (a, b, c) also yields (c, b, a).
        /// The skip test is the same as in DrawTriangleList2D.
        /// </summary>
        private void DrawTriangleList3D(Triangle3List triList)
        {
            try
            {
                if (triList != null)
                {
                    foreach (Triangle3 tri in triList)
                    {
                        Vector3 origin = new Vector3(0, 0, 0);

                        if ((tri.p1 == origin) || (tri.p2 == origin) || (tri.p2 == tri.p3))
                            continue;

                        planeNode.AddVertex(tri.p1, new Vector2(tri.p1.x, tri.p1.y));
                        planeNode.AddVertex(tri.p2, new Vector2(tri.p2.x, tri.p2.y));
                        planeNode.AddVertex(tri.p3, new Vector2(tri.p3.x, tri.p3.y));
                        planeNode.AddFace();

                        // The swap is done on a clone, so the caller's triangle keeps its own
                        // order.
                        var flipped = tri.Clone() as Triangle3;
                        Vector3 p = flipped.p1;
                        flipped.p1 = flipped.p3;
                        flipped.p3 = p;

                        planeNode.AddVertex(flipped.p1, new Vector2(flipped.p1.x, flipped.p1.y));
                        planeNode.AddVertex(flipped.p2, new Vector2(flipped.p2.x, flipped.p2.y));
                        planeNode.AddVertex(flipped.p3, new Vector2(flipped.p3.x, flipped.p3.y));
                        planeNode.AddFace();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawTriangleList3D", ex, LoggingType.Error);
                // This wipes every face in planeNode, including those from earlier calls in the
                // same pass.
                planeNode.ClearGeometry();
            }
        }

        /// <summary>
        /// Each entry is cast to Triangle3List. Non-matching entries become null and add nothing.
        /// </summary>
        private void DrawPlane3D()
        {
            try
            {
                foreach (object entry in theObjects)
                {
                    Triangle3List triList = entry as Triangle3List;
                    DrawTriangleList3D(triList);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawPlane3D", ex, LoggingType.Error);
                planeNode.ClearGeometry();
            }
        }

        /// <summary>
        /// Draws a cross of three axis-parallel segments, each 0.2 long and centred on node. For
        /// example, node (1, 2, 3) gives x from 0.9 to 1.1, y from 1.9 to 2.1 and z from 2.9 to
        /// 3.1. The values are copied, so node itself is not changed.
        /// </summary>
        private void DrawNode3D(Vector3 node, Color4 col)
        {
            if (node == null)
                return;

            var line = new ColoredLine3();
            line.Color = col;
            line.Line.p1.CopyValuesFrom(node);
            line.Line.p1.x -= 0.1;
            line.Line.p2.CopyValuesFrom(node);
            line.Line.p2.x += 0.1;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);
            line = new ColoredLine3();
            line.Color = col;
            line.Line.p1.CopyValuesFrom(node);
            line.Line.p1.y -= 0.1;
            line.Line.p2.CopyValuesFrom(node);
            line.Line.p2.y += 0.1;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);
            line = new ColoredLine3();
            line.Color = col;
            line.Line.p1.CopyValuesFrom(node);
            line.Line.p1.z -= 0.1;
            line.Line.p2.CopyValuesFrom(node);
            line.Line.p2.z += 0.1;
            line.Endless = false;
            line.ParentNode = visuObject;
            visuObject.Lines3D.Add(line);
        }

        /// <summary>
        /// Marks the corners of plane triangles that have no Tag. A corner that compares equal to a
        /// new (0, 0, 0) vector gets no cross.
        /// </summary>
        private void DrawPlane3DPoints()
        {
            foreach (object entry in theObjects)
            {
                Triangle3List list = entry as Triangle3List;
                if (list != null)
                {
                    foreach (Triangle3 triangle in list)
                    {
                        if (triangle.Tag != null)
                            continue;

                        Vector3 origin = new Vector3(0, 0, 0);
                        if (triangle.p1 != origin)
                            DrawNode3D(triangle.p1, new Color4(1, 0, 0));

                        if (triangle.p2 != origin)
                            DrawNode3D(triangle.p2, new Color4(1, 0, 0));

                        if (triangle.p3 != origin)
                            DrawNode3D(triangle.p3, new Color4(1, 0, 0));
                    }
                }
            }
        }

        /// <summary>
        /// Empties the whole list. Any later draw shows nothing until new entries are added.
        /// </summary>
        public void ClearObjects()
        {
            theObjects.Clear();
        }

        /// <summary>
        /// Removes every entry whose type is type or derives from it or implements it. Matches are
        /// collected first, because removing from an ArrayList while enumerating it throws. Each
        /// duplicate sits in dels too, so all copies go. A null entry makes entry.GetType() throw.
        /// </summary>
        private void ClearType(Type type)
        {
            var dels = new ArrayList();
            foreach (object entry in theObjects)
            {
                Type entryType = entry.GetType();
                if ((entryType.Equals(type) || type.IsAssignableFrom(entryType)))
                    dels.Add(entry);
            }
            foreach (var del in dels)
            {
                theObjects.Remove(del);
            }
        }

        public void ClearTargetBars()
        {
            ClearType(typeof (TargetBar));
        }

        /// <summary>
        /// Removes every entry that implements IBarNcBaseElement. TargetBar and SubBar entries stay
        /// unless their own types implement that interface.
        /// </summary>
        public void ClearBars()
        {
            ClearType(typeof (IBarNcBaseElement));
        }

        public void ClearPlanes()
        {
            ClearType(typeof (Triangle3List));
        }

        public void ClearPlanePNs()
        {
            ClearType(typeof (PlanePN));
        }

        public void ClearLines()
        {
            ClearType(typeof (Line3));
        }

        public void ClearSystemNodes()
        {
            // Removes every Vector3 entry, which drops all system nodes at once.
            ClearType(typeof (Vector3));
        }

        /// <summary>
        /// No duplicate or null check is made: the same bar added twice is drawn twice, and a null
        /// entry later breaks ClearType.
        /// </summary>
        public void AddBar(IBarNcBaseElement Bar)
        {
            theObjects.Add(Bar);
        }

        internal void AddTargetBar(TargetBar bar)
        {
            theObjects.Add(bar);
        }

        public void AddPlane(Triangle3List triList)
        {
            theObjects.Add(triList);
        }

        public void AddLine(Line3 line)
        {
            theObjects.Add(line);
        }

        /// <summary>
        /// A change takes effect on the next Draw or Draw3D call, because both passes read flags
        /// afresh each time.
        /// </summary>
        public Cursor3dSelectBarFlags cursorFlags
        {
            get { return flags; }
            set { flags = value; }
        }

        /// <summary>
        /// The new solid shapes every box drawn from the next pass on, while the arrows keep their
        /// fixed unit shapes. A null value makes the next Clone call throw.
        /// </summary>
        public Solid TheUnitBox
        {
            set { unitBox = value; }
        }

    }
}
