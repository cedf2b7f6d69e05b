/*
 * Lets the user pick two walls in turn and joins them with a fixed intersection, or removes an
 * existing one. While the pointer is over a second wall, CreateCursorLines3D computes trimmed or
 * extended copies of both wall outlines into w1Edges and w2Edges and draws them as the cursor.
 * When the second pick is finished, TransferPoint writes those same outlines into the walls,
 * rebuilds their center lines and records the change in one undo entry. A click near a wall end
 * that already carries a fixed join offers to remove that join instead. OnActivate collects the
 * walls into allWalls and shows their top view edges, OnUndoRedo keeps that list in step with undo
 * and redo, and OnDeactivate hides the edges again.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.CyLAYOUT;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;

using Brivelin.CyUtil;

namespace Brivelin.PlugIns.ConstructionalParts.Wall {


    /////////////////////////////////////////////////////////////////////////////
    //
    //  IntersectWallTool
    //
    /////////////////////////////////////////////////////////////////////////////

    /// <summary>
    ///  Tool to choose two walls to intersect
    ///  It can be used by any plugIn
    /// </summary>
    public class IntersectWallTool : ChooseWallTool {

		
        #region Variables for Wall Tool		
			
        /// <summary>
        /// First picked wall. It stays set between clicks until a join is made or removed, and
        /// CreateCursorLines3D reads it to draw the preview.
        /// </summary>
        protected BaseWall wall1;
        /// <summary>
        /// Second wall. CreateCursorLines3D sets it only while it runs and clears it in a finally
        /// block, so outside that method and TransferPoint it is normally null.
        /// </summary>
        protected BaseWall wall2;
        /// <summary>
        /// Set back to true each time the cursor is rebuilt. It is cleared when the preview of two
        /// walls with equal or opposite directions finds no usable crossing. TransferPoint creates
        /// a join only while it is true.
        /// </summary>
        protected bool wallsCanAdjust = true;			
        /// <summary>
        /// Preview outlines of the two walls, four corners each. CreateCursorLines3D fills them and
        /// TransferPoint later copies them into the walls, so the applied join matches the last
        /// drawn cursor.
        /// </summary>
        protected Poly2 w1Edges = new Poly2();
        protected Poly2 w2Edges = new Poly2();
        /// <summary>
        /// Walls whose top view edges this tool switches on and off. The list is filled on
        /// activation and updated on undo and redo.
        /// </summary>
        protected BaseObjectCollList allWalls = new BaseObjectCollList();
					
        #endregion
						
        /////////////////////////////////////////////////////////////////////////////
        //
        //          normal construction/destruction
        //
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        ///  constructor
        /// </summary>
        public IntersectWallTool(
            Document doc, 
            BFoil foil, 
            string undoText) : base(doc, foil, undoText, ChooseType.Element) {
			
            this.exclusivityMode = ExclusiveMode.Exclusive;

            // No wall is picked when the tool starts, so the first finished click goes to wall1.
            this.wall1 = null;
            this.wall2 = null;
        }


        /////////////////////////////////////////////////////////////////////////////
        //
        //          properties
        //
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// The first wall selected.
        /// </summary>
        public BaseWall Wall1 {
            get {
                return wall1;
            }
        }


        /// <summary>
        /// The second wall selected.
        /// </summary>
        public BaseWall Wall2 {
            get {
                return wall2;
            }
        }


        /////////////////////////////////////////////////////////////////////////////
        //
        //          functions for mouse events, cursor creation
        //
        /////////////////////////////////////////////////////////////////////////////
		
        /// <summary>
        ///  this tool takes the chooser's finished answer: this function is called on each click, a wall picked is taken
        /// </summary>
        /// <param name="point">pick location in model coordinates</param>
        /// <returns>Brivelin.CyCore.Tool.Result</returns>
        protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point) {

            // The chooser base decides whether the click picked something. Only a Finished pick
            // with a wall under the pointer reaches the pick handling below, but the join step
            // further down runs for any result once both walls are set.
            Brivelin.CyCore.Tools.Tool.Result result = base.TransferPoint(point);

            // we do take only walls, check for the chooser's pick and if a current wall is available
            if ((Brivelin.CyCore.Tools.Tool.Result.Finished == result) && (null != CurrentWall)) {

                // A pick near an end that has a fixed join asks whether to remove that
                // join, and this takes priority over selecting the wall. The nearer center line
                // end decides Front or Back. At equal distances neither is chosen, and the click
                // is handled as a selection.
                if (CurrentWall.HasFixedIntersection()) {
                    // Example: a center line from (0,0) to (4,0) and a pick at (1,0.5) give dist1
                    // ≈ 1.12 and dist2 ≈ 3.04, so the Front end is tested.
                    double dist1 = CurrentWall.CenterLine.p1.GetDistanceTo(point);
                    double dist2 = CurrentWall.CenterLine.p2.GetDistanceTo(point);

                    IntersectionLocation loc = IntersectionLocation.None;
                    // An end is chosen only if the nearer end itself carries the fixed join. A
                    // pick nearer the free end of a wall that is joined at its other end falls
                    // through to normal selection.
                    if ((dist1 < dist2) && CurrentWall.HasFixedIntersection(true)) {
                        loc = IntersectionLocation.Front;
                    }
                    else if ((dist2 < dist1) && CurrentWall.HasFixedIntersection(false)) {
                        loc = IntersectionLocation.Back;
                    }

                    if (loc != IntersectionLocation.None) {

                        // On Cancel nothing changes, yet the click is still consumed by the return
                        // below and the wall is not picked.
                        if (MessageBox.Show(ResourceHelper.GetString("msgRemoveFixedIntersection"), ResourceHelper.GetString("strWallFixedIntersection"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {

                            // The partner wall at that end is fetched before the disconnect so
                            // that both walls can be recorded for undo and refreshed in the views.
                            // It may be null.
                            BaseWall disconWall = CurrentWall.GetConnectedWall(loc);
                            // View managers are paused during the edit. In finally they are
                            // re-enabled only when this call's disable returned true.
                            bool b = document.DisableAllViewMans(ViewManEnableToggleFlags.WithoutDocumentManagement);
                            try {
                                // Both walls are added to the undo entry before they are changed,
                                // so undo restores the joined state of each.
                                document.DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, ResourceHelper.GetString("strFixedIntersectionRemoved"), null, false);
                                if (disconWall != null) {
                                    document.DocUndoManager.AddElement(disconWall);
                                }
                                document.DocUndoManager.AddElement(CurrentWall);
                                document.DocUndoManager.CloseEntry();

                                // Each wall is taken out of the views before the disconnect and
                                // reinserted after it, so the views show the changed geometry.
                                if (disconWall != null) {
                                    document.ViewManRemove(disconWall, false);
                                }
                                document.ViewManRemove(CurrentWall, false);
                                CurrentWall.DisconnectFixedIntersection(loc);
                                if (disconWall != null) {
                                    document.ViewManInsert(disconWall, false);
                                }
                                document.ViewManInsert(CurrentWall, false);
                            }
                            catch (Exception ex) {
                                Logging.Log(this, ex);
                            }
                            finally {	
                                if (b) {
                                    document.EnableAllViewMans(true);
                                }
                            }
                        }

                        // Whether the join was removed or the dialog was cancelled, the click ends
                        // here and neither wall1 nor wall2 changes.
                        return Brivelin.CyCore.Tools.Tool.Result.None;
                    }
                }

                // now we have to handle the new pick
                if (wall1 == null) {
                    // The first pick only stores the wall. The preview and the join wait for the
                    // second pick.
                    wall1 = CurrentWall;
                    return Brivelin.CyCore.Tools.Tool.Result.None;
                }
                else if (wall2 == null) 
				{
                    // check paralelty -> not allowed
                    if (CurrentWall.CenterLine.IsParallelTo(wall1.CenterLine)) {
                        // Parallel center lines cannot meet, so the second pick is refused with a
                        // message and wall1 stays picked.
                        MessageBox.Show(ResourceHelper.GetString("msgNoParallelFixedIntersections"), ResourceHelper.GetString("strWallFixedIntersection"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return Result.None;
                    }

                    // The second pick completes the pair, and the block below makes or toggles the
                    // join.
                    wall2 = CurrentWall;
                }
            }

            // Runs only with both picks set and a preview that CreateCursorLines3D left
            // adjustable. If an undo entry is already open, CreateState is returned before
            // anything is touched.
            if (wall1 != null && wall2 != null && wallsCanAdjust) {
                // wall1 and wall2 are set, and: Create the fixed intersection
                if (document.DocUndoManager.CurrentEntry != null)
                    return Brivelin.CyCore.Tools.Tool.Result.CreateState;

                // Views stay paused for the whole join and are re-enabled in finally only if this
                // call paused them.
                bool b = document.DisableAllViewMans(ViewManEnableToggleFlags.WithoutDocumentManagement);

                try {
                    // One undo entry covers both walls and any walls they are released from, and
                    // each element is added before it is modified.
                    document.DocUndoManager.OpenEntry(UndoManager.UndoType.ChangeElement, ResourceHelper.GetString("strFixedIntersectionInserted"), null, false);
                    document.DocUndoManager.AddElement(wall1);
                    document.DocUndoManager.AddElement(wall2);

                    // Picking two walls that are already joined to each other turns that join off.
                    // The entry is closed at once because no other wall is affected.
                    if (wall1.HasFixedIntersection(wall2)) {
                        document.DocUndoManager.CloseEntry();
                        wall1.DisconnectFixedIntersection(wall2);
                        AECManager.ChangeElement(wall1, false);
                    }
                    else {
                        // Collects the walls released from old joins so they can be refreshed at
                        // the end. Null entries may be added and are skipped there.
                        BaseObjectCollList disconnectedWalls = new BaseObjectCollList();
                        // The preview outlines from the last cursor build are written into the
                        // walls before the join ends are determined.
                        wall1.TopViewEdges.CopyValuesFrom(w1Edges);
                        wall2.TopViewEdges.CopyValuesFrom(w2Edges);
                        // Finds which end of wall1 faces wall2 and which end of wall2 faces wall1.
                        IntersectionLocation w1wall2Loc = 
                            WallIntersector.GetIntersectionLocationW1W2(wall1, wall2, false);
                        IntersectionLocation w2wall1Loc = 
                            WallIntersector.GetIntersectionLocationW1W2(wall2, wall1, false);
                        // If the end of wall1 that is about to be joined already has a fixed join,
                        // that join is dropped first. HasFixedIntersection(true) tests the Front
                        // end and false tests the Back end.
                        if (wall1.HasFixedIntersection(w1wall2Loc == IntersectionLocation.Front)) {
                            // The partner at that end is recorded for undo before the disconnect
                            // changes it.
                            BaseWall wall1ToDisconnect = w1wall2Loc == IntersectionLocation.Front ? wall1.FixedIntersectedWallBeginning : wall1.FixedIntersectedWallEnd;
                            if (wall1ToDisconnect != null) {
                                document.DocUndoManager.AddElement(wall1ToDisconnect);
                            }
                            wall1.DisconnectFixedIntersection(w1wall2Loc);
                            // Reset is followed by copying w1Edges back, so the wall keeps the
                            // preview outline rather than whatever Reset leaves.
                            wall1.Reset();
                            disconnectedWalls.Add(wall1ToDisconnect);
                            wall1.TopViewEdges.CopyValuesFrom(w1Edges);
                        }
                        if (wall2.HasFixedIntersection(w2wall1Loc == IntersectionLocation.Front)) {
                            BaseWall wall2ToDisconnect = w2wall1Loc == IntersectionLocation.Front ? wall2.FixedIntersectedWallBeginning : wall2.FixedIntersectedWallEnd;
                            // A wall that was already released from wall1 is not added to the undo
                            // entry a second time.
                            if (wall2ToDisconnect != null && disconnectedWalls.IndexOf(wall2ToDisconnect) < 0) {
                                document.DocUndoManager.AddElement(wall2ToDisconnect);
                            }
                            wall2.DisconnectFixedIntersection(w2wall1Loc);
                            wall2.Reset();
                            // Added even when null, and the refresh loop below skips null entries.
                            disconnectedWalls.Add(wall2ToDisconnect);
                            wall2.TopViewEdges.CopyValuesFrom(w2Edges);
                        }
                        // The entry is closed before the join is made, after every affected wall
                        // has been recorded.
                        document.DocUndoManager.CloseEntry();
                        wall1.ConnectFixedIntersection(w1wall2Loc, wall2, w2wall1Loc);
                        // The center line is rebuilt from the outline. p1 is the midpoint of
                        // corners 0 and 3, p2 the midpoint of corners 1 and 2, and each keeps its
                        // old height. Example: corners (0,-0.1), (5,-0.1), (5,0.1) and (0,0.1)
                        // give p1 (0,0) and p2 (5,0).
                        wall1.CenterLine.p1.CopyValuesFrom(new Vector3(wall1.TopViewEdges[0].MidPoint(wall1.TopViewEdges[3]), wall1.CenterLine.p1.z));
                        wall1.CenterLine.p2.CopyValuesFrom(new Vector3(wall1.TopViewEdges[1].MidPoint(wall1.TopViewEdges[2]), wall1.CenterLine.p2.z));
                        wall1.AdjustLength();
                        wall2.CenterLine.p1.CopyValuesFrom(new Vector3(wall2.TopViewEdges[0].MidPoint(wall2.TopViewEdges[3]), wall2.CenterLine.p1.z));
                        wall2.CenterLine.p2.CopyValuesFrom(new Vector3(wall2.TopViewEdges[1].MidPoint(wall2.TopViewEdges[2]), wall2.CenterLine.p2.z));
                        wall2.AdjustLength();
                        // wall1 and every released wall are reported as changed. Nulls in the list
                        // fail the as-cast and are skipped.
                        AECManager.ChangeElement(wall1, false);
                        foreach (IBaseObject obj in disconnectedWalls) {
                            BaseWall disconnected = obj as BaseWall;
                            if (disconnected != null) {
                                AECManager.ChangeElement(disconnected, false);
                            }
                        }
                    }

                    // Clearing both picks starts the next pair. After an exception these lines are
                    // skipped, so the picks stay set.
                    wall1 = null;
                    wall2 = null;					
                }
                catch (Exception ex) {
                    // The exception is logged, not rethrown, so the tool stays active.
                    Logging.Log(this, ex);
                    // A failure while the entry is still open closes it here.
                    if (document.DocUndoManager.CurrentEntry != null)
                        document.DocUndoManager.CloseEntry();
                }
                finally {	
                    if (b) {
                        document.EnableAllViewMans(true);
                    }
                }
            }	

            return Brivelin.CyCore.Tools.Tool.Result.None;
        }		


        /////////////////////////////////////////////////////////////////////////////
        //
        //          functions for statusbar, activate, undo
        //
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        ///  sets the application.StatusbarText
        /// </summary>
        public override void SetStatusbarText() {
            // Prompts for the first wall until one is picked, then for the second. While both are
            // set the text is left as it was.
            if (wall1 == null) {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusIntersectWall1");
            }
            else if (wall2 == null && wall1 != null) {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strStatusIntersectWall2");
            }
        }


        /// <summary>
        ///  called when tool is activated: do needed setting here: cursor, defaults, etc.  
        /// </summary>
        public override void OnActivate() {
            base.OnActivate();
            // The wall list must be filled before the display switch, which only touches walls in
            // allWalls.
            GetAllWalls();
            SetWallsDisplayIntersection(true);
        }


        /// <summary>
        ///  called when tool is deactivated to finish the tools work: do cleanup stuff here. 
        /// </summary>
        /// <param name="result">used to determine if everything worked out.</param>
        public override void OnDeactivate(Brivelin.CyCore.Tools.Tool.Result result) {
            base.OnDeactivate(result);
            // If the document is disposed or no view is visible, the cleanup below is skipped and
            // the walls keep their top view edges shown.
            if (document.IsDisposed || document.VisibleViewCount == 0)
                return;
			
            UpdateAllViews();
            // A first pick still pending when the tool ends is redrawn without transparent
            // visualization.
            if (wall1 != null) {
                document.ViewManRemove(wall1, true);
                wall1.TransparentVisualization = false;
                document.ViewManInsert(wall1, true);
            }
            // Top view edges are hidden again on every wall in allWalls, including walls added
            // through undo or redo.
            SetWallsDisplayIntersection(false);
        }


        /// <summary>
        ///  Called after an undo/redo happened in the document and an appropriate viewman updates were done.
        /// </summary>
        /// <param name="undoRedoData">information about the undo/redo action</param>
        public override void OnUndoRedo(UndoRedoData undoRedoData) {

            base.OnUndoRedo(undoRedoData);
            // The two stacks hold the recorded objects and their clones. They are walked in step,
            // and the loop stops at the end of the shorter one.
            IEnumerator enumOldObjects = undoRedoData.UndoRedoEntry.ObjStack.GetEnumerator();
            IEnumerator enumNewObjects = undoRedoData.UndoRedoEntry.ClonedObjStack.GetEnumerator();

            while (enumOldObjects.MoveNext() && enumNewObjects.MoveNext()) {
	
                // The entry type is the same for every pair, so each pair is handled by the same
                // case.
                UndoManager.UndoType type = undoRedoData.UndoRedoEntry.TheType;
                switch (type) {
                    case UndoManager.UndoType.ChangeElement:
                    {
                        BaseWall oldWall = enumOldObjects.Current as BaseWall;
                        BaseWall newWall = enumNewObjects.Current as BaseWall;
                        if (oldWall != null && newWall != null) {
                            // For a change, the listed wall is replaced by its partner from the
                            // other stack, and the edge display moves with it, so the set of
                            // highlighted walls stays the same.
                            int index = allWalls.IndexOf(oldWall);
                            if (index >= 0) {
                                oldWall.ShowTopViewEdges = false;
                                allWalls[index] = newWall;
                                newWall.ShowTopViewEdges = true;
                            }
                        }
                        break;
                    }
                    case UndoManager.UndoType.DeleteElement:
                    {
                        BaseWall wall = enumOldObjects.Current as BaseWall;
                        if (wall != null) {
                            // A deleted wall leaves the list and loses its edge display.
                            int index = allWalls.IndexOf(wall);
                            if (index >= 0) {
                                wall.ShowTopViewEdges = false;
                                allWalls.RemoveAt(index);
                            }
                        }
                        break;
                    }
                    case UndoManager.UndoType.AddElement:
                    {
                        BaseWall wall = enumOldObjects.Current as BaseWall;
                        // An added wall is appended only if it is not already listed, so a
                        // replayed entry does not duplicate it.
                        if (wall != null && (allWalls.IndexOf(wall) < 0)) {
                            wall.ShowTopViewEdges = true;
                            allWalls.Add(wall);	
                        }
                        break;
                    }	
                }
            }
        }

					
        /// <summary>
        ///  Creates the Lines3D that can be shown in all 3D views as the cursor.
        /// </summary>
        /// <param name="viewMap">the view than owns the cursor.</param>
        protected override void CreateCursorLines3D(IViewMapGeo viewMap) {
            // Only a CursorChooseObject cursor gets the wall outlines. Any other cursor is built
            // by the base class.
            CursorChooseObject c = Cursor as CursorChooseObject;
            if (c == null) {
                base.CreateCursorLines3D(viewMap);
                return;
            }

            // Each rebuild starts from the default pointer and an adjustable state, and the checks
            // below may switch to the No pointer.
            FormCursor = System.Windows.Forms.Cursors.Default;
            wallsCanAdjust = true;
            c.Lines3DClear();
            // With no first pick, the outline of the wall under the pointer is drawn at its upper
            // level, closing corners 0-1-2-3-0.
            if (wall1 == null && CurrentWall != null) {
                c.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel));
                c.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel));
                c.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel));
                c.Lines3DAddLine(new Line3(CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, CurrentWall.UpperLevel, CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, CurrentWall.UpperLevel));
            }
            else if (wall1 != null && CurrentWall == null) {
                // After the first pick, with no wall under the pointer, wall1's outline stays
                // drawn.
                c.Lines3DAddLine(new Line3(wall1.TopViewEdges[0].x, wall1.TopViewEdges[0].y, wall1.UpperLevel, wall1.TopViewEdges[1].x, wall1.TopViewEdges[1].y, wall1.UpperLevel));
                c.Lines3DAddLine(new Line3(wall1.TopViewEdges[1].x, wall1.TopViewEdges[1].y, wall1.UpperLevel, wall1.TopViewEdges[2].x, wall1.TopViewEdges[2].y, wall1.UpperLevel));
                c.Lines3DAddLine(new Line3(wall1.TopViewEdges[2].x, wall1.TopViewEdges[2].y, wall1.UpperLevel, wall1.TopViewEdges[3].x, wall1.TopViewEdges[3].y, wall1.UpperLevel));
                c.Lines3DAddLine(new Line3(wall1.TopViewEdges[3].x, wall1.TopViewEdges[3].y, wall1.UpperLevel, wall1.TopViewEdges[0].x, wall1.TopViewEdges[0].y, wall1.UpperLevel));
            }
            else if (wall1 != null && CurrentWall != null) {				
                // The hovered wall is held in wall2 only while the preview is built. The finally
                // block clears it, so TransferPoint still treats the second pick as pending.
                wall2 = CurrentWall;
                try {
                    bool fixedIntersectionPossible = false;
                    // The preview works on copies of the outlines, so the walls themselves are not
                    // altered while hovering.
                    w1Edges.CopyValuesFrom(wall1.TopViewEdges);
                    w2Edges.CopyValuesFrom(wall2.TopViewEdges);
                    Vector2 w1v1 = new Vector2(wall1.CenterLine.p1);
                    Vector2 w1v2 = new Vector2(wall1.CenterLine.p2);
                    Vector2 w2v1 = new Vector2(wall2.CenterLine.p1);
                    Vector2 w2v2 = new Vector2(wall2.CenterLine.p2);
					
                    // Intersects the two center lines in plan, ignoring heights.
                    Intersection2.LineIntersectionResult res = Intersection2.IntersectionTwoLines(w1v1, w1v2, w2v1, w2v2);
                    if (res.Hit) {
                        Vector2 vectNormalized;
                        double distW1V1 = w1v1.GetDistanceTo(res.IntersectionPoint);
                        double distW1V2 = w1v2.GetDistanceTo(res.IntersectionPoint);
                        double distW2V1 = w2v1.GetDistanceTo(res.IntersectionPoint);
                        double distW2V2 = w2v2.GetDistanceTo(res.IntersectionPoint);
                        // For each wall, the center line end nearer the intersection is moved onto
                        // it, and the two corners at that end go along: corners 0 and 3 belong to
                        // p1, corners 1 and 2 to p2. Example: wall1 from (0,0) to (4,0) with an
                        // intersection at (6,0) gives distances 6 and 2, so corners 1 and 2 shift
                        // by 2 toward (6,0). With the intersection at (3,0) they shift by 1 back
                        // toward it and the wall is shortened.
                        if (distW1V1 < distW1V2) {
                            vectNormalized = res.IntersectionPoint.SubtractNormalized(w1v1);
                            w1Edges[0] = w1Edges[0].AddedToPoint(distW1V1, vectNormalized);
                            w1Edges[3] = w1Edges[3].AddedToPoint(distW1V1, vectNormalized);
                        }
                        else {
                            vectNormalized = res.IntersectionPoint.SubtractNormalized(w1v2);
                            w1Edges[1] = w1Edges[1].AddedToPoint(distW1V2, vectNormalized);
                            w1Edges[2] = w1Edges[2].AddedToPoint(distW1V2, vectNormalized);
                        }
                        // Same rule for wall2, using its own nearer end.
                        if (distW2V1 < distW2V2) {
                            vectNormalized = res.IntersectionPoint.SubtractNormalized(w2v1);
                            w2Edges[0] = w2Edges[0].AddedToPoint(distW2V1, vectNormalized);
                            w2Edges[3] = w2Edges[3].AddedToPoint(distW2V1, vectNormalized);
                        }
                        else {
                            vectNormalized = res.IntersectionPoint.SubtractNormalized(w2v2);
                            w2Edges[1] = w2Edges[1].AddedToPoint(distW2V2, vectNormalized);
                            w2Edges[2] = w2Edges[2].AddedToPoint(distW2V2, vectNormalized);
                        }
                        // A hit means both outlines were adjusted and the preview can be drawn.
                        fixedIntersectionPossible = true;
                    }
                    // When the center lines do not meet, only walls with equal or opposite
                    // directions get a preview. Any other pair leaves the cursor empty.
                    if (!fixedIntersectionPossible) {
                        if (wall1.Direction.NearEqual(wall2.Direction) || wall1.Direction.NearEqual(wall2.Direction.Inverted())) {
                            fixedIntersectionPossible = true;
                            // The long sides of wall2 (corners 0-1 and 2-3) are intersected with
                            // the end edges of wall1 (corners 3-0 at p1 and 1-2 at p2). If none of
                            // the four meet, the walls cannot be fitted together and
                            // wallsCanAdjust is cleared.
                            Intersection2.LineIntersectionResult hitSide1_W2V1_TO_W1V1 =
                                Intersection2.IntersectionTwoLines(wall2.TopViewEdges[0], wall2.TopViewEdges[1], wall1.TopViewEdges[3], wall1.TopViewEdges[0]);
                            Intersection2.LineIntersectionResult hitSide1_W2V2_TO_W1V1 =
                                Intersection2.IntersectionTwoLines(wall2.TopViewEdges[2], wall2.TopViewEdges[3], wall1.TopViewEdges[3], wall1.TopViewEdges[0]);
                            Intersection2.LineIntersectionResult hitSide2_W2V1_TO_W1V1 =
                                Intersection2.IntersectionTwoLines(wall2.TopViewEdges[0], wall2.TopViewEdges[1], wall1.TopViewEdges[1], wall1.TopViewEdges[2]);
                            Intersection2.LineIntersectionResult hitSide2_W2V2_TO_W1V2 =
                                Intersection2.IntersectionTwoLines(wall2.TopViewEdges[2], wall2.TopViewEdges[3], wall1.TopViewEdges[1], wall1.TopViewEdges[2]);
                            if (!hitSide1_W2V1_TO_W1V1.Hit && !hitSide1_W2V2_TO_W1V1.Hit &&
                                !hitSide2_W2V1_TO_W1V1.Hit && !hitSide2_W2V2_TO_W1V2.Hit) {
                                wallsCanAdjust = false;
                            }
                            else {
                                Vector2 vectW2 = new Vector2(wall2.Direction);
                                Vector2 vectIntersectionPoint;
                                // If wall2's side 0-1 crosses both end edges of wall1 without
                                // lying on them, the crossing nearer wall2's center line midpoint
                                // is taken. The next branch does the same for side 2-3.
                                if (hitSide1_W2V1_TO_W1V1.Hit && hitSide1_W2V1_TO_W1V1.Type != Intersection2.LineIntersectionType.Coincides &&
                                    hitSide2_W2V1_TO_W1V1.Hit && hitSide2_W2V1_TO_W1V1.Type != Intersection2.LineIntersectionType.Coincides) {
                                    if (w2v1.MidPoint(w2v2).GetDistanceTo(hitSide1_W2V1_TO_W1V1.IntersectionPoint) <
                                        w2v1.MidPoint(w2v2).GetDistanceTo(hitSide2_W2V1_TO_W1V1.IntersectionPoint)) {
                                        vectIntersectionPoint = hitSide1_W2V1_TO_W1V1.IntersectionPoint;
                                    }
                                    else {
                                        vectIntersectionPoint = hitSide2_W2V1_TO_W1V1.IntersectionPoint;
                                    }
                                    // The wall2 end nearer that crossing is moved onto it. Corners
                                    // 0 and 3 move against wall2's direction, or corners 1 and 2
                                    // move along it, by the distance from corner 0 or 1 to the
                                    // crossing.
                                    double distVW2V1 = wall2.TopViewEdges[0].GetDistanceTo(vectIntersectionPoint);
                                    double distVW2V2 = wall2.TopViewEdges[1].GetDistanceTo(vectIntersectionPoint);
                                    if (distVW2V1 < distVW2V2) {
                                        w2Edges[0] = w2Edges[0].AddedToPoint(distVW2V1, vectW2.Inverted());
                                        w2Edges[3] = w2Edges[3].AddedToPoint(distVW2V1, vectW2.Inverted());
                                    }
                                    else {
                                        w2Edges[1] = w2Edges[1].AddedToPoint(distVW2V2, vectW2);
                                        w2Edges[2] = w2Edges[2].AddedToPoint(distVW2V2, vectW2);
                                    }
                                }
                                else if (hitSide1_W2V2_TO_W1V1.Hit && hitSide1_W2V2_TO_W1V1.Type != Intersection2.LineIntersectionType.Coincides &&
                                    hitSide2_W2V2_TO_W1V2.Hit && hitSide2_W2V2_TO_W1V2.Type != Intersection2.LineIntersectionType.Coincides) {
                                    if (w2v1.MidPoint(w2v2).GetDistanceTo(hitSide1_W2V2_TO_W1V1.IntersectionPoint) <
                                        w2v1.MidPoint(w2v2).GetDistanceTo(hitSide2_W2V2_TO_W1V2.IntersectionPoint)) {
                                        vectIntersectionPoint = hitSide1_W2V2_TO_W1V1.IntersectionPoint;
                                    }
                                    else {
                                        vectIntersectionPoint = hitSide2_W2V2_TO_W1V2.IntersectionPoint;
                                    }
                                    // For side 2-3 the distances are measured from corners 3 and
                                    // 2, which lie at the same ends as corners 0 and 1.
                                    double distVW2V1 = wall2.TopViewEdges[3].GetDistanceTo(vectIntersectionPoint);
                                    double distVW2V2 = wall2.TopViewEdges[2].GetDistanceTo(vectIntersectionPoint);
                                    if (distVW2V1 < distVW2V2) {
                                        w2Edges[0] = w2Edges[0].AddedToPoint(distVW2V1, vectW2.Inverted());
                                        w2Edges[3] = w2Edges[3].AddedToPoint(distVW2V1, vectW2.Inverted());
                                    }
                                    else {
                                        w2Edges[1] = w2Edges[1].AddedToPoint(distVW2V2, vectW2);
                                        w2Edges[2] = w2Edges[2].AddedToPoint(distVW2V2, vectW2);
                                    }
                                }
                                else {
                                    // When neither side crosses both end edges, the preview is
                                    // still drawn but marked as not adjustable.
                                    wallsCanAdjust = false;
                                }
                            }
                        }
                    }
                    if (fixedIntersectionPossible) {
                        // A preview that cannot be applied shows the No pointer, and TransferPoint
                        // does not create the join while wallsCanAdjust is false.
                        if (!wallsCanAdjust) {
                            FormCursor = System.Windows.Forms.Cursors.No;
                        }
                        // Both adjusted outlines are drawn at each wall's upper level.
                        c.Lines3DAddLine(new Line3(w1Edges[0].x, w1Edges[0].y, wall1.UpperLevel, w1Edges[1].x, w1Edges[1].y, wall1.UpperLevel));
                        c.Lines3DAddLine(new Line3(w1Edges[1].x, w1Edges[1].y, wall1.UpperLevel, w1Edges[2].x, w1Edges[2].y, wall1.UpperLevel));
                        c.Lines3DAddLine(new Line3(w1Edges[2].x, w1Edges[2].y, wall1.UpperLevel, w1Edges[3].x, w1Edges[3].y, wall1.UpperLevel));
                        c.Lines3DAddLine(new Line3(w1Edges[3].x, w1Edges[3].y, wall1.UpperLevel, w1Edges[0].x, w1Edges[0].y, wall1.UpperLevel));
                        c.Lines3DAddLine(new Line3(w2Edges[0].x, w2Edges[0].y, wall2.UpperLevel, w2Edges[1].x, w2Edges[1].y, wall2.UpperLevel));
                        c.Lines3DAddLine(new Line3(w2Edges[1].x, w2Edges[1].y, wall2.UpperLevel, w2Edges[2].x, w2Edges[2].y, wall2.UpperLevel));
                        c.Lines3DAddLine(new Line3(w2Edges[2].x, w2Edges[2].y, wall2.UpperLevel, w2Edges[3].x, w2Edges[3].y, wall2.UpperLevel));
                        c.Lines3DAddLine(new Line3(w2Edges[3].x, w2Edges[3].y, wall2.UpperLevel, w2Edges[0].x, w2Edges[0].y, wall2.UpperLevel));
                    } 
                } 
                finally {
                    // Cleared even after an exception, so the hovered wall never counts as the
                    // second pick.
                    wall2 = null;
                }
            }
        }


        /////////////////////////////////////////////////////////////////////////////
        //
        //          private helper functions
        //
        /////////////////////////////////////////////////////////////////////////////

        private void GetAllWalls() {

            // The list is cleared first, so each activation starts from a fresh set of walls.
            allWalls.Clear();
            BEnvironment environment = AECManager.GetEnvironment(document);
            // Without an environment the list stays empty and no edges are shown.
            if (environment == null) {
                return;
            }

            //get all walls
            BaseObjectCollList walls =
                environment.GetObjects(ObjectSearchScope.FloorAndTopFloor, 
                    foil, typeof(BaseWall));
            // Walls found with the FloorAndTopFloor scope on this tool's foil are added. A null
            // result leaves the list empty.
            if (walls != null) {
                allWalls.AddRange(walls);
            }

        }

        /// <summary>
        /// Switches the top view edge display of every listed wall while view updates are paused.
        /// Each wall is removed from the views and reinserted around the change, and an exception
        /// is logged rather than rethrown.
        /// </summary>
        private void SetWallsDisplayIntersection(bool show) {
            bool b = document.DisableAllViewMans(ViewManEnableToggleFlags.WithoutDocumentManagement);

            try {
                foreach (IBaseObject obj in allWalls) {
                    // The cast relies on the list holding only walls, which GetAllWalls and
                    // OnUndoRedo add.
                    BaseWall wall = (BaseWall) obj;
                    document.ViewManRemove(wall, false);
                    wall.ShowTopViewEdges = show;
                    document.ViewManInsert(wall, false);
                }	
            }
            catch (Exception ex) {
                Logging.Log(this, ex);
            }
            finally {	
                if (b) {
                    document.EnableAllViewMans(true);
                }
            }
        }
    }
}
