/*
 * Draws a live cursor preview for a CAD tool in both 2D and 3D views, driven by the cursor's flag
 * mask. The drawing takes the tool's picked points, reference plane, snap data and roof surfaces
 * and turns them into lines and filled triangles. Draw handles 2D: it clears the lines, runs
 * Draw2DPrimitives, and hands the lines to the base cursor. Draw3D handles 3D: it empties the
 * three coloured geometry nodes and the 3D line list, runs Draw3DPrimitives, and adds the group
 * node to the 3D view. Bars are made by cloning one shared unit-box solid and scaling it along
 * each axis. Each Draw2DPrimitives/Draw3DPrimitives pass must follow a clear, because every helper
 * only appends.
 */
using System;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Color = System.Drawing.Color;
using Brivelin.CyVisu;
using Brivelin.CyUtil;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Addin;
using FenviVan.MelvaTix.CCOs;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.BaseSpace;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyRoof;
using Brivelin.CySolid;
using Brivelin.CyCore;
using System.Drawing;
using FenviVan.MelvaTix.Elements;

namespace DortaRo.Common.Tools
{
    /// <summary>
    /// Cursor for tools of type CadTool3dUniversal. If the owning Tool is any other type, both
    /// primitive passes return before drawing anything.
    /// </summary>
    public class Cursor3dUniversal : Cursor
    {
        /// <summary>
        /// Triangles go to one of three nodes by purpose. Red (50% transparent) takes bars, slabs
        /// and polygons. Yellow (opaque) takes the arrow block at a bar's end. Green (50%
        /// transparent) takes the surface under the cursor. All three are children of visuObject
        /// and are cleared at the start of every Draw3D.
        /// </summary>
        protected readonly IGeometryNode nodeRed;
        protected readonly IGeometryNode nodeYellow;
        protected readonly IGeometryNode nodeGreen;

        // structure:
        /*
		 * visuObject: Lines for 2D drawing and
		 * 3x GeometryNode for drawing of surfaces so that different colors can be used for each.
		 * */

        private bool crossWireOnIntersection = false;
        /// <summary>
        /// Template solid for all bar geometry. Each bar clones it, or uses its tessellated faces,
        /// and scales it by length, width and height, so it must keep unit extents. The constructor
        /// fills it with a 1x1x1 box, and the TheUnitBox setter can replace it.
        /// </summary>
        private Solid _theUnitBox = new Solid();

        /// <summary>
        /// Bit mask that chooses which primitives Draw2DPrimitives and Draw3DPrimitives produce;
        /// tests use FlagSet.AnyFlagsSet. The default shows only the surface under the cursor.
        /// </summary>
        private Cursor3dUniversalFlags cursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;

        /// <summary>
        /// Builds the scene graph once per cursor. visuObject is a group node holding three
        /// geometry nodes, each with its own material, so one pass can draw surfaces in different
        /// colours.
        /// </summary>
        public Cursor3dUniversal(Tool tool)
            : base(tool)
        {
            visuObject = SceneManager.CreateGroupNode();
            // LockDispose is set on the group node, which is handed to the 3D view on every Draw3D
            // and then refilled in place.
            visuObject.LockDispose = true;

            nodeRed = SceneManager.CreateGeometryNode();
            nodeYellow = SceneManager.CreateGeometryNode();
            nodeGreen = SceneManager.CreateGeometryNode();

            nodeRed.Parent = visuObject;
            nodeYellow.Parent = visuObject;
            nodeGreen.Parent = visuObject;

            // Each node needs its own material so its colour and transparency can be set
            // separately. Red and green get 0.5 transparency; yellow keeps the material's default.
            nodeRed.Material = SceneManager.CreateBaseMaterial();
            nodeYellow.Material = SceneManager.CreateBaseMaterial();
            nodeGreen.Material = SceneManager.CreateBaseMaterial();
            nodeRed.Material.BaseColor = new Color4(1, 0, 0);
            nodeRed.Material.Transparency = 0.5f;
            nodeYellow.Material.BaseColor = new Color4(1, 1, 0);
            nodeGreen.Material.BaseColor = new Color4(0, 1, 0);
            nodeGreen.Material.Transparency = 0.5f;

            // Builds the unit box once here, so bar drawing only has to clone or transform it.
            _theUnitBox.Box(new Vector3(1, 1, 1));
        }

        #region 2D

        /// <summary>
        /// Adds one segment to the inherited 2D line list. The segment is drawn when Draw calls
        /// base.Draw.
        /// </summary>
        protected void DrawLine2D(Vector3 point1, Vector3 point2)
        {
            Lines3DAddLine(new Line3(point1, point2));
        }

        /// <summary>
        /// Adds an X of two diagonals at z = 0, each reaching size from point in x and y. For
        /// example, point (5,5) with size 1 gives (4,4)-(6,6) and (6,4)-(4,6).
        /// </summary>
        protected void DrawCrosswire2D(Vector3 point, double size)
        {
            DrawLine2D(new Vector3(point.x - size, point.y - size, 0), new Vector3(point.x + size, point.y + size, 0));
            DrawLine2D(new Vector3(point.x + size, point.y - size, 0), new Vector3(point.x - size, point.y + size, 0));
        }

        /// <summary>
        /// 2D bar preview. Draws an optional rubber band from P1 to TargetPoint, then outlines the
        /// bar boxes. With no stored axes, one axis from P1 to TargetPoint is used. Nothing is
        /// drawn until the tool has a positive Count or at least one axis.
        /// </summary>
        private void DrawBarLines2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count > 0 || theTool.AxisList.Count > 0)
            {
                // The inherited line colour and width are taken from the tool before any line is
                // added in this pass.
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                Line3 rubberLine = null;

                // The rubber band is skipped only when noRubberBand is set.
                if (!FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.noRubberBand))
                {
                    rubberLine = new Line3();
                    rubberLine.p1.CopyValuesFrom(theTool.P1);
                    rubberLine.p2.CopyValuesFrom(theTool.TargetPoint);
                    Lines3DAddLine(rubberLine);
                }

