/*
 * Interactive tools for picking beams in a view or defining a plane from three points. Each tool
 * sits on the document's tool stack and is ended by Return or a context-menu item. ToolBeamSelect
 * snaps a clicked point to a beam, records the hit point in the beam's Bough.Tag, keeps the picks
 * in selectedObj and mirrors them into a CursorBeamSelect for display. ToolBeamSelectTarget reuses
 * that selection but shows the picks as target beams, while ToolSelectPlane3P collects three
 * points into a triangle and turns it into a plane. ToolBeamSelect can push a ToolBeamsOnLine and
 * merges that tool's picks when it returns data through OnDataReceived.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Application = Brivelin.CyCore.Application;
using Cursors = Brivelin.CyCore.Cursors;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    /// <summary>
    /// Keeps ToolBeamSelect's selection rules and differs in three ways: the cursor's plane flag,
    /// the target-beam display and using the raw clicked point as the hit point.
    /// </summary>
    public class ToolBeamSelectTarget : ToolBeamSelect
    {
        #region Constructor
        public ToolBeamSelectTarget(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, TypeList selTypeList)
            : base(doc, foil, undoText, cursor, selTypeList)
        {
            flags = ToolFlags.ContinousUsage;
            // The base constructor already created a cursor when none was given; this replaces it
            // with one that also has the plane flag.
            if (cursor == null)
            {
                CursorBeamSelect cur = new CursorBeamSelect(this);
                cur.cursorFlags = FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxed |
                                  FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxArrow |
                                  FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.plane;
                this.cursor = cur;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the cursor's target-beam list from scratch on each selection change, wrapping
        /// every pick in a TargetBeam; each selected object must be an AECNcNodeElement or the cast
        /// throws.
        /// </summary>
        internal override void UpdateCursor()
        {
            CursorBeamSelect cursorBeamSelect = Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null)
                return;

            cursorBeamSelect.ClearTargetBeams();

            foreach (BaseObject curObj in selectedObj)
            {
                AECNcNodeElement beam = (AECNcNodeElement)curObj;
                TargetBeam tb = new TargetBeam(beam);
                cursorBeamSelect.AddTargetBeam(tb);
            }
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            string todo = "";
            // An empty statusTodo falls back to this tool's default prompt, and the multi-select
            // hint is left out only when SelectionCount is 1.
            if (statusTodo.Length < 1)
                todo = ResourceHelper.GetString("statusToolBeamSelectTarget");
            else
                todo = statusTodo;
            if (SelectionCount == 1)
                Application.StatusbarText =
                    statusText + ResourceHelper.GetString("statusSeparator") +
                    todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
            else
                Application.StatusbarText =
                    statusText + ResourceHelper.GetString("statusSeparator") +
                    todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolSelectMulti") +
                    ResourceHelper.GetString("statusSpace") +
                    ResourceHelper.GetString("statusToolNextStep");
        }

        /// <summary>
        /// Unlike the base version, there is no view-ray refinement here, so the stored hit point
        /// is the clicked point even in 2D views.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            AECNcNodeElement beam = SnapBeamComponents(point);
            if (beam != null)
            {
                beam.Bough.Tag = point.Clone() as Vector3;
                this.AddSelectedObject(ShiftSelectionActive, beam);
            }

            return Result.Continue;
        }
    }

    /// <summary>
    /// Builds a plane from three clicked points: Step counts the clicks from 0 to 3, tri holds the
    /// corners, and inputPlane plus isDone carry the result to the caller after the tool is left.
    /// </summary>
    public class ToolSelectPlane3P : ToolNestable
    {
        #region Fields's
        public bool isDone;
        public string statusText = "";

        public PlanePN inputPlane = new PlanePN();
        Triangle3 tri = new Triangle3();
        #endregion

        #region Constructor
        /// <summary>
        /// The cursor must be a CursorBeamSelect; a null or other cursor makes the cast throw.
        /// </summary>
        public ToolSelectPlane3P(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor)
            : base(doc, foil, undoText, cursor, null)
        {
            flags = ToolFlags.ContinousUsage;
            (cursor as CursorBeamSelect).cursorFlags = FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxed |
                                  FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxArrow |
                                  FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.plane;
        }
        #endregion

        #region Methodes
        /// <summary>
        /// called from ViewMap on KeyDown event
        /// </summary>
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Step 2 means two corners are fixed and the third is the live point last set by
            // OnMouseMove, so the plane can be confirmed before the third click. The plane goes
            // through p1 with the triangle's normal, and the triangle is attached to the plane
            // point's Tag for the caller.
            if (e.KeyCode == Keys.Return && Step >= 2)
            {
                inputPlane = new PlanePN(tri.p1, tri.Normal);
                Triangle3List tl = new Triangle3List();
                tl.Add(tri);
                inputPlane.Point.Tag = tl;
                isDone = true;
                return LeaveObject();
            }
            return base.OnKeyDown(sender, e, viewMap);
        }

        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            base.OnMouseUp(sender, e, viewMap, contextMenu);

            // A right-click inserts this tool's items at the top of the supplied context menu.
            if (e.Button == MouseButtons.Right && contextMenu != null)
            {
                this.menu = contextMenu;
                this.FillMenu();
            }
            return Result.Continue;
        }

        /// <summary>
        /// called from ViewMap on MouseMove event
        /// </summary>
        public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            // While the cursor is active the third corner follows the mouse, so the previewed
            // triangle is redrawn on every move until the third click clears IsCursor.
            if (this.IsCursor)
            {
                tri.p3 = GetPoint(0);
                UpdateCursor();
                base.UpdateAllViews(ViewUpdateReason.MouseMove);
            }
            return base.OnMouseMove(sender, e, viewMap);
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            // Leaving through the menu pops the tool with Result.Cancel rather than with
            // LeaveObject's result.
            base.Menu_ExitClick(sender, e);
            Document.ToolStack.Pop(Result.Cancel);
        }

        /// <summary>
        /// Hands the current triangle to the cursor as a one-element list for plane display.
        /// </summary>
        private void UpdateCursor()
        {
            CursorBeamSelect cursorBeamSelect = Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null)
                return;

            Triangle3List tl = new Triangle3List();
            tl.Add(tri);
            cursorBeamSelect.AddPlane(tl);
        }

        /// <summary>
        /// called from ViewMap on MouseUp event
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Each click fixes the next corner from GetPoint(0) and advances Step, and the third
            // click also turns off the live cursor. Any later click only returns Continue.
            if (Step == 0)
            {
                Step++;
                tri.p1 = GetPoint(0);
                return Result.Continue;
            }
            if (Step == 1)
            {
                Step++;
                tri.p2 = GetPoint(0);
                return Result.Continue;
            }
            if (Step == 2)
            {
                Step++;
                tri.p3 = GetPoint(0);
                IsCursor = false;
                return Result.Continue;
            }

            return Result.Continue;
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            // The prompt follows Step: one message per missing corner, then the completion prompt
            // once all three are set.
            if (Step == 0)
                Application.StatusbarText =
                   statusText + ResourceHelper.GetString("statusSeparator") +
                   ResourceHelper.GetString("statusToolSelectPlane3P1");
            else if (Step == 1)
                Application.StatusbarText =
                   statusText + ResourceHelper.GetString("statusSeparator") +
                   ResourceHelper.GetString("statusToolSelectPlane3P2");
            else if (Step == 2)
                Application.StatusbarText =
                   statusText + ResourceHelper.GetString("statusSeparator") +
                   ResourceHelper.GetString("statusToolSelectPlane3P3");
            else
                Application.StatusbarText =
                   statusText + ResourceHelper.GetString("statusSeparator") +
                   ResourceHelper.GetString("statusToolSelectPlane3P") +
                   ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolLastStep");
        }


        private void FillMenu()
        {
            // Inserted at indexes 0 and 1 so the end item and its separator sit above the menu's
            // existing items.
            menu.MenuItems.Add(0, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionEnd"),
                new EventHandler(this.Menu_BeamSelectionEnd)));
            menu.MenuItems.Add(1, new MenuItem("-"));
        }
        public void Menu_BeamSelectionEnd(object sender, EventArgs e)
        {
            // Like the Return path, this path requires two points and sets isDone.
            if (Step < 2)
                return;
            inputPlane = new PlanePN(tri.p1, tri.Normal);
            Triangle3List tl = new Triangle3List();
            tl.Add(tri);
            inputPlane.Point.Tag = tl;
            isDone = true;
            // The tool is finished before LeaveObject's result is popped off the stack; with no
            // tool stack nothing more happens, although isDone and inputPlane are already set by
            // then.
            ToolStack ts = this.document.ToolStack;
            if (ts != null)
            {
                Finish(true);
                ts.Pop(LeaveObject());
            }
        }

        #endregion
    }

    /// <summary>
    /// General beam picker: each click snaps to a beam and toggles or adds it in selectedObj under
    /// the SelectionCount limit. Return or the end menu item hands the selection back to the tool
    /// below on the stack.
    /// </summary>
    public class ToolBeamSelect : ToolNestable
    {
        #region Fields
        /// <summary>
        /// Picks in click order; within this class the list only changes through AddSelectedObject.
        /// </summary>
        public BaseObjectCollList selectedObj = new BaseObjectCollList();
        #endregion

        #region Properties
        public string statusText = "";
        /// <summary>
        /// When empty, SetStatusbarText shows the default selection prompt instead.
        /// </summary>
        public string statusTodo = "";
        #endregion

        #region Constructor
        public ToolBeamSelect(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, TypeList selTypeList)
            : base(doc, foil, undoText, cursor, selTypeList)
        {
            flags = ToolFlags.ContinousUsage;
            // A cursor passed in by the caller is used as is; only a null cursor gets a boxed,
            // arrowed CursorBeamSelect.
            if (cursor == null)
            {
                CursorBeamSelect cur = new CursorBeamSelect(this);
                cur.cursorFlags = FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxed |
                                  FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.boxArrow;
                this.cursor = cur;
            }
        }
        #endregion

        #region Methodes
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // Return leaves the tool even with an empty selection, unlike the end menu item, which
            // needs at least one pick.
            if (e.KeyCode == Keys.Return)
            {
                return LeaveObject();
            }

            // Shift switches to multi-select only when boolFlagOverLine is set; otherwise the key
            // goes to the base handler.
            if (e.KeyCode == Keys.ShiftKey && boolFlagOverLine)
            {
                this.ShiftSelectionActive = true;
                return Result.Continue;
            }
            return base.OnKeyDown(sender, e, viewMap);
        }

        /// <summary>
        /// Releasing any key ends multi-select, not only releasing Shift.
        /// </summary>
        public override Tool.Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            // disable shift selection flag:
            this.ShiftSelectionActive = false;
            return base.OnKeyUp(sender, e, viewMap);
        }

        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            base.OnMouseUp(sender, e, viewMap, contextMenu);

            // process right button
            if (e.Button == MouseButtons.Right && contextMenu != null)
            {
                this.menu = contextMenu;
                this.FillMenu();
            }

            return Result.Continue;
        }

        public override void Menu_ExitClick(object sender, EventArgs e)
        {
            base.Menu_ExitClick(sender, e);
            Document.ToolStack.Pop(Result.Cancel);
        }

        /// <summary>
        /// Rules, checked in order: an object already picked is removed; with a nonzero
        /// SelectionCount reached and multi-select on, the last pick is replaced; with multi-select
        /// on, the object is added; without multi-select, the selection becomes just this object.
        /// Example with SelectionCount 2 and picks [A, B]: shift-click C gives [A, C], a plain
        /// click on C gives [C], any click on A gives [B].
        /// </summary>
        protected void AddSelectedObject(bool multiSelect, BaseObject obj)
        {
            if (this.selectedObj.IndexOf(obj) >= 0)
            {
                this.selectedObj.Remove(obj);
            }
            else if (this.SelectionCount != 0 && this.selectedObj.Count >= this.SelectionCount && multiSelect)
            {
                this.selectedObj.RemoveAt(this.selectedObj.Count - 1);
                this.selectedObj.Add(obj);
            }
            else if (this.SelectionCount == 0 && multiSelect)
            {
                this.selectedObj.Add(obj);
            }
            else if (multiSelect)
            {
                this.selectedObj.Add(obj);
            }
            else
            {
                this.selectedObj.Clear();
                this.selectedObj.Add(obj);
            }
            // fire event
            this.FireOnSelectedObject(this, new ToolEventSenderArgs(obj));

            // The event fires and the cursor is rebuilt even when the object was removed.
            UpdateCursor();
        }

        /// <summary>
        /// Replaces the cursor's beam list with the current picks; every selected object must be an
        /// AECNcNodeElement or the cast throws.
        /// </summary>
        internal virtual void UpdateCursor()
        {
            CursorBeamSelect cursorBeamSelect = Cursor as CursorBeamSelect;
            if (cursorBeamSelect == null)
                return;

            cursorBeamSelect.ClearBeams();

            foreach (BaseObject curObj in selectedObj)
            {
                AECNcNodeElement beam = (AECNcNodeElement)curObj;
                cursorBeamSelect.AddBeam(beam);
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            AECNcNodeElement beam = SnapBeamComponents(point);
            if (beam != null)
            {
                // The clicked point is stored first, so the beam has a hit point even when the 2D
                // refinement below finds no intersection.
                beam.Bough.Tag = point.Clone() as Vector3;
                // In 2D views the click is moved onto the beam axis: the beam's global axis ray is
                // intersected with the view ray through the clicked pixel, and that point replaces
                // the tag when one exists.
                if (this.CurrentViewMap.ViewMan is ViewMan2D)
                {
                    RayXYZ xRay = new NcPage(beam.Bough, eRefPageTyp.Global, false).GetRay(0, 0);
                    System.Drawing.Point devicePoint = CurrentViewMap.WCtoDC(point);
                    Ray pickRay = (CurrentViewMap as ViewMapGeo).GetViewRay(devicePoint);
                    RayXYZ viewRay = new RayXYZ(false, pickRay.origin, pickRay.direction);
                    Vector3 pcp = RayXYZ.InterSectionTwoRays(xRay, viewRay);
                    if (pcp != null)
                    {
                        beam.Bough.Tag = pcp;
                    }
                }
                // ShiftSelectionActive decides multi-select; AddSelectedObject then toggles the
                // pick, adds it or lets it replace others.
                this.AddSelectedObject(ShiftSelectionActive, beam);
            }

            return Result.Continue;
        }

        /// <summary>
        /// Called when a nested tool returns, and only a ToolBeamsOnLine result is merged. Its
        /// picks go through AddSelectedObject with multi-select on, so a beam already selected here
        /// is removed again. Once a nonzero SelectionCount is reached, each further beam replaces
        /// the last pick.
        /// </summary>
        public override void OnDataReceived(Result result)
        {
            base.OnDataReceived(result);

            // resulting ToolBeamSelection line?
            ToolBeamsOnLine lineTool = this.resultingObject as ToolBeamsOnLine;
            if (lineTool != null)
            {
                // add lines resulting selection
                foreach (BaseObject selObj in lineTool.selectedObj)
                {
                    this.AddSelectedObject(true, selObj);
                }
            }
        }

        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            string todo = "";
            if (statusTodo.Length < 1)
                todo = ResourceHelper.GetString("statusToolBeamSelect");
            else
                todo = statusTodo;
            if (SelectionCount == 1)
                Application.StatusbarText =
                    statusText + ResourceHelper.GetString("statusSeparator") +
                    todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolNextStep");
            else
                Application.StatusbarText =
                    statusText + ResourceHelper.GetString("statusSeparator") +
                    todo + ResourceHelper.GetString("statusSpace") + ResourceHelper.GetString("statusToolSelectMulti") +
                    ResourceHelper.GetString("statusSpace") +
                    ResourceHelper.GetString("statusToolNextStep");
        }

        /// <summary>
        /// Adds the items at the top of the context menu; the over-line entry and its separator
        /// appear only when boolFlagOverLine is set.
        /// </summary>
        public virtual void FillMenu()
        {
            menu.MenuItems.Add(0, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionEnd"),
                new EventHandler(this.Menu_BeamSelectionEnd)));
            menu.MenuItems.Add(1, new MenuItem("-"));

            if (boolFlagOverLine)
            {
                menu.MenuItems.Add(2, new MenuItem(ResourceHelper.GetString("mnuToolBeamSelectionOverLine"),
                    new EventHandler(this.Menu_BeamSelectionOverLine)));
                menu.MenuItems.Add(3, new MenuItem("-"));
            }
        }

        public void Menu_BeamSelectionOverLine(object sender, EventArgs e)
        {
            // The nested tool shares this tool's cursor, which its constructor extends with line
            // and cross flags, and it takes over the status prefix.
            ToolBeamsOnLine tool = new ToolBeamsOnLine(document, foil, undoText, cursor);

            tool.statusText = this.statusText;

            ToolStack ts = this.document.ToolStack;
            if (ts != null)
            {
                // The pushed tool's picks come back through OnDataReceived.
                ts.Push(tool, true);
            }
        }

        public void Menu_BeamSelectionEnd(object sender, EventArgs e)
        {
            // With no picks nothing happens, so the user stays in the tool.
            if (selectedObj.Count <= 0)
                return;

            ToolStack ts = this.document.ToolStack;
            if (ts != null)
            {
                // The tool is finished before LeaveObject's result is popped to the tool below.
                Finish(true);
                ts.Pop(LeaveObject());
            }
        }
        #endregion
    }
}
