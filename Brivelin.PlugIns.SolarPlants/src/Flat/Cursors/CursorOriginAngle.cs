/*
 * Draws the cursor of the grid-origin tool: two axis arrows labelled x and y, two extension lines
 * and, while rotating, an arc from the old X axis to the new one. When the tool is a
 * SetGridOriginTool, Draw collects these lines in world coordinates into Lines3D for the base
 * class to draw, and Draw3D draws the same lines in colour into the 3D visual object. With any
 * other tool, both methods fall back to a plain crosshair. The line builders read the tool's
 * position, axes, old axes and reference plane on every call, so the cursor follows the tool's
 * current state.
 */
using System;
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyUtil;
using Brivelin.CyVisu;
using Brivelin.PlugIns.SolarPlants.Flat.Tools;

namespace Brivelin.PlugIns.SolarPlants.Flat.Cursors
{
    internal class CursorOriginAngle : Cursor
    {

        /// <summary>
        /// ArrowLength is the length of each axis arrow. MarkerSize is both how far the letter sits
        /// beyond the arrow tip and how large the letter is.
        /// </summary>
        const double ArrowLength = 2.0;
        const double MarkerSize = 0.4;

        public CursorOriginAngle(Tool tool)
            : this(tool, false) {
        }

        /// <summary>
        /// With show3D false, all drawing flags are cleared, so Draw3D draws nothing.
        /// </summary>
        public CursorOriginAngle(Tool tool, bool show3D) : base(tool) {
            // Green at width 2 is only the starting style; Draw switches LineColor to blue while
            // the origin tool is active.
            lineColor = Color.Green;
            lineWidth = 2;
            if (show3D == true) {
                CreateDefaultCursor3D();
            } else {
                drawFlags = CursorDrawingFlags.None;
            }
        }

        /// <summary>
        /// Builds the axis label at PlusDistance along the axis. 'x' is two crossing diagonals of
        /// size Gr. 'y' uses a full diagonal and a half stroke that ends at the centre. Other
        /// characters give an empty list.
        /// </summary>
        private Line3List CreateAxisLetterLines(char InChar, Vector3 Pos, Vector3 InVector1, Vector3 InVector2, double PlusDistance, double Gr) {
            Line3List List = new Line3List();
            switch (InChar) {
                case 'X':
                case 'x':
                    Vector3 NewPoint1 = Pos + InVector1 * PlusDistance;
                    Vector3 NP1V1 = InVector1 * Gr * 0.5 + InVector2 * Gr * 0.5;
                    List.Add(new Line3(NewPoint1 - NP1V1, NewPoint1 + NP1V1));
                    Vector3 NP1V2 = InVector1 * -Gr * 0.5 + InVector2 * Gr * 0.5;
                    List.Add(new Line3(NewPoint1 - NP1V2, NewPoint1 + NP1V2));
                    break;
                case 'Y':
                case 'y':
                    Vector3 NewPoint2 = Pos + InVector1 * PlusDistance;
                    Vector3 NP2V1 = InVector1 * Gr * 0.5 + InVector2 * Gr * 0.5;
                    List.Add(new Line3(NewPoint2 - NP2V1, NewPoint2 + NP2V1));
                    Vector3 NP2V2 = InVector1 * -Gr * 0.5 + InVector2 * Gr * 0.5;
                    List.Add(new Line3(NewPoint2 - NP2V2, NewPoint2));
                    break;
            }
            return List;
        }

        /// <summary>
        /// Both arrows start at t.Pos plus the offset p. Each letter gets the other axis as its
        /// second direction, so it lies in the plane spanned by the two axes. The capacity of 10 is
        /// only an initial size.
        /// </summary>
        private Line3List CreateAxisLines(GridTools.SetGridOriginTool t, Vector3 p) {
            Line3List list = new Line3List(10);

            Line3 L3 = new Line3(t.Pos + p, t.DirX, ArrowLength);
            list.AddRange(CreateArrowLines(L3, t.ReferencePlane.Normal));
            list.AddRange(CreateAxisLetterLines('x', L3.p2, t.DirX, t.DirY, MarkerSize, MarkerSize));

            Line3 L4 = new Line3(t.Pos + p, t.DirY, ArrowLength);
            list.AddRange(CreateArrowLines(L4, t.ReferencePlane.Normal));
            list.AddRange(CreateAxisLetterLines('y', L4.p2, t.DirY, t.DirX, MarkerSize, MarkerSize));

            return list;
        }

