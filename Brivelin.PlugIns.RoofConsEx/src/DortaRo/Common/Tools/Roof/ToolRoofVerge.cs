/*
 * Interactive 3D tool that picks a roof surface, takes a reference edge from that surface's
 * crease, collects the points P1, P2 and P3 over several clicks, and then inserts a BaseRoofDragg
 * for the picked surface. The _clickStep counter drives the tool. TransferPoint advances it on
 * each click. ModifyCursorOnReplace rebuilds the preview lists on every cursor update and calls
 * SetPlumbPoints, which sets P1, P2 and P3 and adds preview geometry for the current step.
 * SetStatusbarText picks the prompt from the same counter. refEdge, Referenceplane, targetPoint
 * and the P points belong to the base tool and are shared by all these methods.
 */
#region NameSpaces

using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using System;
using System.Drawing;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyRoof;
using Brivelin.CyUtil;

#endregion



namespace DortaRo.Common.Tools.Roof
{
    public class ToolRoofVerge : CadTool3dUniversal
    {

        #region Felder

        /// <summary>
        /// Properties for the created element: the instance registered at index 0 in the
        /// application's base properties, or a new default. Its CircaOverhang is overwritten on the
        /// final click.
        /// </summary>
        private FenviVan.MelvaTix.Elements.Roof.RoofDraggMainProperties _draggPr;
        /// <summary>
        /// Surface chosen by the click that set the reference plane. Creation on the final click
        /// happens only when it is not null.
        /// </summary>
        BaseRoofSurface _selSurface;
        /// <summary>
        /// Click state: 0 while picking a surface, then 2, 3 and 4 while placing points, and 5 or
        /// more on the creating click. The value 1 exists only briefly inside TransferPoint.
        /// </summary>
        private int _clickStep;

        private Vector3 _normal = new Vector3();
        /// <summary>
        /// Outline of a roof surface, moved up to its shape's level. Tag holds the surface it was
        /// built from, so it is rebuilt only when the surface under the cursor changes.
        /// </summary>
        Brivelin.CyMath.Geo3D.Poly3 _RoofCursorPoly3 = new Brivelin.CyMath.Geo3D.Poly3();

        /// <summary>
        /// Preview polygons and lines. Both lists are cleared at the start of each
        /// ModifyCursorOnReplace and refilled for the current step.
        /// </summary>
        Poly3List _polyList = new Poly3List();
        Line3List _cursorLines = new Line3List();

        #endregion


        #region Konstruktor


        /// <summary>
        /// Starts in surface-picking mode: step 0, the surface-under-cursor cursor flag, and a red
        /// preview line of width 2.
        /// </summary>
        public ToolRoofVerge(Brivelin.CyCore.Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, 
                   Brivelin.CyCore.Tools.Tool.ExclusiveMode.Cancelable, 
                   Brivelin.CyCore.Tools.ToolPolygon.PolyType.FreeStyle)
        {
            // A right click also counts as a transferred point, so it advances the click steps
            // like a left click.
            flags = Tool.ToolFlags.RightMouseClickTransfersPoint;
            var baseProps = Brivelin.CyCore.Application.BaseProps;

            _draggPr = (RoofDraggMainProperties)baseProps.FindBaseProperties(typeof(RoofDraggMainProperties), 0);
            if (null == _draggPr)
            {
                _draggPr = new RoofDraggMainProperties();
            }

            CreateRoofSufaceBuffer(true);

            // The cursor object receives the tool itself, so it can reach the preview lists
            // exposed below.
            cursor = new CursorRoofVerge(this);

            CursorLineColor = System.Drawing.Color.Red;
            CursorLineWidth = 2;
            this.UniversalCursor3D.CursorFlags = 0;
            this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.surfaceUnderCursor;
        }




        #endregion


        #region public properties
        /// <summary>
        /// Setting this skips TransferPoint, but it changes which branch ModifyCursorOnReplace,
        /// SetPlumbPoints and SetStatusbarText take next.
        /// </summary>
        public int ClickStep
        {
            get { return _clickStep; }
            set { _clickStep = value; }
        }

        /// <summary>
        /// The same list instance that ModifyCursorOnReplace and SetPlumbPoints fill. It is not a
        /// copy.
        /// </summary>
        public Poly3List CursorPolyList
        {
            get
            {
                return _polyList;
            }
        }


        public Line3List CursorLines
        {
            get
            {
                return _cursorLines;
            }
        }
        #endregion




        #region override methoden

        /// <summary>
        /// Views are refreshed before the tool is popped with a Cancel result.
        /// </summary>
        public override void Menu_CancelClick(object sender, EventArgs e)
        {
            UpdateAllViews(ViewUpdateReason.Adjust);
            document.ToolStack.Pop(Tool.Result.Cancel);
        }

