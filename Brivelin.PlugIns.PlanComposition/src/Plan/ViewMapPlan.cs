/*
 * Routes input and view operations of a plan composition view either to the plan's own 2D map or
 * to the map of the activated plan child, turning mouse positions into the child's local
 * coordinates by subtracting the top-left corner of its ChildRect. The active child lives in one
 * field; changing it repaints the old and new child areas, toggles IsSelected and raises
 * ActivePlanChildChanged. A mouse move over the active child's frame arms a move or a resize, and
 * the next click deselects the child and pushes the matching plan child tool on the ToolStack.
 * Zoom calls reach the child's map unless a rectangle zoom is running or the child is a
 * fixed-scale 2D child, while pan calls skip the fixed-scale test. The constructor subscribes to
 * global document manager events, so Dispose must run to remove those handlers.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using Brivelin.CyUtil;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Commands;
using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Measurement;
using Brivelin.CyCore.Measuring;
using Brivelin.CyCore.SnapOnObjects;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Printing;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Connection;
using Brivelin.CyCore.Connection.Interface;
using Brivelin.CyCore.CommandLineTool;

using Brivelin.PlugIns.PlanComposition.PlanChild;
using Brivelin.PlugIns.PlanComposition.Tools;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.PlanComposition.Plan
{
    public class ViewMapPlan : ViewMap2D, IDisposable
    {
        #region Members

        /// <summary>
        /// The child whose map receives forwarded input. The setter, IsActivePlanChildSelected and
        /// the catch path of the setter are the only places that change it, and each keeps the
        /// child's IsSelected flag in step with it.
        /// </summary>
        private BPlanChild m_activePlanChild;
        /// <summary>
        /// True only while ZoomRect runs, so that ZoomFactor, ZoomFactorAtCursorPos, PanStepX and
        /// PanStepY called during that time act on the whole plan instead of the active child.
        /// </summary>
        private bool m_fZoomEntirePlanComposition;
        /// <summary>
        /// Armed by OnMouseMove when the cursor is over the active child's frame body, and consumed
        /// by OnViewClick, which then starts a move. Every processed mouse move clears it first.
        /// </summary>
        private bool m_fMouseLeftPlanChildMove;
        /// <summary>
        /// Armed by OnMouseMove when FrameHitTest reports a handle index of 0 or more. OnViewClick
        /// consumes it to start a resize.
        /// </summary>
        private bool m_fMouseLeftPlanChildSizeChange;
        /// <summary>
        /// Index of the frame handle last reported by FrameHitTest. It is -1 or negative when the
        /// frame body was hit, not a handle. OnViewClick reads it to pick which corner of frameCorner1/frameCorner2
        /// becomes the resize target.
        /// </summary>
        private int m_playerSizeHit = -1;
        /// <summary>
        /// True only while DrawAllToImage runs the base drawing, so code that reads DrawingToImage
        /// can tell an image export from a screen paint.
        /// </summary>
        private bool m_fDrawingToImage;
        /// <summary>
        /// Set after the first Dispose call, so later calls do not try to detach the event handlers
        /// again.
        /// </summary>
        private bool m_fDisposed;

        #endregion

        #region Inner Types

        /// <summary>
        /// Receives the map that changed and the new active child, which is null after a
        /// deselection or a failed redraw.
        /// </summary>
        public delegate void ActivePlanChildChangedHandler(ViewMapPlan sender, BPlanChild activePlanChild);

        #endregion

        #region Events

        /// <summary>
        /// Raised through OnActivePlanChildChanged after a selection change has been repainted.
        /// </summary>
        public event ActivePlanChildChangedHandler ActivePlanChildChanged;

        #endregion

        #region Lifecycle

        /// <summary>
        /// The view manager is passed to the base as ViewMan2D, so it must also derive from that
        /// type or the cast throws.
        /// </summary>
        public ViewMapPlan(IView view, ViewManPlan viewMan)
            : base(view, (ViewMan2D)viewMan)
        {
            // With the hook in place, code that asks the view for its map gets the active child's
            // map while one is active (see OnViewMapHook).
            if (view != null)
                view.ViewMapHook = this.OnViewMapHook;

            // These global subscriptions keep this map reachable from the document manager until
            // Dispose removes them.
            Application.DocManager.DocumentWriting += new DocumentCancelEventHandler(OnDocumentWriting);
            Application.DocManager.ViewClosing += new ViewCancelEventHandler(OnViewClosing);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_fDisposed)
            {
                if (disposing)
                {
                    // Removing a newly created delegate works because delegate equality compares
                    // target and method, not instance.
                    Application.DocManager.DocumentWriting -= new DocumentCancelEventHandler(OnDocumentWriting);
                    Application.DocManager.ViewClosing -= new ViewCancelEventHandler(OnViewClosing);
                }
            }

            // Also set when disposing is false, so the handlers are not detached on any later
            // call.
            m_fDisposed = true;
        }

        /// <summary>
        /// Public disposal path. It detaches the document manager handlers registered in the
        /// constructor.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion // Lifecycle

        #region Properties

        public BPlanChild ActivePlanChild
        {
            get
            {
                return m_activePlanChild;
            }

            set
            {
                // Setting the same reference again does no repaint and raises no event.
                if (m_activePlanChild == value) // Same plan child
                    return;

                try
                {
                    // Invalidate currently selected plan child
                    Rectangle invalidateRect;
                    // The old child's area is repainted first so that its selection drawing
                    // disappears.
                    if (m_activePlanChild != null)
                    {
                        m_activePlanChild.IsSelected = false;

                        Geom2D geometry2D = m_activePlanChild.geometry2D;
                        if (geometry2D != null) // 2D Geometry object child
                        {
                            // A geometry child's extent comes from its drawing rect, which is in
                            // view manager coordinates and has to be mapped to device pixels.
                            BBox2 exRect = geometry2D.GetDrawingRect(ViewMan2D, this);

                            Point min2 = this.ViewManCtoDC(exRect.min);
                            Point max2 = this.ViewManCtoDC(exRect.max);

                            // Min and Abs are needed because the device Y axis can run opposite to
                            // the logical one, so exRect.min may map below exRect.max. Example:
                            // min maps to (10,80) and max to (50,20), giving the rectangle
                            // (10,20,40,60).
                            invalidateRect = new Rectangle(
                                Math.Min(min2.X, max2.X),
                                Math.Min(min2.Y, max2.Y),
                                Math.Abs(min2.X - max2.X),
                                Math.Abs(min2.Y - max2.Y));
                        }
                        else // Image child
                            invalidateRect = m_activePlanChild.ChildRect;

                        // Grows the area by 4 pixels on each side, so the rectangle (10,20,40,60)
                        // becomes (6,16,48,68) and anything drawn just past the child's edge is
                        // repainted as well.
                        invalidateRect.Inflate(4, 4);
                        viewForm.Invalidate(invalidateRect);
                    }

                    m_activePlanChild = value; // Change selected plan child
                    if (m_activePlanChild != null)
                    {
                        // The new child is marked selected before its area is invalidated, so the
                        // repaint shows it as selected.
                        m_activePlanChild.IsSelected = true;

                        Geom2D geometry2D = m_activePlanChild.geometry2D;
                        if (geometry2D != null) // 2D Geometry object child
                        {
                            BBox2 exRect = geometry2D.GetDrawingRect(ViewMan2D, this);

                            Point min2 = this.ViewManCtoDC(exRect.min);
                            Point max2 = this.ViewManCtoDC(exRect.max);

                            invalidateRect = new Rectangle(
                                Math.Min(min2.X, max2.X),
                                Math.Min(min2.Y, max2.Y),
                                Math.Abs(min2.X - max2.X),
                                Math.Abs(min2.Y - max2.Y));
                        }
                        else // Image child
                            invalidateRect = m_activePlanChild.ChildRect;

                        invalidateRect.Inflate(4, 4);
                        viewForm.Invalidate(invalidateRect);
                    }

                    // Redraw only rectangle of currently selected plan child
                    viewForm.Update();

                    // Listeners are told only after the synchronous Update has repainted both
                    // areas.
                    OnActivePlanChildChanged(m_activePlanChild);
                }
                catch
                {
                    // Any exception while repainting leaves no child active, whichever child was
                    // set at that point. The whole form is invalidated and listeners get null.
                    if (m_activePlanChild != null)
                    {
                        m_activePlanChild.IsSelected = false;
                        m_activePlanChild = null;
                    }
                    viewForm.Invalidate();

                    OnActivePlanChildChanged(m_activePlanChild);
                }
            }
        }

        /// <summary>
        /// Read-only flag that is true only during DrawAllToImage.
        /// </summary>
        public bool DrawingToImage
        {
            get
            {
                return m_fDrawingToImage;
            }
        }

        /// <summary>
        /// Gives classes in this assembly the base transformation that InitViewMap builds.
        /// </summary>
        internal ViewMap2D.CoordTrans CoordTransformation
        {
            get
            {
                return coordTrans;
            }
        }

        #endregion // Properties

        #region Methods

        #region Overrides

        public override void InitViewMap(Vector3 wcMin, Vector3 wcMax)
        {
            // The transformation maps the whole client area of the form.
            Rectangle screenRect = viewForm.ClientRectangle;

            Vector3 outerWCMin = wcMin;
            Vector3 outerWCMax = wcMax;

            // For a plan view the caller's range is replaced by the sheet size in world units with
            // a margin of one unit on every side. Example: a 420 x 297 sheet at scale 1 gives
            // (-1,-1) to (421,298).
            BViewPlan viewPlan2D = viewFoil as BViewPlan;
            if (viewPlan2D != null) // Border is set to full view size
            {
                SizeF sheetSize = viewPlan2D.ViewSheetProps.SheetSize;

                outerWCMin = new Vector3(-1, -1, 0);
                outerWCMax = new Vector3(sheetSize.Width * ViewMan2D.Scale + 1, sheetSize.Height * ViewMan2D.Scale + 1, 0);
            }

            // Both corners are converted to view manager coordinates before the transformation is
            // built.
            Vector3 logicalWCMin = ViewMan2D.WCtoViewManC(outerWCMin);
            Vector3 logicalWCMax = ViewMan2D.WCtoViewManC(outerWCMax);

            // A section view can produce a range with no Y extent. In that case Y is set to run
            // from the working plane height upward by the X extent. Example: X from 0 to 10 with
            // plane z 5 gives Y from 5 to 15.
            if (viewMan is ViewManSection)  // WC in .Y are not used
            {                               // Set .Y so that object is not flipped up/down
                if (Util.Abs(logicalWCMax.y - logicalWCMin.y) < 1e-05)
                {
                    double dX = Util.Abs(logicalWCMax.x - logicalWCMin.x);
                    double heightCoord = WorkingPlane.PlanePoint.z;
                    logicalWCMin.y = heightCoord;
                    logicalWCMax.y = heightCoord + dX;
                }
            }

            // Builds the device mapping from the screen rectangle and the logical range worked out
            // above.
            coordTrans.Construct(screenRect, logicalWCMin, logicalWCMax);
        }

        /// <summary>
        /// Accepts a fixed list of selection, move, rotate, zoom, placement, text, measuring, guide
        /// and reshape tools, plus any tool whose type lives in a namespace containing the
        /// Graphics2D plug-in name. Tool must not be null: it fails every type test and then
        /// GetType is called on it. startViewMap plays no part in the decision.
        /// </summary>
        public override bool IsValid(IViewMapGeo startViewMap, Tool tool)
        {
            if (tool is ToolSelect)
                return true;

            if (tool is ToolMove)
                return true;

            if (tool is ToolRotate)
                return true;

            if (tool is ToolRotateInViewPlane)
                return true;

            if (tool is ToolRectZoom)
                return true;

            if (tool is ToolPlaceObject)
                return true;

            if (tool is ToolPlaceSymbol)
                return true;

            if (tool is ToolPrintArea)
                return true;

            if (tool is TextTool)
                return true;

            if (tool is MeasuringTool)
                return true;

            if (tool is MeasureTool)
                return true;

            if (tool is GuideArcTool)
                return true;

            if (tool is GuideCircleTool)
                return true;

            if (tool is GuideElementTool)
                return true;

            if (tool is GuideEllipseTool)
                return true;

            if (tool is GuideLineTool)
                return true;

            if (tool is GuideRectTool)
                return true;

            if (tool is ToolReshapeEdgeTranslation)
                return true;

            if (tool is ToolReshapeObject)
                return true;

            if (tool is ToolReshapePointDeletion)
                return true;

            if (tool is ToolReshapePointInsertion)
                return true;

            if (tool.GetType().Namespace.Contains("Brivelin.PlugIns.Graphics2D"))
                return true;

            return false;
        }

        public override void UpdateView(ViewUpdateReason reason, IViewMap viewMap, Graphics graphics)
        {
            // Peek runs even on an empty stack. The null test and the short-circuit on
            // fToolStackNotEmpty keep an empty stack from reaching IsContextValid.
            bool fToolStackNotEmpty = !ToolStack.IsEmpty;
            Tool aborted = ToolStack.Peek();
            switch (reason)
            {
                case ViewUpdateReason.Update:
                    // On a plain update the cursor is cleared only when no tool runs or the top
                    // tool accepts this map as its context, and only when it has not been cleared
                    // yet. cursorCleared is then set.
                    if ((fToolStackNotEmpty == false || (aborted != null && aborted.IsContextValid(this))))
                    {
                        if (IsCursorCleared == false)
                        {
                            ToolStack.ClearCursor(graphics, this);
                            cursorCleared = true;
                            return;
                        }
                    }
                    break;
                // The cursor reasons use the same context test. If it fails, nothing is drawn and
                // the base is not called.
                case ViewUpdateReason.CursorReplace:
                    if (fToolStackNotEmpty == false || (aborted != null && aborted.IsContextValid(this)))
                    {
                        ToolStack.ReplaceCursor(graphics, this);
                        return;
                    }
                    break;
                case ViewUpdateReason.CursorDraw:
                    if (fToolStackNotEmpty == false || (aborted != null && aborted.IsContextValid(this)))
                    {
                        ToolStack.DrawCursor(graphics, this);
                        return;
                    }
                    break;
                case ViewUpdateReason.CursorDrawOld:
                    if (fToolStackNotEmpty == false || (aborted != null && aborted.IsContextValid(this)))
                    {
                        ToolStack.DrawOldCursor(graphics, this);
                        return;
                    }
                    break;
            }
        }

        public override bool DrawAllToImage(Image image)
        {
            // A null image or one with zero width or height is rejected before the flag is set.
            if (image == null)
                throw new BaseArgumentNullException("image");

            if (image.Width == 0 || image.Height == 0)
                throw new BaseInvalidOperationException("invalid image size");

            bool fSuccess = false;
            m_fDrawingToImage = true;
            try
            {
                // Any exception from the base drawing is swallowed and reported as false. The
                // finally block always resets the flag.
                fSuccess = base.DrawAllToImage(image);
            }
            catch
            {
                fSuccess = false;
            }
            finally
            {
                m_fDrawingToImage = false;
            }

            return fSuccess;
        }

        // Magnifications, Midpan and ViewRect:

        public override void ZoomFactor(double factor, bool immediateUpdate)
        {
            // Zooms the active child's map only when that map is mappable and no rectangle zoom is
            // running. Fixed-scale 2D children therefore zoom the whole plan.
            if (m_fZoomEntirePlanComposition == false && IsActivePlanChildMapable(m_activePlanChild))
                m_activePlanChild.ViewMapChild.ZoomFactor(factor, immediateUpdate);
            else
                base.ZoomFactor(factor, immediateUpdate);
        }

        /// <summary>
        /// Always zooms the whole plan composition. The flag stops forwarding while the base zoom
        /// runs, and the finally block resets it even if that zoom throws.
        /// </summary>
        public override void ZoomRect(BBox2 zoomBox)
        {
            m_fZoomEntirePlanComposition = true;
            try
            {
                base.ZoomRect(zoomBox);
            }
            finally
            {
                m_fZoomEntirePlanComposition = false;
            }
        }

        public override void ZoomFactorAtCursorPos(Vector3 p, double factor)
        {
            // Same routing rule as ZoomFactor.
            if (m_fZoomEntirePlanComposition == false && IsActivePlanChildMapable(m_activePlanChild))
                m_activePlanChild.ViewMapChild.ZoomFactorAtCursorPos(p, factor);
            else
                base.ZoomFactorAtCursorPos(p, factor);
        }

        public override void ShowAll()
        {
            // Checks only whether the child is mappable, since the rectangle zoom flag plays no
            // part here.
            if (IsActivePlanChildMapable(m_activePlanChild))
                m_activePlanChild.ViewMapChild.ShowAll();
            else
                base.ShowAll();
        }

        public override void PanStepX(int panStep, bool immediateUpdate)
        {
            // Unlike zooming, panning skips the fixed-scale test: any active child with a map gets
            // the pan unless a rectangle zoom is running.
            if (m_fZoomEntirePlanComposition == false && m_activePlanChild != null && m_activePlanChild.ViewMapChild != null)
                m_activePlanChild.ViewMapChild.PanStepX(panStep, immediateUpdate);
            else
                base.PanStepX(panStep, immediateUpdate);
        }

        public override void PanStepY(int panStep, bool immediateUpdate)
        {
            if (m_fZoomEntirePlanComposition == false && m_activePlanChild != null && m_activePlanChild.ViewMapChild != null)
                m_activePlanChild.ViewMapChild.PanStepY(panStep, immediateUpdate);
            else
                base.PanStepY(panStep, immediateUpdate);
        }

        public override void PanStepXY(int PanStepX, int PanStepY)
        {
            // Ignores the rectangle zoom flag and forwards whenever the active child has a map.
            if (m_activePlanChild != null && m_activePlanChild.ViewMapChild != null)
                m_activePlanChild.ViewMapChild.PanStepXY(PanStepX, PanStepY);
            else
                base.PanStepXY(PanStepX, PanStepY);
        }

        public override bool Snap(Vector3 point, SnapInfo snapInfo)
        {
            if (point == null)
                throw new BaseArgumentNullException("point");

            if (snapInfo == null)
                throw new BaseArgumentNullException("snapInfo");

            SnapOnObjectsSettings snapOnPlanChildSettings = Application.Settings.SnapOnObjects;
            SnapSettings snapSettings = Application.Settings.Snap;

            // Snapping to objects is tried first, with the 2D point given in view manager
            // coordinates. A hit ends the search with true.
            if (snapOnPlanChildSettings.Enabled)
            {
                snapInfo.ViewMap = this;
                snapInfo.Point2D = new Vector2(ViewMan2D.WCtoViewManC(point));
                if (base.SnapOnObjects(point, snapInfo))
                    return true;
            }

            // Falls back to the three-argument Snap overload only when general snapping is
            // enabled, restricted to the snappable object kinds from the settings.
            if (snapSettings.Enabled == false)
                return false;

            ObjectDetectionArgs detectionArgs = new ObjectDetectionArgs(snapSettings.SnapableObjects);

            return Snap(point, snapInfo, detectionArgs);
        }

        public override bool SelectByPoint(Vector3 point, SelectionList selectedObjects)
        {
            if (point == null)
                throw new BaseArgumentNullException("point");

            if (selectedObjects == null)
                throw new BaseArgumentNullException("selectedObjects");

            // Standard intern plan child detection
            bool fObjectHit = base.SelectByPoint(point, selectedObjects);
            // When the base finds nothing, IsActivePlanChildSelected may activate or deselect a
            // plan child as a side effect.
            if (fObjectHit == false)
            {

                // Externally selected objects
                if (IsActivePlanChildSelected(point))
                {
                    // If a child's area was hit, the document's selected objects are copied into
                    // the select tool's current selection. Each must be a BaseObject, and
                    // CurrentSelection must be a SelectionCollList.
                    foreach (IBaseObject selObj in ViewMan.ViewManDoc.SelectedObjects)
                    {
                        BaseObject baseObj = (BaseObject)selObj;

                        ((SelectionCollList)ToolSelect.CurrentSelection).Add(new Selection(baseObj, 0));
                    }
                }

                // Still returns false, because no object was hit directly even when a child was
                // activated.
                return false;
            }

            return true;
        }

        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // While the form timer runs and a move or resize is armed, mouse moves are ignored, so
            // the armed state and cursor survive until the click.
            if (view.FormTimer.Enabled)
            {
                if (m_fMouseLeftPlanChildMove || m_fMouseLeftPlanChildSizeChange)
                    return; // Do not process this mouse event if size or move is processed
            }

            // Both flags are cleared on every processed move, so they reflect only the latest
            // cursor position.
            m_fMouseLeftPlanChildMove = false;
            m_fMouseLeftPlanChildSizeChange = false;
            currentMousePos.X = e.X;
            currentMousePos.Y = e.Y;

            if (m_activePlanChild != null && m_activePlanChild.ViewMapChild != null) // Plan child activated
            {
                Point mousePosition = new Point(e.X, e.Y);

                // Frame hit testing runs only when no tool is active and the child is geometry
                // based. Image children cannot be moved or resized here.
                if (ToolStack.IsEmpty && m_activePlanChild.geometry2D != null) // Move or size the plan child
                {
                    // FrameHitTest writes the handle index into m_playerSizeHit through the ref
                    // argument. OnViewClick reads it later.
                    if (m_activePlanChild.geometry2D.FrameHitTest(this, mousePosition, ref m_playerSizeHit))
                    {
                        if (m_playerSizeHit >= 0) // Size handle hit
                        {
                            m_fMouseLeftPlanChildSizeChange = true;
                            // Handles 1 and 3 get the NW-SE diagonal cursor and handles 0 and 2
                            // the NE-SW one.
                            if (m_playerSizeHit == 1 || m_playerSizeHit == 3)
                                viewForm.Cursor = Cursors.SizeNWSE;
                            else
                                viewForm.Cursor = Cursors.SizeNESW;
                        }
                        else // Mouse hit move rect (not handle)
                        {
                            m_fMouseLeftPlanChildMove = true;
                            viewForm.Cursor = Cursors.SizeAll;
                        }
                    }
                    else // Not hit around plan child
                    {
                        viewForm.Cursor = Cursors.Default;
                    }
                }

                Rectangle childRect = m_activePlanChild.ChildRect;
                Point childMousePosition = new Point(e.X, e.Y);
                // Only moves inside the child's rectangle reach its map, shifted to local
                // coordinates. Example: a move at (150,90) over a ChildRect at left 100, top 40
                // arrives as (50,50). Moves outside it reach neither the child nor the base.
                if (childRect.Contains(childMousePosition))
                {
                    MouseEventArgs childMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks,
                        e.X - childRect.Left, e.Y - childRect.Top, e.Clicks);

                    m_activePlanChild.ViewMapChild.OnMouseMove(sender, childMouseEventArgs);
                }
            }
            else // No child activated, standard mouse move
                base.OnMouseMove(sender, e);
        }

        /// <summary>
        /// While a child map is active, mouse-up goes to that map when it is inside the child's
        /// rectangle. Outside it, the only effect is aborting a running rectangle zoom.
        /// </summary>
        public override void OnMouseUp(object sender, MouseEventArgs e, ContextMenu contextMenu)
        {
            if (m_activePlanChild != null && m_activePlanChild.ViewMapChild != null) // Map activated
            {
                Point mousePosition = new Point(e.X, e.Y);
                Rectangle childRect = m_activePlanChild.ChildRect;
                if (childRect.Contains(mousePosition))
                {
                    MouseEventArgs childMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks,
                        e.X - childRect.Left, e.Y - childRect.Top, e.Clicks);

                    m_activePlanChild.ViewMapChild.OnMouseUp(sender, childMouseEventArgs, contextMenu);
                }
                else // Mouse up outside child graphics
                {
                    // Outside the child's rectangle, a rectangle zoom on top of the stack cancels
                    // every tool on the stack.
                    if (!ToolStack.IsEmpty && ToolStack.Peek() is ToolRectZoom)
                        ToolStack.AbortAllTools();
                }
            }
            else // No map activated, standard mouse up
                base.OnMouseUp(sender, e, contextMenu);
        }


        public override void OnViewClick(object sender, MouseEventArgs e)
        {
            // An armed move wins over an armed resize. Both branches need an active child, so a
            // stale flag has no effect without one.
            if (m_activePlanChild != null && m_fMouseLeftPlanChildMove) // Move active plan child
            {
                // Following code can be executed if a 3D object is going to be selected
                BPlanChild activePlanChild = m_activePlanChild;
                // Clearing the active child through the setter repaints its area and raises the
                // event before the tool starts.
                ActivePlanChild = null; // Deselect active plan child to layout coordinates

                // Execute plan child move tool
                Tool toolPlanChildMove = new PlanChildMoveTool(activePlanChild.Document,
                    activePlanChild.Foil, ResourceHelper.GetString("strUndoPlanChildMove"), activePlanChild);
                ToolStack.Push(toolPlanChildMove, true);

                // The flag is cleared so the next click does not start another move.
                m_fMouseLeftPlanChildMove = false;
            }
            else if (m_activePlanChild != null && m_fMouseLeftPlanChildSizeChange) // Size active plan child
            {
                // Following code can be executed if a 3D object is going to be selected
                BPlanChild activePlanChild = m_activePlanChild;
                ActivePlanChild = null; // Deselect active plan child to layout coordinates

                Vector3 size = new Vector3();
                // The z value comes from frameCorner1 only. The point built here is a frame
                // corner, not a width and height.
                size.z = activePlanChild.frameCorner1.z;

                // Each handle index picks one corner from the frameCorner1/frameCorner2 extremes. The opposite corner
                // stays fixed, so handle 0 drags the max-x/max-y corner and handle 2 drags the
                // min-x/min-y corner.
                if (m_playerSizeHit == 0)
                {
                    // Example: with corners (0,0) and (100,50), handle 0 gives (100,50), handle 1
                    // gives (100,0), handle 2 gives (0,0), and handle 3 or any other index gives
                    // (0,50).
                    size.x = Math.Max(activePlanChild.frameCorner1.x, activePlanChild.frameCorner2.x);
                    size.y = Math.Max(activePlanChild.frameCorner1.y, activePlanChild.frameCorner2.y);
                }
                else if (m_playerSizeHit == 1)
                {
                    size.x = Math.Max(activePlanChild.frameCorner1.x, activePlanChild.frameCorner2.x);
                    size.y = Math.Min(activePlanChild.frameCorner1.y, activePlanChild.frameCorner2.y);
                }
                else if (m_playerSizeHit == 2)
                {
                    size.x = Math.Min(activePlanChild.frameCorner1.x, activePlanChild.frameCorner2.x);
                    size.y = Math.Min(activePlanChild.frameCorner1.y, activePlanChild.frameCorner2.y);
                }
                else
                {
                    size.x = Math.Min(activePlanChild.frameCorner1.x, activePlanChild.frameCorner2.x);
                    size.y = Math.Max(activePlanChild.frameCorner1.y, activePlanChild.frameCorner2.y);
                }

                // Execute plan child size tool
                Tool toolPlanChildSize = new PlanInteraction.PlanChildResizeTool(activePlanChild.Document,
                    activePlanChild.Foil, ResourceHelper.GetString("strUndoPlanChildSize"), activePlanChild, size);
                ToolStack.Push(toolPlanChildSize, true);

                // The flag is cleared so the next click does not start another resize.
                m_fMouseLeftPlanChildSizeChange = false;
            }
            else if (m_activePlanChild != null) // Send mouse click to map
            {
                Point mousePosition = new Point(e.X, e.Y);
                Rectangle childRect = m_activePlanChild.ChildRect;
                
                if (childRect.Contains(mousePosition))
                {
                    MouseEventArgs childMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks,
                        e.X - childRect.Left, e.Y - childRect.Top, e.Clicks);

                    ViewMap2D viewMap2D = m_activePlanChild.ViewMapChild as ViewMap2D;
                    if (viewMap2D != null)
                        viewMap2D.OnViewClick(sender, childMouseEventArgs);
                }
                else if (ToolStack.IsEmpty) // No active tool, standard mouse click
                {
                    // A click outside the child's rectangle reaches the base only when no tool is
                    // running.
                    base.OnViewClick(sender, e);
                }

            }
            else // Standard mouse click, no map activated
                base.OnViewClick(sender, e);
        }

        public override void OnClosed(object sender, EventArgs e)
        {
            // The base runs first, then the owning plan view is told that its source view has
            // closed.
            base.OnClosed(sender, e);

            BViewPlan basePlan = activeFoil as BViewPlan;
            if (basePlan == null) // Normally the activeFoil is always the one being closed
            {
                // When activeFoil is not a plan view, the document group is searched for the plan
                // whose View is this view.
                foreach (IBaseObject io in ViewMan.ViewManDoc.DocumentGroup.BaseObjectList)
                {
                    basePlan = io as BViewPlan;
                    if (basePlan != null && basePlan.View == view)
                        break;
                    // Reset so that a non-matching plan left over from the cast is not used after
                    // the loop.
                    basePlan = null;
                }

                if (basePlan == null)
                    return;
            }

            basePlan.OnClosedSourceViewFoil();
        }

        public override ObjectToolTipInfo GetToolTipInfoAtPoint(Point point)
        {
            if (m_activePlanChild != null && m_activePlanChild.ViewMapChild != null) // Map activated
            {
                Rectangle childRect = m_activePlanChild.ChildRect;

                if (childRect.Contains(point))
                {
                    // Tooltip lookup uses the same local coordinate shift as the mouse handlers.
                    // Points outside the rectangle fall back to the base.
                    Point childMousePosition = new Point(point.X - childRect.Left, point.Y - childRect.Top);
                    return m_activePlanChild.ViewMapChild.GetToolTipInfoAtPoint(childMousePosition);
                }
            }

            // No map activated, standard tooltip
            return base.GetToolTipInfoAtPoint(point);
        }

        #endregion // Overrides

        #region Events

        private void OnDocumentWriting(DocumentCancelEventArgs e)
        {
            // Only writes of this map's own document clear the active child, and that happens
            // through the setter, so the event is raised.
            if (e != null && e.Document == this.ViewMan.ViewManDoc)
            {
                // Deselect 2D plan child if necessary so that it is
                // unloaded and drawn correct when saving a document file
                ActivePlanChild = null;
            }
        }

        private void OnViewClosing(ViewCancelEventArgs e)
        {
            // Skipped while the application or this document is closing, so only closing this
            // single view notifies the plan.
            if (Application.MDIParent.IsApplicationClosing)
                return;
            if (Application.DocManager.IsClosingDocument(ViewMan.ViewManDoc))
                return;
            // Acts only when the closing view is this map's view and this map is still attached to
            // it. Cancel is then explicitly left false.
            if (e != null && e.View == this.view && e.View.ViewMap == this)
            {
                BViewPlan basePlan = viewFoil as BViewPlan;
                if (basePlan != null)
                    basePlan.OnClosedSourceViewFoil();

                e.Cancel = false;
            }
        }

        #endregion // Events

        /// <summary>
        /// Installed as the view's hook. It returns the active child's map whenever one exists,
        /// otherwise this map.
        /// </summary>
        private IViewMap OnViewMapHook()
        {
            if (m_activePlanChild != null && m_activePlanChild.ViewMapChild != null)
                return m_activePlanChild.ViewMapChild;

            return this;
        }


        /// <summary>
        /// False for no child, a child without a map, or a fixed-scale 2D child. ZoomFactor,
        /// ZoomFactorAtCursorPos and ShowAll use it to decide on forwarding.
        /// </summary>
        private bool IsActivePlanChildMapable(BPlanChild planChild)
        {
            if (planChild == null || planChild.ViewMapChild == null)
                return false;

            if (planChild is BPlanChild2D && (planChild as BPlanChild2D).FixedScale)
                return false;

            return true;
        }

        private void OnActivePlanChildChanged(BPlanChild activePlanChild)
        {
            // Raises the event only when someone is subscribed.
            if (ActivePlanChildChanged != null)
                ActivePlanChildChanged(this, activePlanChild);
        }

        private bool IsActivePlanChildSelected(Vector3 pt_wc)
        {
            BViewPlan viewPlan = viewFoil as BViewPlan;
            if (viewPlan != null)
            {
                // The world point is converted to device pixels because ChildRect is held in
                // device coordinates.
                Point pt_dc = WCtoDC(pt_wc);
                // Children are checked in list order, and the first whose rectangle contains the
                // point wins.
                foreach (IBaseObject childRaw in viewPlan.BaseObjectList)
                {
                    BPlanChild child = childRaw as BPlanChild;
                    if (child != null)
                    {
                        Rectangle childRect = child.ChildRect;
                        int handleSize = Application.Settings.Selection.SelectionRadius;

                        // Grows the rectangle by the selection radius on every side. Example:
                        // radius 3 turns (100,40,200,150) into (97,37,206,156).
                        childRect.Inflate(handleSize, handleSize);
                        if (childRect.Contains(pt_dc)) // Mouse points to clicked child rectangle
                        {
                            // A different child is activated through the setter, with repaint and
                            // event. Hitting the current child leaves it unchanged.
                            if (child != m_activePlanChild)
                                this.ActivePlanChild = child;

                            return true;
                        }
                    }
                }
            }

            // On a miss the active child is cleared directly rather than through the setter,
            // repainting its area the same way.
            bool fDeselected = false;
            if (m_activePlanChild != null) // Deselect active plan child
            {
                Rectangle invalidateRect;
                Geom2D geometry2D = m_activePlanChild.geometry2D;
                if (geometry2D != null) // 2D Geometry object child
                {
                    BBox2 exRect = geometry2D.GetDrawingRect(ViewMan2D, this);

                    Point min2 = this.ViewManCtoDC(exRect.min);
                    Point max2 = this.ViewManCtoDC(exRect.max);

                    invalidateRect = new Rectangle(
                        Math.Min(min2.X, max2.X),
                        Math.Min(min2.Y, max2.Y),
                        Math.Abs(min2.X - max2.X),
                        Math.Abs(min2.Y - max2.Y));
                }
                else // Image child
                    invalidateRect = m_activePlanChild.ChildRect;

                invalidateRect.Inflate(4, 4);
                viewForm.Invalidate(invalidateRect);
                fDeselected = true;

                m_activePlanChild.IsSelected = false;
            }
            // Set to null even when nothing was active. Update runs in both cases.
            m_activePlanChild = null;
            viewForm.Update();

            // The event fires only if a child was actually deselected.
            if (fDeselected)
                OnActivePlanChildChanged(m_activePlanChild);

            return false;
        }
        #endregion // Methods
    }
}