                // If the tool has no stored axes, a single temporary axis is built from P1 to
                // TargetPoint, so the bar follows the cursor.
                if (theTool.AxisList.Count < 1)
                {
                    Line3List axisList = new Line3List();
                    axisList.Add(new Line3(theTool.P1, theTool.TargetPoint));
                    DrawSolidBar2D(theTool, axisList);
                }
                else
                {
                    DrawSolidBar2D(theTool, theTool.AxisList);
                }
            }
        }

        /// <summary>
        /// Outlines the roof surface under the cursor as a closed loop. Then it adds the hatch
        /// lines of the first cached surface representation whose roofSurface has the same Tag.
        /// </summary>
        protected void DrawRoofSurface2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.CurrRoofSurface != null)
            {
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                // j wraps to 0 on the last point, which closes the loop. For 4 points the edges
                // are 0-1, 1-2, 2-3 and 3-0.
                for (int i = 0; i < theTool.CurrRoofSurface.PointCount; i++)
                {
                    int j = 0;
                    if ((i + 1) < theTool.CurrRoofSurface.PointCount)
                    {
                        j = i + 1;
                    }

                    Line3 l = new Line3();
                    l.p1.CopyValuesFrom(theTool.CurrRoofSurface.Points[i]);
                    l.p2.CopyValuesFrom(theTool.CurrRoofSurface.Points[j]);

                    Lines3DAddLine(l);
                }

                // Matching is by Tag, and break stops at the first match, so only one cached
                // entry's hatch lines are drawn.
                if (theTool.GlobalRoofSurfacesRep != null)
                {
                    foreach (RepRoofSurface r in theTool.GlobalRoofSurfacesRep)
                    {
                        if (theTool.CurrRoofSurface.Tag == r.roofSurface.Tag)
                        {
                            for (int i = 0; i < r.hatchLines.Count; i++)
                            {
                                Lines3DAddLine(r.hatchLines[i]);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 3D highlight of the single roof surface under the cursor, drawn as a slab through
        /// LocalDrawSlab3D. It needs a BaseRoofSurface tag with at least three points and a
        /// BaseRoofShape parent; the shape's level Z lifts the slab.
        /// </summary>
        private void DrawRoofSurfaceUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                if (theTool.CurrRoofSurface != null)
                {
                    if (theTool.CurrRoofSurface.Tag is BaseRoofSurface && theTool.CurrRoofSurface.PointCount > 2)
                    {
                        BaseRoofSurface roofSurface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                        BaseRoofShape bs = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (bs != null)
                        {
                            Poly3 poly = theTool.CurrRoofSurface;
                            // The slab is swept one unit up the world z axis from the surface
                            // polygon.
                            Vector3 sweepVec = new Vector3(0, 0, 1);

                            LocalDrawSlab3D(poly, sweepVec, null, bs.GetLevelZ());
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and the green node is emptied. The exception does not stop the
                // rest of Draw3DPrimitives.
                Logging.Log(this, "DrawRoofSurfaceUnderCursor3D", exc, LoggingType.Error);
                nodeGreen.ClearGeometry();
            }
        }

        /// <summary>
        /// 2D outline of the whole roof containing the surface under the cursor. The roof is found
        /// through the BaseRoofShape parent of the current surface's tag. Every cached surface
        /// whose own tag leads to that same shape has its closed outline and hatch lines drawn.
        /// </summary>
        protected virtual void DrawRoofUnderCursor2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.CurrRoofSurface != null)
            {
                lineColor = theTool.CursorLineColor;
                lineWidth = theTool.CursorLineWidth;

                BaseRoofSurface roofSurface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                if (roofSurface != null)
                {
                    BaseRoofShape roofShape = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                    // Requires the cached representation list, which Tool provides. Unlike
                    // DrawRoofSurface2D, there is no break here, so every surface of the matching
                    // shape is drawn.
                    if (roofShape != null && theTool.GlobalRoofSurfacesRep != null)
                    {
                        foreach (RepRoofSurface r in theTool.GlobalRoofSurfacesRep)
                        {
                            BaseRoofSurface brs1 = (r.roofSurface.Tag as BaseRoofSurface);
                            // Cached surfaces whose Tag is not a BaseRoofSurface are skipped.
                            if (brs1 == null) continue;
                            BaseRoofShape roofShapeFromTag = brs1.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            // Shapes are compared with ==, so a surface is drawn only when its
                            // parent is the same shape found for the current surface.
                            if (roofShape == roofShapeFromTag)
                            {
                                for (int i = 0; i < r.roofSurface.PointCount; i++)
                                {
                                    int j = 0;
                                    if ((i + 1) < r.roofSurface.PointCount)
                                    {
                                        j = i + 1;
                                    }

                                    Line3 l = new Line3();
                                    l.p1.CopyValuesFrom(r.roofSurface.Points[i]);
                                    l.p2.CopyValuesFrom(r.roofSurface.Points[j]);

                                    Lines3DAddLine(l);
                                }

                                for (int i = 0; i < r.hatchLines.Count; i++)
                                {
                                    Lines3DAddLine(r.hatchLines[i]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 2D version of the reference-edge and plumb construction. It uses the same geometry as
        /// DrawEdgeAndPlumbEdge3D, but adds each line through Lines3DAddLine. Only each
        /// ColoredLine3's Line is passed on, so the colours set here do not reach the 2D line list.
        /// </summary>
        private void DrawEdgeAndPlumbEdge2D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                if (theTool.Referenceplane != null)
                {
                    ColoredLine3 cl = new ColoredLine3();

                    // Each line is offset 0.001 along the reference plane normal, so it lies just
                    // off the plane instead of on surfaces in it.
                    Vector3 adjNormal = theTool.Referenceplane.Normal * 0.001;

                    if (theTool.RefEdge.Length > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(1, 0, 0);
                        cl.Line.p1.CopyValuesFrom(theTool.RefEdge.p1 + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.RefEdge.p2 + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        Lines3DAddLine(cl.Line);
                    }

                    // pP3 is the result of PerpendicularPoint for P3 against the reference edge. A
                    // null result ends the drawing after the reference edge.
                    Vector3 pP3 = CadTool3dUniversal.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
                    if (pP3 == null) return;

                    // If P3 lies within 0.001 of pP3 there is no plumb line to show, so drawing
                    // stops here.
                    if (pP3.GetDistanceTo(theTool.P3) < 0.001) return;

                    cl = new ColoredLine3();
                    cl.Color = new Color4(1, 0, 0);
                    cl.Line.p1.CopyValuesFrom(pP3 + adjNormal);
                    cl.Line.p2.CopyValuesFrom(theTool.P3 + adjNormal);
                    cl.Endless = false;
                    cl.ParentNode = visuObject;
                    Lines3DAddLine(cl.Line);

                    Vector3 pTarget = CadTool3dUniversal.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
                    if (pTarget == null) return;

                    // tP3 is pTarget moved by the same offset that separates P3 from pP3. If
                    // PerpendicularPoint yields feet on the edge, take edge (0,0,0)-(10,0,0), P3
                    // (2,3,0) and target (7,1,0): the feet are (2,0,0) and (7,0,0), and tP3 =
                    // (7,3,0).
                    Vector3 tP3 = pTarget + (theTool.P3 - pP3);
                    if (pTarget.GetDistanceTo(theTool.TargetPoint) > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(1, 0, 0);
                        cl.Line.p1.CopyValuesFrom(pTarget + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.TargetPoint + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        Lines3DAddLine(cl.Line);
                    }

                    // The connector from tP3 to P3 is drawn only when they differ by more than
                    // 0.001. In the example above it runs from (7,3,0) to (2,3,0), parallel to the
                    // edge.
                    if (tP3.GetDistanceTo(theTool.P3) > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(0, 1, 0);
                        cl.Line.p1.CopyValuesFrom(tP3 + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.P3 + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        Lines3DAddLine(cl.Line);
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawEdgeAndPlumbEdge2D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// Runs every 2D helper whose flag is set, in a fixed order; more than one can add lines in
        /// the same pass. It returns at once if the Tool is not a CadTool3dUniversal.
        /// </summary>
        protected virtual void Draw2DPrimitives(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            CadTool3dUniversal theTool = Tool as CadTool3dUniversal;
            if (theTool == null) return;

            // The same DrawBarLines2D call serves solid and wireframe bars, because in 2D both are
            // drawn as outlines.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEle) || FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
            {
                DrawBarLines2D(theTool, point);
            }

            // The point argument is not read by DrawBarLines2D, so this call gives the same lines
            // as the call above. If both flag groups are set, the bar is outlined twice.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))
            {
                DrawBarLines2D(theTool, theTool.P2);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor))
            {
                DrawRoofSurface2D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.roofUnderCursor))
            {
                DrawRoofUnderCursor2D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.edgeAndPlumbEdge))
            {
                DrawEdgeAndPlumbEdge2D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.polygon))
            {
                DrawPolygon2D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.rect))
            {
                DrawRect2D(theTool, point);
            }
        }

        /// <summary>
        /// 2D entry point. The line list is cleared first because every helper only appends.
        /// Without the clear, lines from earlier frames would pile up.
        /// </summary>
        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            Lines3DClear();
            Draw2DPrimitives(graphics, viewMap, point);
            // The base cursor gets a zero vector instead of the cursor point, so only the lines
            // gathered here define what it draws.
            base.Draw(graphics, viewMap, new Vector3());
        }

        #endregion 2D

        #region 3D

        /// <summary>
        /// Adds three lines of the given colour through point, one along each world axis, each of
        /// length 2 x size. A null point draws nothing.
        /// </summary>
        protected void DrawCrosswire3D(Vector3 point, double size, Color4 col)
        {
            if (point == null) return;

            ColoredLine3 cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.CopyValuesFrom(point);
            cl.Line.p1.x -= size;
            cl.Line.p2.CopyValuesFrom(point);
            cl.Line.p2.x += size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.CopyValuesFrom(point);
            cl.Line.p1.y -= size;
            cl.Line.p2.CopyValuesFrom(point);
            cl.Line.p2.y += size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.CopyValuesFrom(point);
            cl.Line.p1.z -= size;
            cl.Line.p2.CopyValuesFrom(point);
            cl.Line.p2.z += size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);
        }

        /// <summary>
        /// Adds the 12 edges of an axis-aligned cube centred on point, with half edge length size.
        /// Four edges lie in the y = -size face, four in the y = +size face, and four join them
        /// along y. A null point draws nothing.
        /// </summary>
        private void DrawBox(Vector3 point, double size, Color4 col)
        {
            if (point == null) return;

            ColoredLine3 cl = new ColoredLine3();

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y - size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y - size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y - size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y - size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y + size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y + size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y + size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y + size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z - size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z - size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x + size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x + size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);

            cl = new ColoredLine3();
            cl.Color = col;
            cl.Line.p1.x = point.x - size;
            cl.Line.p1.y = point.y - size;
            cl.Line.p1.z = point.z + size;
            cl.Line.p2.x = point.x - size;
            cl.Line.p2.y = point.y + size;
            cl.Line.p2.z = point.z + size;
            cl.Endless = false;
            cl.ParentNode = visuObject;
            visuObject.Lines3D.Add(cl);
        }

        /// <summary>
        /// Always draws a red crosswire at targetPoint. If crossWireBox is set, it adds a box at
        /// point, red when CrossWireOnIntersection is true and blue otherwise. When a reference
        /// plane exists and point lies more than 0.001 from targetPoint, it also draws a blue
        /// crosswire at point and a green line joining the two.
        /// </summary>
        protected void DrawCrosswire3D(PlanePN paraRefPlane, double size, Vector3 targetPoint, Vector3 point)
        {
            DrawCrosswire3D(targetPoint, size, new Color4(1, 0, 0));

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.crossWireBox))
            {
                if (crossWireOnIntersection)
                {
                    DrawBox(point, size, new Color4(1, 0, 0));
                }
                else
                {
                    DrawBox(point, size, new Color4(0, 0, 1));
                }
            }

            // point is dereferenced here even though the box call above tolerates null, so point
            // must be non-null whenever paraRefPlane is non-null.
            if (paraRefPlane != null && point.GetDistanceTo(targetPoint) > 0.001)
            {
                DrawCrosswire3D(point, size, new Color4(0, 0, 1));

                ColoredLine3 cl = new ColoredLine3();
                cl.Color = new Color4(0, 1, 0);
                cl.Line.p1.CopyValuesFrom(targetPoint);
                cl.Line.p2.CopyValuesFrom(point);
                cl.Endless = false;
                cl.ParentNode = visuObject;
                visuObject.Lines3D.Add(cl);
            }
        }

        /// <summary>
        /// Crosswire size comes from the tool's world snap radius. When that radius is zero or
        /// negative, 0.1 is used.
        /// </summary>
        private void DrawCrosswire3D(CadTool3dUniversal theTool, Vector3 point)
        {
            double size = 0.1;
            double tmp = theTool.GetWourldSnapRadius();
            if (tmp > 0) size = tmp;

            DrawCrosswire3D(theTool.Referenceplane, size, theTool.TargetPoint, point);
        }

        #region DrawBar3D

        /// <summary>
        /// Builds one bar from a basis matrix and a size vector (x = length, y = width, z =
        /// height). The bar can be red triangles, white wireframe lines, or both, and may get a
        /// yellow end block. Bars shorter than 0.01 are skipped.
        /// </summary>
        private void DrawBar3D(Matrix34 basisMat, Vector3 barParaVec)
        {
            try
            {
                double length = barParaVec.x;         // in x-direction
                if (length < 0.01) return;

                Solid lSolid = _theUnitBox.Clone() as Solid;

                double width = barParaVec.y;          // in y-direction
                double height = barParaVec.z;         // in z-direction

                // Scales the unit box to the bar size, shifts it by half the width in y and the
                // full height in z, and places it with the basis matrix. If the box spans 0..1 on
                // each axis, the bar is centred sideways on the axis and hangs below it.
                Matrix34 m = Matrix34.Scaling(length, width, height) * Matrix34.Translation(0, -0.5 * width, -1 * height) * basisMat;

                lSolid.Transform(new Matrix4(m));
                Poly3ExList theListOfSolidPolys = lSolid.FacesPolys();

                // draw bar as solid
                if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEle))
                {
                    foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                    {
                        // Each face polygon is triangulated, and its triangles are added to the
                        // red node. The texture coordinates are simply the x and y of each world
                        // vertex.
                        Triangle3List listForBarAsSolid = Tesselator.Tesselate(solidPoly);
                        if (listForBarAsSolid != null)
                        {
                            foreach (Triangle3 t3 in listForBarAsSolid)
                            {
                                nodeRed.AddVertex(t3.p1, new Vector2(t3.p1.x, t3.p1.y));
                                nodeRed.AddVertex(t3.p2, new Vector2(t3.p2.x, t3.p2.y));
                                nodeRed.AddVertex(t3.p3, new Vector2(t3.p3.x, t3.p3.y));
                                nodeRed.AddFace();
                            }
                        }
                    }
                }

                // draw bar as wireframe
                if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
                {
                    // Wireframe edges join consecutive contour points only, with no wrap back to
                    // the first point. A closing segment appears only if the contour repeats its
                    // start point.
                    Color4 col = new Color4(1, 1, 1);

                    foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                    {
                        foreach (Poly3 poly in solidPoly.Contours)
                        {
                            for (int i = 0; i < poly.Points.Count - 1; i++)
                            {
                                ColoredLine3 cl = new ColoredLine3();
                                cl.Line.p1.CopyValuesFrom(poly.Points[i]);
                                cl.Line.p2.CopyValuesFrom(poly.Points[i + 1]);
                                cl.Color = col;
                                cl.Endless = false;
                                cl.ParentNode = visuObject;
                                visuObject.Lines3D.Add(cl);
                            }
                        }
                    }
                }

                // draw small arrow from start to end of bar
                lSolid = _theUnitBox.Clone() as Solid;

                if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                {
                    // The end block is the bar's cross-section enlarged by offset (0.005) and
                    // shifted back by half of it, so it slightly encloses the bar. It is d long
                    // and placed so it ends at the bar's far end.
                    double offset = 0.005;
                    double d = 0.2;
                    // A short bar gets a shorter block. For length 0.05, 0.2 > 0.15, so d becomes
                    // 0.015. For length 0.5 the test fails and d stays 0.2.
                    if (d > length + 0.1) d = 0.3 * length;

                    m = Matrix34.Scaling(d, width + offset, height + offset)
                        * Matrix34.Translation(0, -0.5 * width, -1 * height)
                        * Matrix34.Translation(length - d, -0.5 * offset, -0.5 * offset)
                        * basisMat;

                    lSolid.Transform(new Matrix4(m));
                    theListOfSolidPolys = lSolid.FacesPolys();

                    foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                    {
                        Triangle3List listForBarAsSolid = Tesselator.Tesselate(solidPoly);
                        if (listForBarAsSolid != null)
                        {
                            foreach (Triangle3 t3 in listForBarAsSolid)
                            {
                                nodeYellow.AddVertex(t3.p1, new Vector2(t3.p1.x, t3.p1.y));
                                nodeYellow.AddVertex(t3.p2, new Vector2(t3.p2.x, t3.p2.y));
                                nodeYellow.AddVertex(t3.p3, new Vector2(t3.p3.x, t3.p3.y));
                                nodeYellow.AddFace();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawBar3D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// Draws a bar along each axis in the list. The unit box is triangulated once and reused,
        /// and each triangle is transformed per axis instead of cloning the solid. The
        /// cross-section comes from the tool unless the axis start point's Tag carries a Vector3
        /// override. Exceptions are logged and drawing of the remaining axes stops.
        /// </summary>
        private void DrawSolidBar3D(CadTool3dUniversal theTool, Line3List axisList)
        {
            try
            {
                Solid lSolid = _theUnitBox.Clone() as Solid;
                double length = 0.0;
                double width = theTool.CrossSectionWidth;         // in y-direction
                double height = theTool.CrossSectionHeight;         // in z-direction
                double offset = 0.005;
                double d = 0.2;

                Poly3ExList theListOfSolidPolys = lSolid.FacesPolys();
                Triangle3List listForBarAsSolid = null;

                // Triangles are prepared only for solid bar modes. listForBarAsSolid stays null in
                // wireframe-only mode, and that null later also turns off the end block.
                if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEle) || FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))
                {
                    listForBarAsSolid = new Triangle3List();
                    foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                    {
                        Triangle3List tmpTriangleList = Tesselator.Tesselate(solidPoly);
                        if (tmpTriangleList != null)
                        {
                            listForBarAsSolid.AddRange(tmpTriangleList);
                        }
                    }
                }

                // width and height are reset from the tool on every axis, so an override on one
                // axis does not carry into the next.
                foreach (Line3 axis in axisList)
                {
                    length = axis.Length;
                    width = theTool.CrossSectionWidth;
                    height = theTool.CrossSectionHeight;

                    // Axes shorter than 0.001 are skipped. This check runs before GetBarMatrix,
                    // which therefore never sees them.
                    if (Util.Abs(length) < 0.001) continue;

                    Matrix34 basisMat = theTool.GetBarMatrix(axis);                   // basis matrix for bar

                    // Columns and beams have different cose
                    // Width in Y direction is stored in y val of start vect
                    // Height in Z direction is stored in z val of start vect
                    Vector3 vBar = axis.p1.Tag as Vector3;
                    if (vBar != null)
                    {
                        width = vBar.y;
                        height = vBar.z;
                    }

                    // Nothing is drawn for an axis unless solid triangles exist or wireframe mode
                    // is on.
                    if (listForBarAsSolid != null || FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
                    {
                        // Same scale, offset and basis order as in DrawBar3D. Here it is applied
                        // point by point with MultPoint to the prepared triangles and contour
                        // points.
                        Matrix34 ma = Matrix34.Scaling(length, width, height) * Matrix34.Translation(0, -0.5 * width, -1 * height) * basisMat;

                        if (listForBarAsSolid != null)
                        foreach (Triangle3 t in listForBarAsSolid)
                        {
                            Triangle3 tt = new Triangle3(
                                ma.MultPoint(t.p1),
                                ma.MultPoint(t.p2),
                                ma.MultPoint(t.p3));

                            nodeRed.AddVertex(tt.p1, new Vector2(tt.p1.x, tt.p1.y));
                            nodeRed.AddVertex(tt.p2, new Vector2(tt.p2.x, tt.p2.y));
                            nodeRed.AddVertex(tt.p3, new Vector2(tt.p3.x, tt.p3.y));
                            nodeRed.AddFace();
                        }

                        // draw bar as wireframe
                        if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
                        {
                            // Wireframe here is black, while DrawBar3D uses white.
                            Color4 col = new Color4(Color.Black);

                            foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                            {
                                foreach (Poly3 poly in solidPoly.Contours)
                                {
                                    for (int i = 0; i < poly.Points.Count - 1; i++)
                                    {
                                        ColoredLine3 cl = new ColoredLine3();
                                        cl.Line.p1.CopyValuesFrom(ma.MultPoint(poly.Points[i]));
                                        cl.Line.p2.CopyValuesFrom(ma.MultPoint(poly.Points[i + 1]));
                                        cl.Color = col;
                                        cl.Endless = false;
                                        cl.ParentNode = visuObject;
                                        visuObject.Lines3D.Add(cl);
                                    }
                                }
                            }
                        }

                        // The end block needs the solid triangles, so it does not appear in
                        // wireframe-only mode.
                        if (listForBarAsSolid != null && FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                        {// small arrow from start to end of bar
                            // d is declared outside the loop. Once a short axis reduces it, the
                            // smaller value stays in use for every later axis in the same call.
                            if (d > length + 0.1) d = 0.3 * length;

                            ma = Matrix34.Scaling(d, width + offset, height + offset)
                                * Matrix34.Translation(0, -0.5 * width, -1 * height)
                                * Matrix34.Translation(length - d, -0.5 * offset, -0.5 * offset)
                                * basisMat;

                            foreach (Triangle3 t3 in listForBarAsSolid)
                            {
                                Triangle3 tt = new Triangle3(
                                    ma.MultPoint(t3.p1),
                                    ma.MultPoint(t3.p2),
                                    ma.MultPoint(t3.p3));

                                nodeYellow.AddVertex(tt.p1, new Vector2(tt.p1.x, tt.p1.y));
                                nodeYellow.AddVertex(tt.p2, new Vector2(tt.p2.x, tt.p2.y));
                                nodeYellow.AddVertex(tt.p3, new Vector2(tt.p3.x, tt.p3.y));
                                nodeYellow.AddFace();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawBar3DList", exc, LoggingType.Error);
            }
        }

        #endregion DrawBar3D

        #region DrawSolidBar2D

        /// <summary>
        /// 2D counterpart of DrawSolidBar3D. Each face contour of the scaled unit box is added as a
        /// polyline, and an optional end-block outline is added the same way. The method has no try
        /// block, so a failure here propagates out of Draw.
        /// </summary>
        private void DrawSolidBar2D(CadTool3dUniversal theTool, Line3List axisList)
        {
            Solid lSolid = _theUnitBox.Clone() as Solid;
            double length = 0.0;
            double width = theTool.CrossSectionWidth;         // in y-direction
            double height = theTool.CrossSectionHeight;         // in z-direction

            // The whole method returns if the tool's default width or height is below 0.0001. This
            // runs before any per-axis override through the axis Tag.
            if (width < 0.0001 || height < 0.0001)
                return;

            double offset = 0.005;
            double d = 0.2;

            Poly3ExList theListOfSolidPolys = lSolid.FacesPolys();

            foreach (Line3 axis in axisList)
            {
                length = axis.Length;
                width = theTool.CrossSectionWidth;
                height = theTool.CrossSectionHeight;

                if (Util.Abs(length) < 0.001) continue;

                Matrix34 basisMat = theTool.GetBarMatrix(axis);                   // basis matrix for bar

                // Columns and beams have different cose
                // Width in Y direction is stored in y val of start vect
                // Height in Z direction is stored in z val of start vect
                Vector3 vBar = axis.p1.Tag as Vector3;
                if (vBar != null)
                {
                    width = vBar.y;
                    height = vBar.z;
                }

                // Same placement as the 3D bars: scaled to length, width and height, offset to
                // centre sideways and hang below the axis, then moved into place by GetBarMatrix.
                Matrix34 ma = Matrix34.Scaling(length, width, height) * Matrix34.Translation(0, -0.5 * width, -1 * height) * basisMat;

                foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                {
                    foreach (Poly3 poly in solidPoly.Contours)
                    {
                        Poly3 poly1 = new Poly3();
                        foreach (Vector3 v in poly.Points)
                        {
                            poly1.Points.Add(ma.MultPoint(v));
                        }
                        // Lines3DAddPoly receives the transformed contour of each face. A box
                        // gives six contours, each one face.
                        Lines3DAddPoly(poly1);
                    }
                }

                // End-block outline rule: d shrinks to 0.3 x length when 0.2 exceeds length + 0.1,
                // and it is not reset for later axes.
                if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleArrowOnEnd))
                {
                    if (d > length + 0.1) d = 0.3 * length;

                    ma = Matrix34.Scaling(d, width + offset, height + offset)
                        * Matrix34.Translation(0, -0.5 * width, -1 * height)
                        * Matrix34.Translation(length - d, -0.5 * offset, -0.5 * offset)
                        * basisMat;

                    foreach (Poly3Ex solidPoly in theListOfSolidPolys)
                    {
                        foreach (Poly3 poly in solidPoly.Contours)
                        {
                            Poly3 poly1 = new Poly3();
                            foreach (Vector3 v in poly.Points)
                            {
                                poly1.Points.Add(ma.MultPoint(v));
                            }
                            Lines3DAddPoly(poly1);
                        }
                    }
                }
            }
        }

        #endregion DrawSolidBar2D

        /// <summary>
        /// 3D bar preview. It draws nothing until the tool has a positive Count or stored axes.
        /// Bars come from DrawSolidBar3D, with a single axis from P1 to point when no axes are
        /// stored, and an optional rubber band from P1 to point.
        /// </summary>
        private void DrawBarLines3D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count > 0 || theTool.AxisList.Count > 0)
            {
                ColoredLine3 rubberLine = null;

                // The rubber band gets no explicit colour, so it keeps the ColoredLine3 default.
                if (!FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.noRubberBand))
                {
                    rubberLine = new ColoredLine3();
                    rubberLine.Line.p1.CopyValuesFrom(theTool.P1);
                    rubberLine.Line.p2.CopyValuesFrom(point);
                    rubberLine.Endless = false;
                    rubberLine.ParentNode = visuObject;
                }

                // The temporary axis uses clones of P1 and point, so it holds its own Vector3
                // instances rather than the tool's.
                if (theTool.AxisList.Count < 1)
                {
                    Line3List axisList = new Line3List();

                    axisList.Add(new Line3(theTool.P1.Clone() as Vector3, point.Clone() as Vector3));
                    DrawSolidBar3D(theTool, axisList);
                }
                else
                {
                    DrawSolidBar3D(theTool, theTool.AxisList);
                }

                // The rubber band is added to the line list after the bar lines from
                // DrawSolidBar3D.
                if (rubberLine != null)
                {
                    visuObject.Lines3D.Add(rubberLine);
                }
            }
        }

        /// <summary>
        /// Triangle area as half the length of the cross product of two edge vectors. For (0,0,0),
        /// (2,0,0), (0,3,0) the cross product is (0,0,6), so the area is 3.
        /// </summary>
        private static double GetAreaFromCoplanerTriangle(Triangle3 thisTriangle)
        {
            Vector3 EdgeVec1 = thisTriangle.p2 - thisTriangle.p1;
            Vector3 EdgeVec2 = thisTriangle.p3 - thisTriangle.p1;
            Vector3 crossProd = Vector3.CrossProduct(EdgeVec1, EdgeVec2);
            return Util.Abs(0.5 * crossProd.Length);
        }

        /// <summary>
        /// Fills the green node with the triangles returned by SurfaceUnderCursor. A null result
        /// draws nothing. On error the green node is cleared, so a partly filled surface is not
        /// shown.
        /// </summary>
        protected void DrawSurfaceUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                Triangle3List tL = SurfaceUnderCursor(theTool, point);
                if (tL == null)
                {
                    return;
                }

                foreach (Triangle3 t in tL)
                {
                    nodeGreen.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                    nodeGreen.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                    nodeGreen.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                    nodeGreen.AddFace();
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawSurfaceUnderCursor3D", exc, LoggingType.Error);
                nodeGreen.ClearGeometry();
            }
        }

        /// <summary>
        /// Draws a prism from a polygon: its edges and vertical lines as 3D lines, and its two caps
        /// and side walls as red triangles. The input is cloned, so the caller's polygon is not
        /// moved by levelZ. A null col keeps the default line colour.
        /// </summary>
        protected void LocalDrawSlab3D(Poly3 polyIN, Vector3 sweepVec, Color4 col, double levelZ = 0)
        {
            try
            {
                Poly3 poly = polyIN.Clone() as Poly3;
                poly.Translate(0, 0, levelZ);

                // swept is the raised copy of the polygon: every point moved by sweepVec, keeping
                // the same index order.
                Poly3 swept = new Poly3();
                foreach (Vector3 v in poly.Points)
                {
                    swept.Points.Add(v + sweepVec);
                }

                // Adds three lines per point: the base edge i-j, the matching swept edge, and the
                // vertical from point i to its swept copy. j wraps, so n points give 3n lines.
                for (int i = 0; i < poly.Points.Count; i++)
                {
                    int j = (i + 1) % poly.Points.Count;
                    ColoredLine3 edgeLine = new ColoredLine3();
                    if (col != null) edgeLine.Color = col;
                    edgeLine.Line.p1.CopyValuesFrom(poly.Points[i]);
                    edgeLine.Line.p2.CopyValuesFrom(poly.Points[j]);
                    edgeLine.Endless = false;
                    edgeLine.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edgeLine);

                    edgeLine = new ColoredLine3();
                    if (col != null) edgeLine.Color = col;
                    edgeLine.Line.p1.CopyValuesFrom(swept.Points[i]);
                    edgeLine.Line.p2.CopyValuesFrom(swept.Points[j]);
                    edgeLine.Endless = false;
                    edgeLine.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edgeLine);

                    edgeLine = new ColoredLine3();
                    if (col != null) edgeLine.Color = col;
                    edgeLine.Line.p1.CopyValuesFrom(poly.Points[i]);
                    edgeLine.Line.p2.CopyValuesFrom(swept.Points[i]);
                    edgeLine.Endless = false;
                    edgeLine.ParentNode = visuObject;
                    visuObject.Lines3D.Add(edgeLine);
                }

                // The caps need at least three points. With fewer there is no area to fill, but
                // the side walls below are still built.
                if (poly.Points.Count > 2)
                {
                    // upper face
                    Triangle3List tL = Tesselator.Tesselate(poly);
                    if (tL != null)
                    {
                        foreach (Triangle3 t in tL)
                        {
                            // Vertices are added as p3, p2, p1, which reverses this cap's winding
                            // relative to the swept cap, so the two caps face opposite ways.
                            nodeRed.AddVertex(t.p3, new Vector2(t.p1.x, t.p1.y));
                            nodeRed.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                            nodeRed.AddVertex(t.p1, new Vector2(t.p3.x, t.p3.y));
                            nodeRed.AddFace();
                        }
                    }

                    // lower face
                    tL = Tesselator.Tesselate(swept);
                    if (tL != null)
                    {
                        foreach (Triangle3 t in tL)
                        {
                            nodeRed.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                            nodeRed.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                            nodeRed.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                            nodeRed.AddFace();
                        }
                    }
                }

                // Each edge i-j gives two triangles, (base i, base j, swept i) and (base j, swept
                // j, swept i), covering the wall quad. n points give 2n wall triangles.
                if (poly.Points.Count > 1)
                {
                    for (int i = 0; i < poly.Points.Count; i++)
                    {
                        int j = (i + 1) % poly.Points.Count;
                        nodeRed.AddVertex(poly.Points[i], new Vector2(0, 0));
                        nodeRed.AddVertex(poly.Points[j], new Vector2(1, 0));
                        nodeRed.AddVertex(swept.Points[i], new Vector2(0, 1));
                        nodeRed.AddFace();

                        nodeRed.AddVertex(poly.Points[j], new Vector2(0, 0));
                        nodeRed.AddVertex(swept.Points[j], new Vector2(1, 1));
                        nodeRed.AddVertex(swept.Points[i], new Vector2(-1, 0));
                        nodeRed.AddFace();
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "LocalDrawPolygon3D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// 3D highlight of the whole roof under the cursor. Every BaseRoofSurface child of the
        /// parent BaseRoofShape with at least three points is drawn as a one-unit slab at the
        /// shape's level Z. If the shape cannot be found, it falls back to the single surface from
        /// DrawSurfaceUnderCursor3D.
        /// </summary>
        protected virtual void DrawRoofUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                if (theTool.CurrRoofSurface != null)
                {
                    BaseRoofSurface roofSurface = theTool.CurrRoofSurface.Tag as BaseRoofSurface;
                    if (roofSurface != null)
                    {
                        BaseRoofShape roofShape = roofSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

                        if (roofShape != null)
                        {
                            Vector3 sweepVec = new Vector3(0, 0, 1);

                            // The search is passed true and asks for the BaseRoofSurface type.
                            // Each result is cast directly to BaseRoofSurface, so a result of
                            // another type would throw and reach the catch.
                            foreach (IBaseObject ibo in roofShape.FindChildren(typeof(BaseRoofSurface), true))
                            {
                                BaseRoofSurface tmpBRS = (BaseRoofSurface)ibo;

                                if (tmpBRS.RoofSurface != null && tmpBRS.RoofSurface.PointCount > 2)
                                {
                                    Poly3 poly = tmpBRS.RoofSurface;

                                    theTool.CurrRoofSurface.GetPolygonPlane();
                                    LocalDrawSlab3D(poly, sweepVec, null, roofShape.GetLevelZ());
                                }
                            }
                        }
                        else
                        {
                            DrawSurfaceUnderCursor3D(theTool, point);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawRoofUnderCursor3D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// Collects, in world coordinates, every triangle of the snapped 3D object that is coplanar
        /// with the snapped triangle. Only the first snap entry is used. Returns null if there is
        /// no snap, no 3D object, a negative triangle id, a degenerate snapped triangle, or an
        /// exception.
        /// </summary>
        public static Triangle3List SurfaceUnderCursor(Tool theTool, Vector3 point)
        {
            try
            {
                SnapInfo si = theTool.SnapInfo;

                if (si != null && si.Count > 0)
                {
                    SnapData sd = si[0];

                    // A missing snap object or a negative triangle id means the snap did not hit a
                    // face, so there is no surface to report.
                    if (sd.SnapObject3D == null || sd.SnapObject3DTriangleID < 0)
                    {
                        return null;
                    }

                    Vector3 tri1Normal = new Vector3();
                    Vector3 seachNormal = new Vector3();
                    Vector3 cornerP;

                    IDisplayList iDis = sd.SnapObject3D.DisplayList;

                    int t1, t2, t3;
                    Vector3 p1 = new Vector3();
                    Vector3 p2 = new Vector3();
                    Vector3 p3 = new Vector3();
                    // The snapped face is read from the display list as three vertex indices, then
                    // as vertex positions, in the object's local coordinates.
                    iDis.GetFace(sd.SnapObject3DTriangleID, out t1, out t2, out t3);
                    iDis.GetVertex(t1, p1);
                    iDis.GetVertex(t2, p2);
                    iDis.GetVertex(t3, p3);

                    Triangle3 tri1Temp = new Triangle3(p1, p2, p3);
                    Triangle3List tL = new Triangle3List();

                    // Degenerated Triangles Check
                    if (GetAreaFromCoplanerTriangle(tri1Temp) < 0.00000001)
                    {
                        // Snapped triangles with area below 1e-8 have no usable normal, so no
                        // surface is returned.
                        return null;
                    }

                    tri1Normal = tri1Temp.Normal.Clone() as Vector3;

                    // Display lists with more than 10000 faces are not scanned; only the snapped
                    // triangle, moved into world space, is returned. This limits the per-frame
                    // cost on dense meshes.
                    if (iDis.FaceCount > 10000)
                    {
                        // So long as the the closest triangle to the cursor is located within
                        // the plane of the polyUnderCursor.BaseRoof return a triangle list of 1.
                        tri1Temp.Transform(sd.SnapObject3D.WorldTransform.Matrix);
                        tL.Add(tri1Temp);
                    }
                    else
                    {
                        // Every face is compared with the snapped one in local coordinates.
                        // Matches are moved into world space only after they pass both tests. The
                        // snapped triangle is also a face here, so it is normally included.
                        for (int i = 0; i < iDis.FaceCount; ++i)
                        {
                            iDis.GetFaceNormal(i, seachNormal);
                            // Keeps only faces whose normal points the same way as the snapped
                            // triangle's: the dot product must be within 1e-5 of 1.
                            // Opposite-facing faces, with a dot product near -1, are rejected.
                            if ((Util.Abs(Vector3.DotProduct(tri1Normal, seachNormal) - 1) < 0.00001)) // Test if the dot product is 1
                            {
                                iDis.GetFace(i, out t1, out t2, out t3);
                                iDis.GetVertex(t1, p1);
                                iDis.GetVertex(t2, p2);
                                iDis.GetVertex(t3, p3);
                                iDis.GetFaceNormal(i, seachNormal);

                                // Two planes with the same normal are coplanar only when their D
                                // constants also agree. The 1e-5 tolerance separates the snapped
                                // plane from parallel planes offset from it.
                                Plane Pa = new Plane(seachNormal, p1);              // Calc Test Plane distance from origin
                                Plane Pb = new Plane(tri1Normal, tri1Temp.p1);      // Calc Working Plane distance from origin

                                if (Util.Abs(Pa.D - Pb.D) < 0.00001)                // If distance from origin are NOT equal then we have a parallel plane
                                {
                                    Triangle3 tri2Temp = new Triangle3(p1, p2, p3);
                                    // Degenerated Triangles Check
                                    if (GetAreaFromCoplanerTriangle(tri2Temp) > 0.00000001)
                                    {
                                        // Matching non-degenerate triangles are moved into world
                                        // space with the snap object's transform before being
                                        // added.
                                        tri2Temp.Transform(sd.SnapObject3D.WorldTransform.Matrix);
                                        tL.Add(tri2Temp);
                                    }
                                }
                                // Else not on the pertinent Plane, continue testing.
                            }
                        }
                    }
                    // The list can be empty if nothing passes the tests; callers then draw
                    // nothing.
                    return tL;
                }

                return null;
            }
            catch (Exception exc)
            {
                // The method is static, so the log call passes null as the source object.
                Logging.Log(null, "SurfaceUnderCursor", exc, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Draws the snapped edge in red. With a reference plane, the endpoints are first projected
        /// onto the plane and lifted 0.002 along its normal. If either endpoint was more than
        /// 0.0001 off the plane, the original edge is also drawn in blue, so the projection and the
        /// real edge both show.
        /// </summary>
        private void DrawEdgeUnderCursor3D(CadTool3dUniversal theTool, Vector3 point)
        {
            try
            {
                Line3 l = theTool.GetSnapEdge(theTool.SnapInfo);

                if (l != null)
                {
                    ColoredLine3 cl;
                    double r1 = 0.0;
                    double r2 = 0.0;
                    Vector3 pp1 = l.p1.Clone() as Vector3;
                    Vector3 pp2 = l.p2.Clone() as Vector3;
                    // Without a reference plane, r1 and r2 stay 0, so only the red edge at its
                    // original position is drawn.
                    if (theTool.Referenceplane != null)
                    {
                        r1 = theTool.Referenceplane.DistanceToPoint(l.p1);
                        r2 = theTool.Referenceplane.DistanceToPoint(l.p2);
                        // Subtracting normal x distance moves each endpoint onto the plane,
                        // assuming DistanceToPoint is signed along Normal. For plane z = 0 with
                        // normal (0,0,1), the point (4,0,1) becomes (4,0,0.002).
                        pp1 = pp1 - theTool.Referenceplane.Normal * r1 + theTool.Referenceplane.Normal * 0.002;
                        pp2 = pp2 - theTool.Referenceplane.Normal * r2 + theTool.Referenceplane.Normal * 0.002;
                    }
                    Line3 projL = new Line3(pp1, pp2);


                    cl = new ColoredLine3();
                    cl.Color = new Color4(1, 0, 0);
                    cl.Line.p1.CopyValuesFrom(projL.p1);
                    cl.Line.p2.CopyValuesFrom(projL.p2);
                    cl.Endless = false;
                    cl.ParentNode = visuObject;
                    visuObject.Lines3D.Add(cl);

                    if (Util.Abs(r1) > 0.0001 || Util.Abs(r2) > 0.0001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(0, 0, 1);
                        cl.Line.p1.CopyValuesFrom(l.p1);
                        cl.Line.p2.CopyValuesFrom(l.p2);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawEdgeUnderCursor3D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// Projects the reference edge and the target onto the reference plane. It then draws, in
        /// red, a copy of the edge shifted sideways so it passes through the projected target. When
        /// the shift exceeds 0.001, it also draws the projected edge itself in red and the
        /// perpendicular offset in green.
        /// </summary>
        private void DrawEdgeAndParaEdge3D(CadTool3dUniversal theTool)
        {
            try
            {
                if (theTool.Referenceplane != null)
                {
                    double r1 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p1);
                    double r2 = theTool.Referenceplane.DistanceToPoint(theTool.RefEdge.p2);
                    Vector3 adjNormal = theTool.Referenceplane.Normal * 0.001;
                    // Endpoints are projected by removing their signed distance along the plane
                    // normal, so all later geometry lies in the plane.
                    Vector3 pp1 = theTool.RefEdge.p1 - theTool.Referenceplane.Normal * r1;
                    Vector3 pp2 = theTool.RefEdge.p2 - theTool.Referenceplane.Normal * r2;
                    new Line3(pp1, pp2);

                    double r = theTool.Referenceplane.DistanceToPoint(theTool.TargetPoint);
                    Vector3 p = theTool.TargetPoint - theTool.Referenceplane.Normal * r;

                    // projV is pp1 plus the unit edge direction scaled by lambda. lambda is
                    // therefore used as a distance along the edge from pp1, giving the point on
                    // the edge line level with the target.
                    double lambda = Vector3.GetLambdaPlumb(pp1, pp2, p);
                    Vector3 projV = pp1 + Vector3.Normalize(pp2 - pp1) * lambda;

                    // dVec is the sideways offset from the edge line to the projected target. Edge
                    // (0,0)-(10,0) with target (4,2) gives projV (4,0) and dVec (0,2).
                    Vector3 dVec = p - projV;

                    // Moving both endpoints by dVec gives the parallel edge through the target; in
                    // the example, (0,2)-(10,2).
                    Vector3 par1 = pp1 + dVec;
                    Vector3 par2 = pp2 + dVec;

                    pp1 = pp1 + adjNormal;
                    pp2 = pp2 + adjNormal;
                    par1 = par1 + adjNormal;
                    par2 = par2 + adjNormal;

                    // The parallel edge is always added, even when it coincides with the reference
                    // edge because the offset is zero.
                    ColoredLine3 cl = new ColoredLine3();
                    cl.Color = new Color4(1, 0, 0);
                    cl.Line.p1.CopyValuesFrom(par1);
                    cl.Line.p2.CopyValuesFrom(par2);
                    cl.Endless = false;
                    cl.ParentNode = visuObject;
                    visuObject.Lines3D.Add(cl);

                    // Below 0.001 the parallel edge lies on the reference edge, so the second red
                    // line and the green connector would add nothing.
                    if (dVec.Length > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(1, 0, 0);
                        cl.Line.p1.CopyValuesFrom(pp1);
                        cl.Line.p2.CopyValuesFrom(pp2);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);

                        cl = new ColoredLine3();
                        cl.Color = new Color4(0, 1, 0);
                        cl.Line.p1.CopyValuesFrom(projV + adjNormal);
                        cl.Line.p2.CopyValuesFrom(p + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawEdgeAndParallelEdge", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// 3D form of the plume construction; see DrawEdgeAndPlumbEdge2D for the steps. The lines
        /// keep their colours here: red for the edge and the perpendiculars, green for the
        /// connector from tP3 to P3.
        /// </summary>
        private void DrawEdgeAndPlumbEdge3D(CadTool3dUniversal theTool)
        {
            try
            {
                if (theTool.Referenceplane != null)
                {
                    ColoredLine3 cl = new ColoredLine3();

                    Vector3 adjNormal = theTool.Referenceplane.Normal * 0.001;

                    if (theTool.RefEdge.Length > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(1, 0, 0);
                        cl.Line.p1.CopyValuesFrom(theTool.RefEdge.p1 + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.RefEdge.p2 + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);
                    }

                    // As in the 2D form, a null foot or P3 lying on the edge ends drawing after
                    // the reference edge.
                    Vector3 pP3 = CadTool3dUniversal.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.P3);
                    if (pP3 == null) return;

                    if (pP3.GetDistanceTo(theTool.P3) < 0.001) return;

                    cl = new ColoredLine3();
                    cl.Color = new Color4(1, 0, 0);
                    cl.Line.p1.CopyValuesFrom(pP3 + adjNormal);
                    cl.Line.p2.CopyValuesFrom(theTool.P3 + adjNormal);
                    cl.Endless = false;
                    cl.ParentNode = visuObject;
                    visuObject.Lines3D.Add(cl);

                    Vector3 pTarget = CadTool3dUniversal.PerpendicularPoint(theTool.RefEdge.p1, theTool.RefEdge.p2, theTool.TargetPoint);
                    if (pTarget == null) return;

                    Vector3 tP3 = pTarget + (theTool.P3 - pP3);
                    if (pTarget.GetDistanceTo(theTool.TargetPoint) > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(1, 0, 0);
                        cl.Line.p1.CopyValuesFrom(pTarget + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.TargetPoint + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);
                    }

                    if (tP3.GetDistanceTo(theTool.P3) > 0.001)
                    {
                        cl = new ColoredLine3();
                        cl.Color = new Color4(0, 1, 0);
                        cl.Line.p1.CopyValuesFrom(tP3 + adjNormal);
                        cl.Line.p2.CopyValuesFrom(theTool.P3 + adjNormal);
                        cl.Endless = false;
                        cl.ParentNode = visuObject;
                        visuObject.Lines3D.Add(cl);
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "DrawEdgeAndPlumbEdge", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// 2D preview of a polygon being entered. It draws the placed edges, then two rubber lines
        /// through the target: one back to the first point and one to the last point. It returns at
        /// once while no point has been placed.
        /// </summary>
        protected virtual void DrawPolygon2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Poly.Points.Count < 1)
            {
                return;
            }

            // The tool polygon is reduced to its XY coordinates, so the preview lies flat in plan.
            Poly2 polyUV = new Poly2(theTool.Poly, Util.AxisType.XY);

            lineColor = theTool.CursorLineColor;
            lineWidth = theTool.CursorLineWidth;

            // Only consecutive placed points are joined here; the closing sides come from the two
            // lines through the target below.
            for (int i = 0; i < theTool.Poly.Points.Count - 1; i++)
            {
                Line2 l = new Line2();
                l.p1.CopyValuesFrom(polyUV.Points[i]);
                l.p2.CopyValuesFrom(polyUV.Points[i + 1]);
                Lines3DAddLine(new Line3(l));
            }

            // pu is the first placed point, pa the last, and pc the target in plan.
            Vector2 pu = polyUV.Points[0];

            Vector2 pc = new Vector2(theTool.TargetPoint);
            Vector2 pa = polyUV.Points[polyUV.PointCount - 1];

            // This condition always holds after the early return. With one placed point, only
            // pu-pc is drawn, because pu and pa are the same point.
            if (theTool.Poly.PointCount > 0)
            {
                Lines3DAddLine(new Line3(new Line2(pu, pc)));
            }

            if (theTool.Poly.PointCount > 1)
            {
                Lines3DAddLine(new Line3(new Line2(pc, pa)));
            }
        }

        /// <summary>
        /// 3D preview of the polygon being entered, including the cursor point. It is closed and
        /// filled in red, lifted 0.001 off the reference plane when one exists.
        /// </summary>
        protected virtual void DrawPolygon3D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Poly.Points.Count < 1)
            {
                return;
            }

            Poly3 tmpPoly3 = CalcCursorPoly3(theTool, point, 0.001);
            LocalDrawPolygon3D(tmpPoly3, null);
        }

        /// <summary>
        /// Returns the tool polygon with point appended, closed when it has more than two points.
        /// With a reference plane, every point is mapped to plane coordinates and back with deltaZ
        /// as the local height, which flattens the result onto the plane, offset by deltaZ.
        /// </summary>
        protected Poly3 CalcCursorPoly3(CadTool3dUniversal theTool, Vector3 point, double deltaZ)
        {
            Poly3 tmpPoly3 = new Poly3();

            // Points are converted to plane UV by the inverse matrix and rebuilt with a constant
            // height. Any distance of a placed point from the plane is dropped.
            if (theTool.Referenceplane != null)
            {
                Poly2 tmpPoly2 = new Poly2();

                foreach (Vector3 p in theTool.Poly.Points)
                {
                    tmpPoly2.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(p));
                }

                tmpPoly2.Points.Add(theTool.ReferenceplaneMatrixInvers.MultPointUV(point));

                if (theTool.Poly.Points.Count > 2)
                {
                    tmpPoly2.Winding = Util.WindingRule.RuleUnion;
                }

                foreach (Vector2 p in tmpPoly2.Points)
                {
                    // The forward matrix returns the UV points to world space at height deltaZ
                    // above the plane.
                    tmpPoly3.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(p.x, p.y, deltaZ));
                }
            }
            else
            {
                // Without a reference plane, points are used as given and deltaZ has no effect.
                foreach (Vector3 v in theTool.Poly.Points)
                {
                    tmpPoly3.Points.Add(v);
                }

                tmpPoly3.Points.Add(point);
            }

            // Closing is needed because LocalDrawPolygon3D only joins consecutive points. Two
            // placed points plus the cursor give three points and a fourth closing point; the
            // closing point is skipped if the first and last points are already within 1e-8.
            if (tmpPoly3.Points.Count > 2)
            {
                if (tmpPoly3.Points[0].GetDistanceTo(tmpPoly3.Points[tmpPoly3.Points.Count - 1]) > 0.00000001)
                {
                    tmpPoly3.Points.Add(tmpPoly3.Points[0]);
                }
            }

            return tmpPoly3;
        }

        /// <summary>
        /// Draws an open polyline of the given points and, for more than two points, fills it with
        /// red triangles from the tesselator. A closed outline needs the first point repeated at
        /// the end. A null col keeps the default line colour.
        /// </summary>
        protected void LocalDrawPolygon3D(Poly3 poly, Color4 col)
        {
            try
            {
                for (int i = 0; i < poly.Points.Count - 1; i++)
                {
                    ColoredLine3 cl = new ColoredLine3();
                    if (col != null) cl.Color = col;
                    cl.Line.p1.CopyValuesFrom(poly.Points[i]);
                    cl.Line.p2.CopyValuesFrom(poly.Points[i + 1]);
                    cl.Endless = false;
                    cl.ParentNode = visuObject;
                    visuObject.Lines3D.Add(cl);
                }

                // The fill uses all points, closing point included, and relies on
                // Tesselator.Tesselate to handle it. A null triangulation just skips the fill.
                if (poly.Points.Count > 2)
                {
                    Triangle3List tL = Tesselator.Tesselate(poly);
                    if (tL != null)
                    {
                        foreach (Triangle3 t in tL)
                        {
                            nodeRed.AddVertex(t.p1, new Vector2(t.p1.x, t.p1.y));
                            nodeRed.AddVertex(t.p2, new Vector2(t.p2.x, t.p2.y));
                            nodeRed.AddVertex(t.p3, new Vector2(t.p3.x, t.p3.y));
                            nodeRed.AddFace();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "LocalDrawPolygon3D", exc, LoggingType.Error);
            }
        }

        /// <summary>
        /// 2D rubber-band rectangle in plan between P1 and TargetPoint, drawn once at least one
        /// point exists.
        /// </summary>
        private void DrawRect2D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count < 1)
            {
                return;
            }

            // BBox2 is built from the two corners, and its min and max give the rectangle. P1
            // (3,1) with target (1,4) gives corners (1,1) and (3,4) when the box orders them.
            BBox2 rectBox = new BBox2(new Vector2(theTool.P1), new Vector2(theTool.TargetPoint));

            // The first corner is repeated at the end, so the four consecutive-point segments
            // close the rectangle.
            Poly2 poly = new Poly2();

            poly.Points.Add(new Vector2(rectBox.min.x, rectBox.min.y));
            poly.Points.Add(new Vector2(rectBox.max.x, rectBox.min.y));
            poly.Points.Add(new Vector2(rectBox.max.x, rectBox.max.y));
            poly.Points.Add(new Vector2(rectBox.min.x, rectBox.max.y));
            poly.Points.Add(new Vector2(rectBox.min.x, rectBox.min.y));

            lineColor = theTool.CursorLineColor;
            lineWidth = theTool.CursorLineWidth;

            for (int i = 0; i < poly.Points.Count - 1; i++)
            {
                Line2 l = new Line2();
                l.p1.CopyValuesFrom(poly.Points[i]);
                l.p2.CopyValuesFrom(poly.Points[i + 1]);
                Lines3DAddLine(new Line3(l));
            }
        }

        /// <summary>
        /// 3D rubber-band rectangle between P1 and TargetPoint, filled in red. With a reference
        /// plane, the corners are boxed in the plane's local coordinates, so the rectangle lines up
        /// with the plane rather than the world axes.
        /// </summary>
        protected virtual void DrawRect3D(CadTool3dUniversal theTool, Vector3 point)
        {
            if (theTool.Count < 1)
            {
                return;
            }

            Vector3 v1 = new Vector3(theTool.P1);
            Vector3 v2 = new Vector3(theTool.TargetPoint);

            // The corners are converted to plane-local coordinates first, so the bounding box
            // below is aligned with the plane.
            if (theTool.Referenceplane != null)
            {
                v1 = theTool.ReferenceplaneMatrixInvers.MultPoint(v1);
                v2 = theTool.ReferenceplaneMatrixInvers.MultPoint(v2);
            }

            // Only min.z of the box is used, so a height difference between the two corners is
            // dropped and the rectangle lies at the lower one.
            BBox3 rectBox = new BBox3(v1, v2);

            Poly3 poly = new Poly3();

            // deltaZ lifts the rectangle 0.001 above the lower corner height, in local coordinates
            // when a plane exists.
            double deltaZ = 0.001;

            poly.Points.Add(new Vector3(rectBox.min.x, rectBox.min.y, rectBox.min.z + deltaZ));
            poly.Points.Add(new Vector3(rectBox.max.x, rectBox.min.y, rectBox.min.z + deltaZ));
            poly.Points.Add(new Vector3(rectBox.max.x, rectBox.max.y, rectBox.min.z + deltaZ));
            poly.Points.Add(new Vector3(rectBox.min.x, rectBox.max.y, rectBox.min.z + deltaZ));
            poly.Points.Add(new Vector3(rectBox.min.x, rectBox.min.y, rectBox.min.z + deltaZ));

            // The five local points, including the closing corner, are mapped back to world space
            // before drawing.
            if (theTool.Referenceplane != null)
            {
                Poly3 poly1 = new Poly3();

                foreach (Vector3 v in poly.Points)
                {
                    poly1.Points.Add(theTool.ReferenceplaneMatrix.MultPoint(v));
                }

                poly = poly1;
            }

            LocalDrawPolygon3D(poly, null);
        }

        /// <summary>
        /// Runs the 3D helpers whose flags are set, in a fixed order. Two checks of IsElementTypOK
        /// can end the pass early, skipping every helper after them.
        /// </summary>
        protected virtual void Draw3DPrimitives(Vector3 point)
        {
            CadTool3dUniversal theTool = Tool as CadTool3dUniversal;
            if (theTool == null) return;

            // When surfaceUnderCursor is set and the element type is not accepted, the pass ends
            // here. Even the crosswire is not drawn.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor) && !theTool.IsElementTypOK())
                return;

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.crosswire))
            {
                DrawCrosswire3D(theTool, point);
            }

            // Bars always follow TargetPoint in 3D, not the point passed to this method.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEle) || FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleWireframe))
            {
                DrawBarLines3D(theTool, theTool.TargetPoint);
            }

            // If both bar flag groups are set, this call adds a second copy of the same bar
            // geometry and rubber band.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.barEleTwoPoints))
            {
                DrawBarLines3D(theTool, theTool.TargetPoint);
            }

            // Both the flat green surface under the cursor and the red slab of the roof surface
            // are drawn.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.surfaceUnderCursor))
            {
                DrawSurfaceUnderCursor3D(theTool, point);
                DrawRoofSurfaceUnderCursor3D(theTool, point);
            }

            // Returning here also skips the edge, polygon and rectangle helpers below.
            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.roofUnderCursor))
            {
                if (!theTool.IsElementTypOK())
                    return;

                DrawRoofUnderCursor3D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.edgeUnderCursor))
            {
                DrawEdgeUnderCursor3D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.edgeAndParaEdge))
            {
                DrawEdgeAndParaEdge3D(theTool);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.edgeAndPlumbEdge))
            {
                DrawEdgeAndPlumbEdge3D(theTool);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.polygon))
            {
                DrawPolygon3D(theTool, point);
            }

            if (FlagSet.AnyFlagsSet(cursorFlags, Cursor3dUniversalFlags.rect))
            {
                DrawRect3D(theTool, point);
            }
        }

        /// <summary>
        /// 3D entry point. It acts only for a ViewMap3D with a built visuObject. It empties all
        /// geometry and lines before rebuilding, because every helper only appends, then adds the
        /// group node to the view.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            ViewMap3D vm = viewMap as ViewMap3D;

            if (vm == null)
            {
                return;
            }
            if (visuObject == null) return;

            // All three nodes are cleared every frame; the stored geometry of each node is rebuilt
            // from scratch by Draw3DPrimitives.
            nodeRed.ClearGeometry();
            nodeYellow.ClearGeometry();
            nodeGreen.ClearGeometry();

            visuObject.Lines3D.Clear();

            Draw3DPrimitives(point);

            // The same visuObject instance is added on every call.
            vm.AddVisuObject(visuObject);
        }

        #endregion 3D

        /// <summary>
        /// When true, the crossWireBox box around the cursor point is drawn red instead of blue. It
        /// has no other effect in this class.
        /// </summary>
        public bool CrossWireOnIntersection
        {
            get
            {
                return crossWireOnIntersection;
            }
            set
            {
                crossWireOnIntersection = value;
            }
        }

        /// <summary>
        /// Replaces the whole mask. To add or remove one primitive, callers combine flags with the
        /// current value.
        /// </summary>
        public Cursor3dUniversalFlags CursorFlags
        {
            get
            {
                return cursorFlags;
            }
            set
            {
                cursorFlags = value;
            }
        }

        /// <summary>
        /// Write-only replacement for the bar template solid. Bars scale it by length, width and
        /// height, so a replacement must keep unit extents for bars to match their axes.
        /// </summary>
        public Solid TheUnitBox
        {
            set
            {
                _theUnitBox = value;
            }
        }
    }
}