        /// <summary>
        /// Builds a plane through P3's foot on the reference edge, with its normal along the edge,
        /// and returns P1's distance to that plane, which is how far P1 lies along the edge from
        /// that foot. Any exception is logged and gives false, with dis left at 0.
        /// </summary>
        public override bool GetDistance(out double dis)
        {
            dis = 0.0;
            try
            {
                PlanePN plane = new PlanePN(PerpendicularPoint(refEdge.p1, refEdge.p2, P3), Vector3.Normalize(refEdge.p2 - refEdge.p1));

                dis = plane.DistanceToPoint(P1);
                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Inverse of GetDistance: P1 is placed dis along the edge direction from P3's foot, and
        /// the target point is moved by the same vector so the two keep their offset.
        /// </summary>
        public override bool SetDistance(double dis)
        {
            try
            {
                Vector3 v = PerpendicularPoint(refEdge.p1, refEdge.p2, P3);
                Vector3 vv = new PlanePN(v, Vector3.Normalize(refEdge.p2 - refEdge.p1)).Normal * dis;
                P1 = v + vv;

                // The target is first dropped onto the line from P3's foot to P3, so only the part
                // along the edge is replaced.
                Vector3 p2 = PerpendicularPoint(v, P3, targetPoint);
                targetPoint = p2 + vv;
                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Called on each cursor update. It rebuilds the preview from scratch and ends with
        /// SetPlumbPoints, so the P points follow the cursor during steps 2 to 4.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);
            _cursorLines.Clear();
            _polyList.Clear();

            if (null != CurrRoofSurface)
            {
                // The outline is rebuilt only for a surface that differs from the cached Tag, or
                // when there is no cache.
                if ((_RoofCursorPoly3 == null) || (CurrRoofSurface.Tag != _RoofCursorPoly3.Tag))
                {
                    BaseRoofSurface surface = CurrRoofSurface.Tag as BaseRoofSurface;
                    if (null != surface)
                    {
                        BaseRoofShape shape = surface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (null != shape)
                        {
                            _RoofCursorPoly3 = new Poly3(surface.RoofSurface);
                            // The surface geometry is lifted by the shape's level Z so the outline
                            // matches the surface's height in the model.
                            _RoofCursorPoly3.Translate(0.0, 0.0, shape.GetLevelZ());
                            _RoofCursorPoly3.Tag = surface;
                        }
                    }
                }
            }

            // Step 0 highlights the hovered surface and step 2 shows the reference edge. Steps 3
            // and 4 get their lines from SetPlumbPoints.
            if (_clickStep == 0)
            {
                if (null != CurrRoofSurface) { _polyList.Add(_RoofCursorPoly3); }
            }
            else if (_clickStep == 2)
            {
                _cursorLines.Add(new Line3(RefEdge));
            }
            SetPlumbPoints();
        }

        /// <summary>
        /// Increments _clickStep before branching, so every branch sees the number of the click
        /// just made. It returns Evaluate to wait for more input, Ready after creating the element,
        /// and Cancel after a failure.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                _clickStep++;

                base.TransferPoint(point);
                // This branch is chosen by the missing reference plane, not by the step. Whatever
                // the count was, the click that sets the plane moves the tool to step 2.
                if (null == Referenceplane)
                {
                    CursorLineWidth = 1;

                    // Jumps straight from 1 to 2. The next clicks then give 3, 4 and 5.
                    _clickStep = 2;
                    SetReferencePlane(point);
                    SetTargetPoint(CurrentViewMap as ViewMapGeo);
                    _selSurface = CurrRoofSurface.Tag as BaseRoofSurface;
                    if (null != _selSurface)
                    {
                        var elem = _selSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

                        if (null != elem)
                        {
                            var selElem = elem.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            if (null != selElem)
                            {
                                _RoofCursorPoly3 = new Poly3(_selSurface.RoofSurface);
                                _RoofCursorPoly3.Translate(0.0, 0.0, selElem.GetLevelZ());
                                _RoofCursorPoly3.Tag = _selSurface;

                                // Without a roof section the reference edge is 1.0 long. Otherwise
                                // it uses the section's ReferenceEdge length.
                                double refelem = 1.0;
                                var roofSection = elem.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                                if (null != roofSection)
                                {
                                    refelem = ((RoofSection)roofSection.SectionProperties.Data).ReferenceEdge.Length;
                                }

                                Matrix34 mat34 = elem.GetGlobalMatrix();
                                // The reference edge runs from the crease's global origin to
                                // MultPointX of that length on the same matrix.
                                refEdge = new Line3(mat34.Origin, mat34.MultPointX(refelem));
                            }
                        }
                        else
                        {
                            // A surface with no crease parent cannot give a reference edge, so the
                            // tool goes back to surface picking; the plane is cleared so the next
                            // click picks a surface again.
                            _clickStep = 0;
                            referencePlane = null;
                            return Tool.Result.Evaluate;
                        }
                    }

                    // Collected polygon points are dropped and the cursor switches to crosswire
                    // with edge and plumb edge, ending surface picking.
                    Poly.Points.Clear();
                    this.UniversalCursor3D.CursorFlags = 0;
                    this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.edgeAndPlumbEdge;
                }

                else if (_clickStep == 3)
                {
                    // The cursor flags are set again on the click that fixes P1 and P3, the same
                    // values as after surface picking.
                    this.UniversalCursor3D.CursorFlags = 0;
                    this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.edgeAndPlumbEdge;
                }
                

                else if (_clickStep == 4)
                {
                    // This click fixes P2 and, through SetPlumbPoints at step 4, sets P3 to P1
                    // plus the offset. A failure there cancels the tool.
                    if (!SetPlumbPoints()) { return Tool.Result.Cancel; }
                }

                else if (_clickStep >= 5)
                {
                    Line3 geoLine = new Line3(refEdge);
                    Vector3 newPoint = new Vector3(point);

                    // Z is zeroed on both edge ends and on the click, so the overhang is a plan
                    // distance. For example, an edge from (0,0,3) to (10,0,3) and a click at
                    // (4,2.5,5) give the foot (4,0,0) and an overhang of 2.5.
                    geoLine.p1.z = geoLine.p2.z = newPoint.z = 0.0;
                    var dis = PerpendicularPoint(geoLine.p1, geoLine.p2, newPoint).GetDistanceTo(newPoint);


                    _draggPr.CircaOverhang = dis;
                    if (null != _selSurface)
                    {
                        // Uses the P1, P2 and P3 fixed earlier. If no surface was chosen, the code
                        // falls through to Evaluate and the tool stays on this step.
                        BaseRoofDragg.CreateAndInsert(P1, P2, P3, this.Document, this.Foil, this.UndoTextRef, _selSurface, _draggPr);

                        return Tool.Result.Ready;
                    }
                }

                return Tool.Result.Evaluate;
            }
            catch (Exception e)
            {
                // Any exception is logged with its stack trace and ends the tool with Cancel.
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return Tool.Result.Cancel;
            }
        }


        /// <summary>
        /// Sets the P points and adds preview lines for the current step, and needs refEdge to do
        /// anything. It returns false only when an exception was logged, and TransferPoint treats
        /// that as a cancel at step 4.
        /// </summary>
        protected bool SetPlumbPoints()
        {
            try
            {
                if (null != refEdge)
                {
                    if (_clickStep == 2)
                    {
                        // At step 2, P1 is the foot of the target on the reference edge, falling
                        // back to the edge start, and P3 is the target itself. With the edge
                        // (0,0,0)-(10,0,0) and the target (4,-3,0), P1 is (4,0,0).
                        Vector3 v = PerpendicularPoint(refEdge.p1, refEdge.p2, targetPoint);
                        if (v != null)
                        {
                            P1 = new Vector3(v);
                            P3 = new Vector3(targetPoint);
                        }
                        else
                        {
                            P1 = new Vector3(refEdge.p1);
                            P3 = new Vector3(targetPoint);
                        }

                        // Segments of 0.001 or less are left out of the preview. The same
                        // threshold guards every line below.
                        if (P1.GetDistanceTo(P3) > 0.001)
                        {
                            _cursorLines.Add(new Line3(P1, P3));
                        }
                    }
                    else if (_clickStep == 3)
                    {
                        Vector3 v = PerpendicularPoint(refEdge.p1, refEdge.p2, TargetPoint);
                        if (null != v)
                        {
                            // P2 is updated in place with CopyValuesFrom rather than replaced.
                            P2.CopyValuesFrom(v);
                            _cursorLines.Add(new Line3(refEdge.p1, refEdge.p2));

                            Line2 lin2ref = new Line2(refEdge);
                            Vector2 p2TargetPoint = new Vector2(TargetPoint);

                            // The plan distance from the target to the edge is negated. If
                            // GetDistanceTo returns -2.5, liftdis is 2.5.
                            double liftdis = -lin2ref.GetDistanceTo(p2TargetPoint);

                            // At step 3, a value under 0.1 becomes 1.0, so a return of 2.5 (giving
                            // -2.5) or a target almost on the edge still shows a lift of one unit.
                            if (liftdis < 0.1) { liftdis = 1.0; }
                            Vector3 direction = Vector3.Normalize(refEdge.GetDirection());

                            // (dir.y, -dir.x, 0) is the horizontal perpendicular to the edge. For
                            // the direction (1,0,0) it is (0,-1,0), scaled by liftdis.
                            Vector3 offsetV3 = new Vector3(direction.y, -direction.x, 0.0) * liftdis;

                            if (offsetV3.Length > 0.001)
                            {
                                Line3 liftedLine = new Line3(refEdge.p1 + offsetV3, refEdge.p2 + offsetV3);

                                // P1 and P2 are projected onto the shifted copy of the edge to
                                // give the two far corners.
                                Vector3 v_P1 = PerpendicularPoint(liftedLine.p1, liftedLine.p2, P1);
                                Vector3 v_P2 = PerpendicularPoint(liftedLine.p1, liftedLine.p2, P2);
                                if ((null != v_P1) && (null != v_P2))
                                {

                                    // The far corners are then moved onto the reference plane so
                                    // they lie on the picked surface's plane.
                                    v_P1 = Vector3.PiercingVertialWidthPlane(v_P1, Referenceplane.Point, Referenceplane.Normal);
                                    v_P2 = Vector3.PiercingVertialWidthPlane(v_P2, Referenceplane.Point, Referenceplane.Normal);

                                    if (P1.GetDistanceTo(v_P1) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(P1, v_P1));
                                    }
                                    if (v_P1.GetDistanceTo(v_P2) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(v_P1, v_P2));
                                    }
                                    if (v_P2.GetDistanceTo(P2) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(v_P2, P2));
                                    }
                                }
                            }
                        }
                    }
                    else if (_clickStep == 4)
                    {
                        if (null != PerpendicularPoint(refEdge.p1, refEdge.p2, TargetPoint))
                        {
                            Line2 lin2ref = new Line2(refEdge);
                            Vector2 p2TargetPoint = new Vector2(TargetPoint);
                            double liftdis = -lin2ref.GetDistanceTo(p2TargetPoint);

                            // At step 4, values under 0.001 become 0, so the offset is zero, no
                            // lifted geometry is drawn, and P3 equals P1.
                            if (liftdis < 0.001) { liftdis = 0.0; }
                            
                            _cursorLines.Add(new Line3(refEdge.p1, refEdge.p2));


                            // The picked surface's outline is shown again during this step.
                            if ((null != _selSurface) && (null != _RoofCursorPoly3))
                            {
                                _polyList.Add(_RoofCursorPoly3);
                            }

                            Vector3 direction = Vector3.Normalize(refEdge.GetDirection());

                            Vector3 offsetV3 = new Vector3(direction.y, -direction.x, 0.0) * liftdis;

                            if (offsetV3.Length > 0.001)
                            {

                                Line3 liftedLine = new Line3(refEdge.p1 + offsetV3, refEdge.p2 + offsetV3 );

                                Vector3 v_P1 = PerpendicularPoint(liftedLine.p1, liftedLine.p2, P1);
                                Vector3 v_P2 = PerpendicularPoint(liftedLine.p1, liftedLine.p2, P2);
                                if ((null != v_P1) && (null != v_P2))
                                {

                                    v_P1 = Vector3.PiercingVertialWidthPlane(v_P1, Referenceplane.Point, Referenceplane.Normal);
                                    v_P2 = Vector3.PiercingVertialWidthPlane(v_P2, Referenceplane.Point, Referenceplane.Normal);

                                    if (P1.GetDistanceTo(v_P1) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(P1, v_P1));
                                    }
                                    if (v_P1.GetDistanceTo(v_P2) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(v_P1, v_P2));
                                    }
                                    if (v_P2.GetDistanceTo(P2) > 0.001)
                                    {
                                        _cursorLines.Add(new Line3(v_P2, P2));
                                    }

                                    // When the lift and the P1–P2 span are both non-zero, a closed
                                    // quad P1, P2, far P2, far P1 previews the strip that will be
                                    // covered.
                                    if ((liftdis > 0.001) && (P1.GetDistanceTo(P2) > 0.001))
                                    {
                                        Poly3 polygon = new Poly3();
                                        polygon.Points.Add(P1);
                                        polygon.Points.Add(P2);
                                        polygon.Points.Add(v_P2);
                                        polygon.Points.Add(v_P1);
                                        polygon.Closed = true;
                                        _polyList.Add(polygon);
                                    }
                                }
                            }

                            // P3 stores the offset point that the creating click passes to
                            // BaseRoofDragg.CreateAndInsert.
                            P3 = P1 + offsetV3;

                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return false;
            }
        }


        /// <summary>
        /// Step 0, step 2 and step 3 each have their own prompt. At step 4 and later the text set
        /// by the base class stays.
        /// </summary>
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            if (_clickStep == 0)
            {
                Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strRoofVergeSelect");
            }
            else if (_clickStep == 2)
            {
                Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strRoofVerge1");
            }
            else if (_clickStep == 3)
            {
                Application.StatusbarText = Brivelin.PlugIns.RoofConsEx.ResourceHelper.GetString("strRoofVerge2");
            }
        }
        #endregion
    }
}
