/*
 * Lets the user edit a chain of walls held by a WallTool by typing numbers. One wall at a time is
 * selected by index, and its length or angle can be changed, measured on the centre line or on the
 * left or right face. Each edit shifts the walls after the selected one by the same offset so the
 * chain stays joined, re-intersects the selected wall, then rebuilds all walls with view redrawing
 * switched off. ConnectLastWithFirst closes the chain and rotates the list so its order follows
 * the walls' new joins, and Finish inserts the walls into the document again as non-interim walls.
 */
using System;
using System.Data;
using System.Text;

using Brivelin;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyCore;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Properties;
using Brivelin.CyAEC.Interfaces;
using Brivelin.CyAEC.Settings;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Intersection;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    public class NumInputWallTool : Tool
    {
        /// <summary>
        /// Supplies the wall chain (Walls), the starting input side (Mode) and CancelAll; this tool
        /// reads, reorders and finally clears that Walls list.
        /// </summary>
        private readonly WallTool ownerTool;

        /// <summary>
        /// Slot of currentWall in ownerTool.Walls; SetCurrentIndex and ConnectLastWithFirst keep it
        /// in step with currentWall, and it decides which walls count as following the selected
        /// one.
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// Line that lengths are measured on and angle edits pivot around: the centre line (Middle)
        /// or the left or right face. In this tool Inactive is passed only to AddWallSideLine, for
        /// a wall being left or finished.
        /// </summary>
        private WallSideNumInput currentWallSide;

        private BaseWall currentWall;
        /// <summary>
        /// Needs at least one wall in ownerTool.Walls, since Walls[0] becomes the selected wall.
        /// The starting side follows the owner's input mode and falls back to Middle for any other
        /// mode; the undoText argument is replaced by the walls resource string.
        /// </summary>
        public NumInputWallTool(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode, WallTool tool)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            this.ownerTool = tool;
            this.currentIndex = 0;
            this.currentWall = this.ownerTool.Walls[0];
            this.currentWallSide = WallSideNumInput.Middle;
            if (this.ownerTool.Mode == WallTool.InputMode.Left)
            {
                this.currentWallSide = WallSideNumInput.Left;
            }
            if (this.ownerTool.Mode == WallTool.InputMode.Right)
            {
                this.currentWallSide = WallSideNumInput.Right;
            }
            base.undoText = ResourceHelper.GetString("strWalls");
            base.optionsControl = new ToolNumericInputControl(this);
        }
        public BaseWall CurrentWall
        {
            get
            {
                return this.currentWall;
            }
            set
            {
                this.currentWall = value;
            }
        }

        /// <summary>
        /// Setting this alone does not change CurrentWall, so a caller that changes one must also
        /// set the other.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return this.currentIndex;
            }
            set
            {
                this.currentIndex = value;
            }
        }

        public WallSideNumInput CurrentWallSide
        {
            get
            {
                return this.currentWallSide;
            }
            set
            {
                this.currentWallSide = value;
            }
        }

        public WallTool OwnerTool
        {
            get
            {
                return this.ownerTool;
            }
        }
        public void CancelAll()
        {
            this.ownerTool.CancelAll();
        }
        /// <summary>
        /// Changes the selected wall's length, measured on the current side, by moving only its end
        /// p2 along Direction. A near-zero value, or one nearly equal to the current length, is
        /// ignored. Example: a wall 3.0 long set to 3.5 gives a change of 0.5, so p2 moves by 0.5 ×
        /// Direction and each later wall is moved by that same vector, keeping the chain joined.
        /// </summary>
        public void SetCurrentLength(double newLength)
        {
            if (Util.NearZero(newLength) || Util.NearEqual(this.GetCurrentLength(), newLength))
            {
                return;
            }


            // Redrawing is suspended and the walls are taken out of the view managers while their
            // geometry changes; the finally block re-enables the view managers only if this call
            // disabled them.
            bool toggleViewMans = base.Document.DisableAllViewMans(ViewManEnableToggleFlags.Redrawing);
            try
            {
                for (int i = 0; i < this.ownerTool.Walls.Count; i++)
                {
                    base.Document.ViewManRemove(this.ownerTool.Walls[i], false);
                }
                // Taken on the measured side, so for Left or Right this is a face-length
                // difference, applied unchanged to the centre line's end.
                double lengthChange = newLength - this.GetCurrentLength();

                this.currentWall.CenterLine.p2 = this.currentWall.CenterLine.p2 + lengthChange * this.currentWall.Direction;
                // Length is recomputed from the moved centre line rather than set to newLength,
                // because on Left or Right the centre line and the measured face differ.
                this.currentWall.Length = this.currentWall.CenterLine.p1.GetDistanceTo(this.currentWall.CenterLine.p2);
                this.currentWall.BuildPrimalGeometry(true);
            
                // Starts at currentIndex and skips the selected wall, so only the walls after it
                // move; walls before it keep their place.
                for (int j = this.currentIndex; j < this.ownerTool.Walls.Count; j++)
                {
                    if (this.ownerTool.Walls[j] != this.currentWall)
                    {
                        this.ownerTool.Walls[j].Move(this.currentWall.Direction * lengthChange, false);
                    }
                }
                // The selected wall leaves the intersections and rejoins them with a direct
                // connection, so its joins follow the new end; one list is passed to both calls.
                BaseObjectCollList baseObjectCollList = new BaseObjectCollList();
                WallIntersector.RemoveOneWallEx(this.currentWall, this.currentWall.Foil, this.currentWall.ParentStory, false, baseObjectCollList);
                WallIntersector.AddOneWall(this.currentWall, this.currentWall.Foil, IntersectionMode.DirectConnection, false, false, baseObjectCollList);
                for (int k = 0; k < this.ownerTool.Walls.Count; k++)
                {
                    this.ownerTool.Walls[k].Rebuild(false, false);
                    base.Document.ViewManInsert(this.ownerTool.Walls[k], false);
                }
            }
            finally
            {
                if (toggleViewMans)
                {
                    base.Document.EnableAllViewMans(true);
                }
            }
        }
        /// <summary>
        /// Turns the selected wall to the given angle, keeping its current length w on the measured
        /// side and keeping the start of that line fixed. The end's shift becomes move_vec, which
        /// is applied to every later wall. Example for Middle: p1 (0,0), p2 (4,0) and an angle
        /// whose direction is (0,1) give a new p2 of (0,4) and a move_vec of (-4,4), so the next
        /// wall shifts by (-4,4) and still starts at the new end.
        /// </summary>
        public void SetCurrentAngle(double angle)
        {
            bool toggleViewMans = base.Document.DisableAllViewMans(ViewManEnableToggleFlags.Redrawing);
            try
            {
                for (int i = 0; i < this.ownerTool.Walls.Count; i++)
                {
                    base.Document.ViewManRemove(this.ownerTool.Walls[i], false);
                }
                double w = GetCurrentLength();

                var base_point = new Vector3(currentWall.CenterLine.p2);
                Vector3 move_vec = null;
                var wall_p1_2 = new Vector2(currentWall.CenterLine.p1);
                var normalize_vec = Vector2.Vector2FromAngle(angle).Normalized();
                switch ( currentWallSide )
                {
                    case WallSideNumInput.Middle:
                        {
                            var old_p2 = new Vector2(currentWall.CenterLine.p2);
                            var new_p2 = wall_p1_2.AddedToPoint(w, normalize_vec);
                            move_vec = new Vector3(new_p2.Subtracted(old_p2));
                            // Only x and y are written, so p2 keeps its z.
                            currentWall.CenterLine.p2.x = new_p2.x;
                            currentWall.CenterLine.p2.y = new_p2.y;
                            break;
                        }
                    // TopViewEdgesIntersected[3] serves as the fixed start of the left face and
                    // [2] as its current end. The new face end lies w along the direction, and the
                    // centre line is rebuilt half a thickness to the right of the face, so both
                    // centre points move; move_vec is the shift of the face end.
                    case WallSideNumInput.Left:
                        {
                            base_point.x = currentWall.TopViewEdgesIntersected[2].x;
                            base_point.y = currentWall.TopViewEdgesIntersected[2].y;
                            wall_p1_2 = currentWall.TopViewEdgesIntersected[3];
                            var new_p1_2 = wall_p1_2.AddedToPoint(w, normalize_vec);
                            var new_p2 = new_p1_2.AddedToPoint(currentWall.Thickness / 2, normalize_vec.PerpendicularedRight());
                            var new_p1 = wall_p1_2.AddedToPoint(currentWall.Thickness / 2, normalize_vec.PerpendicularedRight());
                            currentWall.CenterLine.p1.x = new_p1.x;
                            currentWall.CenterLine.p1.y = new_p1.y;
                            currentWall.CenterLine.p2.x = new_p2.x;
                            currentWall.CenterLine.p2.y = new_p2.y;
                            move_vec = new Vector3(new_p1_2.Subtracted(currentWall.TopViewEdgesIntersected[2]));
                            break;
                        }
                    // Mirror of Left for the right face: corner [0] is the start, [1] the end, and
                    // the centre line is offset to the opposite perpendicular.
                    case WallSideNumInput.Right:
                        {
                            base_point.x = currentWall.TopViewEdgesIntersected[1].x;
                            base_point.y = currentWall.TopViewEdgesIntersected[1].y;
                            wall_p1_2 = currentWall.TopViewEdgesIntersected[0];
                            var new_p1_2 = wall_p1_2.AddedToPoint(w, normalize_vec);
                            var new_p2 = new_p1_2.AddedToPoint(currentWall.Thickness / 2, normalize_vec.Perpendiculared());
                            var new_p1 = wall_p1_2.AddedToPoint(currentWall.Thickness / 2, normalize_vec.Perpendiculared());
                            currentWall.CenterLine.p1.x = new_p1.x;
                            currentWall.CenterLine.p1.y = new_p1.y;
                            currentWall.CenterLine.p2.x = new_p2.x;
                            currentWall.CenterLine.p2.y = new_p2.y;
                            move_vec = new Vector3(new_p1_2.Subtracted(currentWall.TopViewEdgesIntersected[1]));
                            break;
                        }
                }

                BaseWall nextWall = null;
                // Later walls exist only when currentIndex is below the last index; when the last
                // wall is edited, nothing else moves.
                if ( currentIndex < ownerTool.Walls.Count - 1 )
                {
                    nextWall = ownerTool.Walls[currentIndex + 1];
                }

                if ( nextWall != null )
                {
                    for ( var i = currentIndex + 1 ; i < ownerTool.Walls.Count ; i++ )
                    {
                        this.ownerTool.Walls[i].Move(move_vec, false);
                    }
                }

                BaseObjectCollList baseObjectCollList = new BaseObjectCollList();
                WallIntersector.RemoveOneWallEx(this.currentWall, this.currentWall.Foil, this.currentWall.ParentStory, false, baseObjectCollList);
                // The wall is reset while it is out of the intersection set, before AddOneWall
                // joins it again.
                this.currentWall.Reset();
                WallIntersector.AddOneWall(this.currentWall, this.currentWall.Foil, IntersectionMode.DirectConnection, false, false, baseObjectCollList);
                for ( int j = 0 ; j < this.ownerTool.Walls.Count ; j++ )
                {
                    this.ownerTool.Walls[j].Rebuild(false, false);
                    base.Document.ViewManInsert(this.ownerTool.Walls[j], false);
                }
                
            }
            finally
            {
                if ( toggleViewMans )
                {
                    base.Document.EnableAllViewMans(true);
                }
            }
        }
        /// <summary>
        /// Closes the chain when an end wall is selected. If the first wall is selected, its start
        /// is brought to the last wall's end; if the last wall is selected, its end is brought to
        /// the first wall's start. The list is then rotated so the changed wall sits next to the
        /// wall it now meets, and the options control is refreshed.
        /// </summary>
        public void ConnectLastWithFirst()
        {
            // Only allowed with at least two walls while the first or the last wall is selected;
            // otherwise does nothing.
            if (OwnerTool.Walls.Count < 2 || (currentIndex != 0 && currentIndex != OwnerTool.Walls.Count - 1))
                return;

            var first_wall = OwnerTool.Walls[0];
            var last_wall = OwnerTool.Walls[OwnerTool.Walls.Count - 1];
            bool toggleViewMans = base.Document.DisableAllViewMans(ViewManEnableToggleFlags.Redrawing);
            try
            {
                for ( int i = 0; i < this.ownerTool.Walls.Count; i++ )
                {
                    base.Document.ViewManRemove(this.ownerTool.Walls[i], false);
                }

                BaseWall wall_to_manipulate = first_wall;
                if ( currentIndex == 0 )
                {
                    switch ( currentWallSide )
                    {
                        case WallSideNumInput.Middle:
                            // Copies the point itself, so the first wall's start equals the last
                            // wall's end exactly.
                            first_wall.CenterLine.p1.CopyValuesFrom(last_wall.CenterLine.p2);
                            break;
                        case WallSideNumInput.Left:
                            {
                                // The first wall's left face is made to run from the end of the
                                // last wall's left face (TopViewEdges[2]) to the end of its own
                                // left face. The centre line is then set half a thickness to the
                                // right of that face, so the first wall can change direction as
                                // well as start.
                                var old_p2 = last_wall.TopViewEdges[2];
                                var wall_2 = first_wall.TopViewEdges[2];
                                var normalized = wall_2.SubtractNormalized(old_p2);
                                var new_p2 = wall_2.AddedToPoint(first_wall.Thickness / 2, normalized.PerpendicularedRight());
                                var new_p1 = old_p2.AddedToPoint(first_wall.Thickness / 2, normalized.PerpendicularedRight());
                                first_wall.CenterLine.p1.x = new_p1.x;
                                first_wall.CenterLine.p1.y = new_p1.y;
                                first_wall.CenterLine.p2.x = new_p2.x;
                                first_wall.CenterLine.p2.y = new_p2.y;

                                break;
                            }
                        case WallSideNumInput.Right:
                            {
                                // Right-face version of the case above, using end corners [1] and
                                // the opposite perpendicular.
                                var old_p2 = last_wall.TopViewEdges[1];
                                var wall_2 = first_wall.TopViewEdges[1];

                                var normalized = wall_2.SubtractNormalized(old_p2);
                                var new_p2 = wall_2.AddedToPoint(first_wall.Thickness / 2, normalized.Perpendiculared());
                                var new_p1 = old_p2.AddedToPoint(first_wall.Thickness / 2, normalized.Perpendiculared());
                                first_wall.CenterLine.p1.x = new_p1.x;
                                first_wall.CenterLine.p1.y = new_p1.y;
                                first_wall.CenterLine.p2.x = new_p2.x;
                                first_wall.CenterLine.p2.y = new_p2.y;
                                break;
                            }
                    }

                    // Walls[1] loses its start intersection.
                    first_wall.intersectAtBeginning = true;
                    OwnerTool.Walls[1].intersectAtBeginning = false;
                }
                else
                {
                    switch ( currentWallSide )
                    {
                        case WallSideNumInput.Middle:
                            last_wall.CenterLine.p2.CopyValuesFrom(first_wall.CenterLine.p1);

                            break;
                        case WallSideNumInput.Left:
                            {
                                // The last wall's left face is made to run from its own face start
                                // (TopViewEdges[3]) to the start of the first wall's left face,
                                // with the centre line half a thickness to the right of it.
                                var old_p2 = new Vector2(last_wall.TopViewEdges[3]);
                                var wall_2 = new Vector2(first_wall.TopViewEdges[3]);
                                var normalized = wall_2.SubtractNormalized(old_p2);
                                var new_p2 = wall_2.AddedToPoint(last_wall.Thickness / 2, normalized.PerpendicularedRight());
                                var new_p1 = old_p2.AddedToPoint(last_wall.Thickness / 2, normalized.PerpendicularedRight());
                                last_wall.CenterLine.p1.x = new_p1.x;
                                last_wall.CenterLine.p1.y = new_p1.y;
                                last_wall.CenterLine.p2.x = new_p2.x;
                                last_wall.CenterLine.p2.y = new_p2.y;
                                break;
                            }
                        case WallSideNumInput.Right:
                            {
                                // Right-face version of the case above, using start corners [0]
                                // and the opposite perpendicular.
                                var old_p2 = new Vector2(last_wall.TopViewEdges[0]);
                                var wall_2 = new Vector2(first_wall.TopViewEdges[0]);
                                var normalized = wall_2.SubtractNormalized(old_p2);
                                var new_p2 = wall_2.AddedToPoint(last_wall.Thickness / 2, normalized.Perpendiculared());
                                var new_p1 = old_p2.AddedToPoint(last_wall.Thickness / 2, normalized.Perpendiculared());
                                last_wall.CenterLine.p1.x = new_p1.x;
                                last_wall.CenterLine.p1.y = new_p1.y;
                                last_wall.CenterLine.p2.x = new_p2.x;
                                last_wall.CenterLine.p2.y = new_p2.y;
                                break;
                            }
                    }

                    first_wall.intersectAtBeginning = true;
                    last_wall.intersectAtBeginning = false;
                    wall_to_manipulate = last_wall;
                }
                
                    // Only the changed wall gets new primal geometry and is re-intersected; the
                    // other walls are only rebuilt at the end.
                    wall_to_manipulate.BuildPrimalGeometry(true);
                    var split_walls = new BaseObjectCollList();
                    WallIntersector.RemoveOneWallEx(wall_to_manipulate,wall_to_manipulate.Foil,wall_to_manipulate.ParentStory,false,split_walls);
                    WallIntersector.AddOneWall(wall_to_manipulate,wall_to_manipulate.Foil,IntersectionMode.DirectConnection,false,false,split_walls);

                    // split_walls is emptied here and reused as a scratch list for the reordering.
                    split_walls.Clear();
                    // заменять по порядку, чтобы начала и конца совпадали
                    if ( currentIndex == 0 )
                    {
                        // Example: walls A, B, C with A selected become B, C, A, and currentIndex
                        // becomes 2, so it still names A, now placed after C, whose end it meets.
                        for ( var i = 1 ; i < ownerTool.Walls.Count ; i++ )
                        {
                            split_walls.Add(ownerTool.Walls[i]);
                        }
                        split_walls.Add(ownerTool.Walls[0]);
                        ownerTool.Walls.Clear();
                        for ( var i = 0 ; i < split_walls.Count ; i++ )
                        {
                            ownerTool.Walls.Add((BaseWall)split_walls[i]);
                        }
                        currentIndex = ownerTool.Walls.Count - 1;
                    }
                    else
                    {
                        // Example: walls A, B, C with C selected become C, A, B, and currentIndex
                        // becomes 0, so it still names C, now placed before A, whose start it
                        // meets.
                        split_walls.Add(ownerTool.Walls[ownerTool.Walls.Count - 1]);
                        for ( var i = 0 ; i < ownerTool.Walls.Count - 1 ; i++ )
                        {
                            split_walls.Add(ownerTool.Walls[i]);
                        }
                        ownerTool.Walls.Clear();
                        for ( var i = 0 ; i < split_walls.Count ; i++ )
                        {
                            ownerTool.Walls.Add((BaseWall)split_walls[i]);
                        }
                        currentIndex = 0;
                    }

                    for ( int j = 0 ; j < this.ownerTool.Walls.Count ; j++ )
                    {
                        this.ownerTool.Walls[j].Rebuild(false, false);
                        base.Document.ViewManInsert(this.ownerTool.Walls[j], false);
                    }
            }
            finally
            {
                if ( toggleViewMans )
                {
                    base.Document.EnableAllViewMans(true);
                }
            }

            // Refreshed after the view managers are back on; length and angle both come from the
            // selected wall.
            var tool_control = optionsControl as ToolNumericInputControl;
            if ( tool_control != null )
            {
                tool_control.CurrentLength = GetCurrentLength();
                tool_control.CurrentAngle = GetCurrentAngle();
            }
        }
        /// <summary>
        /// Changes the measured side and moves the side marker. Only the length is refreshed,
        /// because GetCurrentAngle reads the centre line, which a side change leaves as it is.
        /// </summary>
        public void SetCurrentWallSide(WallSideNumInput wallSide)
        {
            this.currentWallSide = wallSide;
            this.currentWall.AddWallSideLine(this.currentWallSide, true);
            ToolNumericInputControl toolNumericInputControl = base.optionsControl as ToolNumericInputControl;
            if (toolNumericInputControl != null)
            {
                toolNumericInputControl.CurrentLength = this.GetCurrentLength();
            }
        }
        /// <summary>
        /// Moves the selection cyclically: with 3 walls, index 2 forward gives 0 and index 0
        /// backward gives 2. The old wall's marker is hidden first, then the new wall shows the
        /// current side.
        /// </summary>
        public void SetCurrentIndex(bool forward)
        {
            this.currentWall.AddWallSideLine(WallSideNumInput.Inactive, true);
            if (forward)
            {
                this.currentIndex++;
                if (this.currentIndex >= this.ownerTool.Walls.Count)
                {
                    this.currentIndex = 0;
                }
            }
            else
            {
                this.currentIndex--;
                if (this.currentIndex < 0)
                {
                    this.currentIndex = this.ownerTool.Walls.Count - 1;
                }
            }
            this.currentWall = this.ownerTool.Walls[this.currentIndex];
            this.currentWall.AddWallSideLine(this.currentWallSide, true);
            ToolNumericInputControl toolNumericInputControl = base.optionsControl as ToolNumericInputControl;
            if (toolNumericInputControl != null)
            {
                toolNumericInputControl.CurrentLength = this.GetCurrentLength();
                toolNumericInputControl.CurrentAngle = this.GetCurrentAngle();
            }
        }

        #region base tool's methods

        /// <summary>
        /// On abort, the owner's CancelAll runs first. If walls remain, each is marked non-interim
        /// and set to intersect at both ends; the whole set is then removed, reset and inserted
        /// again under the tool's undo text, and the owner's list is emptied before the base tool
        /// finishes.
        /// </summary>
        public override Tool.Result Finish(bool aborted)
        {
            if (aborted)
            {
                this.CancelAll();
            }
            if (this.ownerTool.Walls.Count > 0)
            {
                bool toggleViewMans = base.Document.DisableAllViewMans(ViewManEnableToggleFlags.Redrawing);
                this.currentWall.AddWallSideLine(WallSideNumInput.Inactive, true);
                try
                {
                    BaseObjectCollList baseObjectCollList = new BaseObjectCollList();
                    foreach (BaseWall wall in this.ownerTool.Walls)
                    {
                        wall.IsInterim = false;
                        wall.intersectAtBeginning = true;
                        wall.intersectAtEnd = true;

                        baseObjectCollList.Add(wall);
                    }
                    // Removal passes UndoMode.None, while the Insert below carries the undo text.
                    base.document.Remove(baseObjectCollList, Document.UndoMode.None);
                    foreach (var IBaseObject in baseObjectCollList)
                    {
                        ((BaseWall)IBaseObject).Reset();
                    }
                    base.document.Insert(baseObjectCollList, this.foil, this.undoText);
                    this.ownerTool.Walls.Clear();
                }
                finally
                {
                    if ( toggleViewMans )
                    {
                        base.Document.EnableAllViewMans(true);
                    }
                }
            }
            return base.Finish(aborted);
        }
        /// <summary>
        /// Points are passed to the base tool and the result is always Successful; walls change
        /// only through the public edit methods.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            return Tool.Result.Successful;
        }
        /// <summary>
        /// Fills the numeric control from the selected wall and shows its side marker. It also
        /// turns the application's undo and redo buttons off while the tool is active; OnDeactivate
        /// turns them back on.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            ToolNumericInputControl toolNumericInputControl = base.optionsControl as ToolNumericInputControl;
            if (toolNumericInputControl != null)
            {
                toolNumericInputControl.CurrentLength = this.GetCurrentLength();
                toolNumericInputControl.CurrentAngle = this.GetCurrentAngle();
                this.currentWall.AddWallSideLine(this.currentWallSide, true);
            }
            Brivelin.CyCore.Application.EnableUndoButton(false);
            Brivelin.CyCore.Application.EnableRedoButton(false);
        }
        public override void OnDeactivate(Tool.Result result)
        {
            base.OnDeactivate(result);
            Brivelin.CyCore.Application.EnableUndoButton(true);
            Brivelin.CyCore.Application.EnableRedoButton(true);
        }
        #endregion

        /// <summary>
        /// Middle, and any side not listed, uses the stored Length. Left and Right use the faces
        /// WallSides[2] and WallSides[0], taking the straight distance from the first segment's
        /// start to the last segment's end, so a face split into (0,0)-(1,0) and (1,0)-(3,0)
        /// measures 3. The face needs at least one segment.
        /// </summary>
        private double GetCurrentLength()
        {
            double result = this.currentWall.Length;
            switch (this.currentWallSide)
            {
                case WallSideNumInput.Left:
                    result = this.currentWall.WallSides[2].Segments[0].p1.GetDistanceTo(this.currentWall.WallSides[2].Segments[this.currentWall.WallSides[2].Segments.Count - 1].p2);
                    break;
                case WallSideNumInput.Right:
                    result = this.currentWall.WallSides[0].Segments[0].p1.GetDistanceTo(this.currentWall.WallSides[0].Segments[this.currentWall.WallSides[0].Segments.Count - 1].p2);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Direction from p1 to p2 of the centre line; the current side does not affect it.
        /// </summary>
        private double GetCurrentAngle()
        {
            return (this.currentWall.CenterLine.p2 - this.currentWall.CenterLine.p1).Angle;
        }
    }
}