        /// <summary>
        /// Appends an arc of radius InLenght, from angle 0 to InEndAngle, in the local frame InTmX.
        /// 'Z' sweeps in local XY from +X, 'Y' sweeps in XZ from +X, and 'X' sweeps in YZ from +Y
        /// with the angle negated.
        /// </summary>
        internal static void CreateArcLines(char InChar, double InEndAngle, double InLenght, Matrix34 InTmX, Line3List OutLinesList) {

            // Angles beyond one full turn are reduced while keeping their sign. Example: 7.0 rad
            // becomes about 0.717 rad.
            if (Brivelin.CyMath.Util.Abs(InEndAngle) > 2 * Math.PI) {
                int Turns = (int)(0.5 * Brivelin.CyMath.Util.Abs(InEndAngle) / Math.PI);
                InEndAngle = (Brivelin.CyMath.Util.Abs(InEndAngle) - Turns * 2 * Math.PI) * Math.Sign(InEndAngle);
            }

            // Below 10 degrees Anz is 1 and ws equals the whole angle, so any arc of 1 degree or
            // less is skipped entirely.
            double AngleMax = Math.PI / 180 * 10;

            // The arc is split into segments of at most 10 degrees. Example: 25 degrees gives 3
            // segments of about 8.3 degrees each.
            int Anz = (int)(Brivelin.CyMath.Util.Abs(InEndAngle) / AngleMax) + 1;
            double ws = InEndAngle / Anz;
            // wsa is the end angle of the current segment. Each pass joins the previous point to
            // the point at wsa, so the segments chain into one polyline.
            double wsa = ws;
            // Arcs with segments of 1 degree or less are not drawn.
            if (Brivelin.CyMath.Util.Abs(ws) > Math.PI / 180 * 1) {
                // vOld starts as the arc point at angle zero.
                Vector3 vOld = null;
                switch (InChar) {
                    case 'X': vOld = new Vector3(InTmX.MultPoint(new Vector3(0, InLenght, 0))); break;
                    case 'Y': vOld = new Vector3(InTmX.MultPoint(new Vector3(InLenght, 0, 0))); break;
                    case 'Z': vOld = new Vector3(InTmX.MultPoint(new Vector3(InLenght, 0, 0))); break;
                }
                Vector3 Point;
                for (int i = 0; i < Anz; i++) {
                    switch (InChar) {
                        case 'X': Point = InTmX.MultPoint(new Vector3(0, InLenght * Brivelin.CyMath.Util.Cos(-wsa), InLenght * Brivelin.CyMath.Util.Sin(-wsa))); break;
                        case 'Y': Point = InTmX.MultPoint(new Vector3(InLenght * Brivelin.CyMath.Util.Cos(wsa), 0, InLenght * Brivelin.CyMath.Util.Sin(wsa))); break;
                        case 'Z': Point = InTmX.MultPoint(new Vector3(InLenght * Brivelin.CyMath.Util.Cos(wsa), InLenght * Brivelin.CyMath.Util.Sin(wsa), 0)); break;
                        default: Point = null; break;
                    }
                    OutLinesList.Add(new Line3(vOld, Point));
                    vOld = Point;
                    wsa += ws;
                }
            }
        }

        /// <summary>
        /// The unchanged test treats a dot product of 1 as "same direction", which holds only when
        /// both X directions have unit length.
        /// </summary>
        private Line3List CreateRotationLines(GridTools.SetGridOriginTool t, Vector3 p) {
            // No rotation marks are drawn while the X direction equals its previous value.
            if (System.Math.Abs(Vector3.DotProduct(t.DirXOld, t.DirX) - 1) < 1e-6) { return new Line3List(); }

            // The old axes plus their cross product form the frame the arc is measured in. Its
            // origin is t.Pos plus the offset p.
            Vector3 DirZ = Vector3.CrossProduct(t.DirXOld, t.DirYOld);

            Matrix4 trafoc = new Matrix4();
            trafoc.SetCoordinateSystem(t.Pos + p, t.DirXOld, t.DirYOld, DirZ);

            Matrix34 tr34 = trafoc.GetMatrix34();
            // Expresses the new X direction in the old axis frame; atan2 then gives the signed
            // rotation angle in that plane.
            Vector3 a = Matrix34.Invert(tr34).MultNormalNotNormalize(t.DirX);

            // Example: if the new X maps to (0, 1, z) in the old frame, the angle is pi/2. A
            // negative y gives a negative angle, so the arc sweeps the other way around DirZ.
            double angle = Math.Atan2(a.y, a.x);

            Line3List list = new Line3List();
            // The reference line for the old X axis is shown only for rotations above 0.01 rad.
            if (Math.Abs(angle) > 0.01) {
                // The 2.5-long old-X reference reaches past the 2.0 arrows. The arc radius of 1.4
                // below stays inside them.
                Line3 L3 = new Line3(t.Pos + p, t.DirXOld, 2.5);
                list.Add(L3);
            }

            // 'Z' sweeps the arc in the old XY plane, starting on the old X axis and ending on the
            // new one.
            CreateArcLines('Z', angle, 1.4, tr34, list);
            return list;
        }

        /// <summary>
        /// The 2D path rebuilds Lines3D on every call. Lines already in world coordinates go to the
        /// base class with the zero vector.
        /// </summary>
        public override void Draw(Graphics graphics, IViewMapGeo viewMap, Vector3 point) {
            GridTools.SetGridOriginTool t = this.Tool as GridTools.SetGridOriginTool;
            if (t != null) {
                Lines3D.Clear();

                if (t.Type == eCursorGridOriginType.rotateOrigin) {
                    LineColor = Color.Blue;
                    lineWidth = 2;
                } else {
                    LineColor = Color.Blue;
                    lineWidth = 2;
                }
                Line3List list;
                // 2D lines get no offset; only Draw3D lifts them along the plane normal.
                list = CreateAxisLines(t, new Vector3());
                Lines3DAddLines(list);
                list = CreateExtensionLines(t);
                Lines3DAddLines(list);

                if (t.Type == eCursorGridOriginType.rotateOrigin) {
                    list = CreateRotationLines(t, new Vector3());
                    Lines3DAddLines(list);
                }

                base.Draw(graphics, viewMap, Vector3.zeroVector);
            } else {
                // Each crosshair arm reaches 10 device pixels from the cursor point.
                Point dcPoint = viewMap.WCtoDC(point);

                using (GdiXorDrawing xorDrawing = new Cursor.GdiXorDrawing(graphics, lineWidth, lineColor)) {
                    // Vertical
                    Point p1 = new Point(dcPoint.X, dcPoint.Y - 10);
                    Point p2 = new Point(dcPoint.X, dcPoint.Y + 10);
                    xorDrawing.DrawLine(p1, p2);

                    // Horizontal
                    p1.X = dcPoint.X - 10;
                    p1.Y = dcPoint.Y;
                    p2.X = dcPoint.X + 10;
                    p2.Y = dcPoint.Y;
                    xorDrawing.DrawLine(p1, p2);
                }
                // Without the origin tool, the XOR crosshair is drawn and then the base draw at
                // the real point.
                base.Draw(graphics, viewMap, point);
            }
        }

        /// <summary>
        /// Extension lines start 2.8 beyond the origin and run the length of the contour's
        /// bounding-box diagonal. Any failure gives no lines.
        /// </summary>
        static Line3List CreateExtensionLines(GridTools.SetGridOriginTool t) {
            // With no BaseSolarArea as the tool's result, an empty list is returned.
            Line3List list = new Line3List();
            BaseSolarArea tr = t.ResultingObject as BaseSolarArea;
            if (tr != null) {
                try {
                    CyMath.Geo2D.BBox2 bbox = tr.Props.Grid.LocalContour.GetBBox();
                    double md = (bbox.max - bbox.min).Length;
                    // Example: a contour box from (0,0) to (6,8) gives md = 10, so each extension
                    // line runs from 2.8 to 12.8 along its axis. A diagonal of 0.1 or less gives
                    // no lines.
                    if (md > 0.1) {
                        // Starting at 2.8 clears the arrow (2.0) and the letter, which is centred
                        // at 2.4 and spans about 2.2 to 2.6.
                        Line3 L5 = new Line3(t.Pos + t.DirX * 2.8, t.DirX, md);
                        Line3 L6 = new Line3(t.Pos + t.DirY * 2.8, t.DirY, md);
                        list.Add(L5);
                        list.Add(L6);
                    }
                } catch {
                    return new Line3List();
                }
            }
            return list;
        }

        public override void Draw3D(IViewMapGeo viewMap, Vector3 point) {

            ViewMap3D vm3D = viewMap as ViewMap3D;
            if (vm3D == null) {
                return;
            }

            if (this.visuObject == null) {
                return;
            }
            // Old geometry is cleared before the visibility check, so a hidden cursor leaves
            // nothing behind from the previous frame.
            this.visuObject.Lines3D.Clear();
            this.visuFaces.ClearGeometry();

            if (!drawFlags.AnyFlagsSet(CursorDrawingFlags.Cursor3DVisible)) {
                return;
            }


            GridTools.SetGridOriginTool t = this.Tool as GridTools.SetGridOriginTool;
            if (t != null) {

                // A small offset along the plane normal lifts the 3D lines off the surface so they
                // are not hidden inside it.
                Vector3 ae = t.ReferencePlane.Normal * 0.005;
                // Only the axis lines receive the lift; the extension lines are built from t.Pos
                // alone.
                Line3List list = CreateAxisLines(t, ae);
                list.AddRange(CreateExtensionLines(t));
                // Axes and extension lines are drawn green, and rotation marks red, so the
                // rotation stands out in 3D.
                Color4 clor = new Color4(Color.Green);

                foreach (var item in list) {
                    DrawLine3D(item.p1, item.p2, clor);
                }

                if (t.Type == eCursorGridOriginType.rotateOrigin) {

                    // The rotation lines use the same lift, so the arc and the reference line sit
                    // on the level of the axes.
                    list = CreateRotationLines(t, ae);
                    Color4 rotationColor = new Color4(Color.Red);
                    foreach (var item in list) {
                        DrawLine3D(item.p1, item.p2, rotationColor);
                    }
                }

            } else {
                // Without the origin tool, only the 3D crosswire is drawn at the given point.
                DrawCrosswire3D(point, null);
            }
            // The visual object is handed to the 3D view only after all lines are in it.
            vm3D.AddVisuObject(this.visuObject);
        }
    }
}
