/*
 * Places walls interactively from picked points: each pair of points becomes a BaseWall inserted
 * into the document, either one wall per pair or, with the sequenced cursor type, a chain where
 * each end point starts the next wall. TransferPoint drives the flow and calls
 * CreateWallAndInsert, which offsets the line for Left or Right input mode, gathers the wall,
 * layout and additional property sets, and inserts the wall on the story of the start view's
 * active foil. In parallel mode the clicks first pick a reference snap line, then a distance
 * through WallToolData's dialog, then a start point on the offset line, and the end point is
 * projected onto the reference direction. With numeric refinish, walls are inserted as interim
 * without undo, and a NumInputWallTool is pushed onto the document's tool stack; CancelAll removes
 * those walls and pops that tool. The fields walls, inputDirection, snapLine and distanceSet carry
 * state between these steps and the cursor objects, which receive this tool.
 */
namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brivelin.CyCore;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.RubberObjects;
    using ResourceHelper = Brivelin.PlugIns.ConstructionalParts.ResourceHelper;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Wall;
    using Brivelin.CyAEC.Elements.Layer;
    using Brivelin.CyAEC.Collections;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyUtil;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Config;
using Brivelin.CyGUI.Base;
using Brivelin.CyUtil.Windows.Forms;

    #endregion

    /// <summary>
    /// Point counting (Count, count, startPoint) comes from ToolTwoPoints; this class resets or
    /// rewinds that count to restart input, chain walls or abort.
    /// </summary>
    public class WallTool
        : ToolTwoPoints
    {
        /// <summary>
        /// Holds the parallel distance shown in the distance dialog; both constructors read its
        /// defaults from configuration, falling back to 1.0 when no option is stored.
        /// </summary>
        private readonly WallToolData toolData;
        /// <summary>
        /// Represents the possible cursor types of the Wall tool.
        /// </summary>
        public enum CursorType
        {
            /// <summary>
            /// Each completed wall resets the point count to zero, so every wall needs two new
            /// points.
            /// </summary>
            TwoPoints,
            /// <summary>
            /// The end point of each wall becomes the start of the next, and walls accumulates the
            /// whole chain.
            /// </summary>
            TwoPointsSequenced
        }

        public enum InputMode
        {
            /// <summary>
            /// The picked line is used unchanged as the wall's p1–p2 line.
            /// </summary>
            Axis,
            /// <summary>
            /// Left and Right shift both picked points sideways by half the wall thickness in
            /// CreateWallAndInsert; ToggleInputMode cycles Axis, Left, Right.
            /// </summary>
            Left,
            Right
        }

        protected CursorType theCursorType;
        protected BaseWallProperties wallProps;
        protected BaseLayoutProperties layoutProps;
        /// <summary>
        /// Extra property sets cloned from the wall templates; they are appended after wallProps
        /// and layoutProps, both in the wall's input list and in Properties.
        /// </summary>
        protected List<BaseProperties> additionalWallProperties;
        protected bool           numericRefinish;
        protected InputMode      mode;
        /// <summary>
        /// Both constructors set this to None, and within this class it is only read through
        /// ISMode.
        /// </summary>
        protected IntersectionMode intersectionMode;
        protected WallSideNumInput theWallSide;
        protected BaseWallList   walls;
        /// <summary>
        /// Stays CompleteNew until CancelAll sets AbortDeleted, which stops Finish from starting
        /// numeric input.
        /// </summary>
        protected Tool.Result    finishResult;
        /// <summary>
        /// Only read to format the parallel-mode status text; it is written from outside through
        /// DistanceToRefLine.
        /// </summary>
        protected double         distanceToRefLine;
        /// <summary>
        /// Level and height of the tool foil's story, captured once at construction;
        /// CreateWallAndInsert looks its story up again instead of using these.
        /// </summary>
        protected double         storyLevel;
        protected double         storyHeight;
        protected bool           parallel;
        /// <summary>
        /// Unit direction of the chosen reference snap line; null means no reference line has been
        /// chosen yet, and it is cleared again after each wall.
        /// </summary>
        private Vector2 inputDirection;
        /// <summary>
        /// Reference line, first taken from the snap info and then replaced by EditParallelDistance
        /// with the offset line that the start point is projected onto.
        /// </summary>
        private Line2 snapLine;
        /// <summary>
        /// True between an accepted distance dialog and the next click, which then projects the
        /// start point onto snapLine.
        /// </summary>
        private bool distanceSet;
        /// <summary>
        /// Point picked on the reference line, in view-manager coordinates; the offset line is
        /// measured from it.
        /// </summary>
        private Vector2 startDesignPoint;

        /// <summary>
        /// Sets up the counters, mode and story values but builds no wallProps, layoutProps or
        /// cursor; only the other constructor builds those through CreatePropertiesAndCursor, and
        /// parallel stays false here.
        /// </summary>
        public WallTool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            toolData = new WallToolData();
            toolData.ReadDefaults(new CyDialogDefaultsEventArgs(toolData, false));
            this.intersectionMode = IntersectionMode.None;
            this.finishResult     = Tool.Result.CompleteNew;
            this.walls            = new BaseWallList();
            this.theWallSide      = WallSideNumInput.Axis;
            this.theCursorType    = CursorType.TwoPoints;
            this.mode             = InputMode.Axis;
            this.numericRefinish  = false;
            BStory story = AECManager.GetStoryFromFoil(document, this.foil);
            this.storyLevel       = story.Level;
            this.storyHeight      = story.Height;
            this.additionalWallProperties = new List<BaseProperties>();
        }

        /// <summary>
        /// cursorType chooses single or chained walls, wallType selects the property templates, and
        /// numericRefinish and parallel switch on the interim-wall and reference-line workflows.
        /// </summary>
        public WallTool ( Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode
                        , CursorType cursorType, WallType wallType
                        , bool numericRefinish, bool parallel)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            if (cursorType == CursorType.TwoPointsSequenced)
            {
                // set toolStack to null for the duration of the tool
                // because Document.Execute is a mess
                flags |= ToolFlags.NoToolStack;
            }
            toolData = new WallToolData();
            toolData.ReadDefaults(new CyDialogDefaultsEventArgs(toolData, false));
            // Touches only wallProps, layoutProps, additionalWallProperties and cursor, none of
            // which the assignments below overwrite.
            CreatePropertiesAndCursor(wallType);
            this.intersectionMode = IntersectionMode.None;
            this.finishResult     = Tool.Result.CompleteNew;
            this.walls            = new BaseWallList();
            this.theWallSide      = WallSideNumInput.Axis;
            this.theCursorType    = cursorType;
            this.mode             = InputMode.Axis;
            this.numericRefinish  = numericRefinish;
            BStory story = AECManager.GetStoryFromFoil(document, this.foil);
            this.storyLevel       = story.Level;      
            this.storyHeight      = story.Height;      
            this.parallel         = parallel;
        }

        /// <summary>
        /// Handles the request to finish working with the current tool.<br />
        /// With numeric refinish and one pending point, the numeric input is started.
        /// </summary>
        /// <param name="aborted">if set to <c>true</c> [aborted].</param>
        /// <returns>Still finishing, aborted, or ordinarily finishing.</returns>
        public override Tool.Result Finish(bool aborted)
        {
            // Without numeric refinish the base behaviour is used unchanged.
            if (!numericRefinish)
            {
                return base.Finish(aborted);
            }
            // One pending point means the chain is still open; StartNumInput pushes the numeric
            // input tool but does nothing while walls is empty. After CancelAll, finishResult is
            // AbortDeleted and this step is skipped.
            if(finishResult == Tool.Result.CompleteNew && Count == 1)
            {
                StartNumInput();
            }
            return base.Finish(aborted);
        }

        /// <summary>
        /// Transfers the point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Count below is read after the base call has handled this point.
            Tool.Result result = base.TransferPoint(point);

            // Ground and ceiling design types return here, so this method creates no wall for
            // them.
            if (this.wallProps.WallType == WallType.GroundDesign || this.wallProps.WallType == WallType.CeilingDesign
                || this.wallProps.WallType == WallType.CeilingDesignSpline)
            {
                return result;
            }
            // Parallel mode spends several clicks before the start point is fixed; each one
            // arrives here with Count 1, and most paths reset the count so the next click is again
            // treated as a first point.
            if (Count == 1 && parallel)
            {
                ViewMap2D view2d = this.currentViewMap as ViewMap2D;
                // Parallel input needs a 2D view to convert coordinates; in any other view the
                // click is discarded.
                if (view2d == null)
                {
                    this.Count = 0;
                    return result;
                }
                ViewMan2D viewMan = view2d.ViewMan2D;
                // First click: choose the reference line.
                if (this.inputDirection == null)
                {
                    if (this.LastSnapInfo != null)
                    {
                        // The first snap entry that carries a line is used; if none has one,
                        // inputDirection stays null and the next click tries again.
                        for (int i = 0; i < this.LastSnapInfo.Count; i++)
                        {
                            if (this.LastSnapInfo[i].SnapLine != null)
                            {
                                startDesignPoint = new Vector2(viewMan.WCtoViewManC(point));
                                this.snapLine = this.snapInfo[i].SnapLine;
                                this.inputDirection = this.snapLine.p2.SubtractNormalized(this.snapLine.p1);
                                CreateCursor(true);
                                break;
                            }
                        }
                    }
                    // Reset even when a line was found, because this click chose the reference
                    // line, not a wall start point.
                    this.Count = 0;
                }
                else
                {
                    // Click after an accepted distance dialog: the start point becomes the foot of
                    // the perpendicular from the click onto the offset line.
                    if (this.distanceSet)
                    {
                        this.startPoint = new Line3(this.snapLine).PerpendicularPoint(point);
                        this.distanceSet = false;
                    }
                    else
                    {
                        // Click before the distance is set: the start point is converted to
                        // view-manager coordinates, which prefills the distance and decides which
                        // side the offset goes to.
                        Vector2 vmcP = new Vector2(viewMan.WCtoViewManC(this.StartPoint));
                        if (!EditParallelDistance(vmcP))
                        {
                            // Dialog cancelled: the click is discarded, and the reference line and
                            // direction are kept for the next try.
                            this.count = 0;
                            return Tool.Result.Continue;
                        }
                    }
                    CreateCursor(false);
                }
                return result;
            }
            // Second point of a wall: build the wall, then either reset the count or chain from
            // this point.
            if (this.Count == 2)
            {
                if (parallel && inputDirection != null)
                {
                    // Uses the view where the first point was picked, so the projection matches
                    // the start point's coordinates.
                    ViewMan2D viewMan = this.StartViewMap.ViewMan as ViewMan2D;
                    if (viewMan == null)
                    {
                        return result;
                    }

                    Vector3 endPoint = point;
                    Vector2 startPoint2 = new Vector2(viewMan.WCtoViewManC(this.StartPoint));
                    Vector2 startPoint2Dir = startPoint2.AddedToPoint(10 ,inputDirection);
                    Vector2 endPoint2 = new Vector2(viewMan.WCtoViewManC(point));
                    Vector2 endPoint2dir = endPoint2.AddedToPoint(10, inputDirection.Perpendiculared());
                    // A line through the start along inputDirection crosses a line through the
                    // click perpendicular to it, which projects the end onto the wall direction.
                    // Example: start (0,0), direction (1,0) and click (4,3) give the end point
                    // (4,0).
                    Intersection2.LineIntersectionResult linexIntersection =
                        Intersection2.IntersectionTwoLines(startPoint2, startPoint2Dir, endPoint2, endPoint2dir);
                    // Parallel lines give no hit, and the raw click is kept as the end point.
                    if (linexIntersection.Hit)
                    {
                        endPoint = viewMan.ViewManCtoWC(new Vector3(linexIntersection.IntersectionPoint));
                    }
                    CreateWallAndInsert(endPoint);
                }
                else
                {
                    CreateWallAndInsert(point);
                }

                // Single walls: the next click starts a new wall.
                if (this.theCursorType == CursorType.TwoPoints)
                {
                    this.count = 0;
                }
                // Chained walls: the count stays at 1 and the clicked point becomes the start of
                // the next wall.
                if (this.theCursorType == CursorType.TwoPointsSequenced)
                {
                    this.count = 1;
                    this.startPoint = new Vector3(point);
                }
                // Clearing the direction makes parallel mode ask for a new reference line before
                // each wall.
                inputDirection = null;
            }
           
            // Once a point has been handled here, Continue is returned whatever the base call
            // returned.
            return Tool.Result.Continue;
        }

        /// <summary>
        /// Toggles the input mode. 
        /// </summary>
        public override void ToggleInputMode()
        {
            // Cycles Axis, Left, Right and back: Right (2) plus one gives 3, which exceeds Right
            // and wraps to Axis.
            mode = (InputMode)((int)mode + 1);
            if ((int)mode > (int)InputMode.Right)
            {
                mode = InputMode.Axis;
            }

            UpdateAllViews(ViewUpdateReason.Other);
        }

        /// <summary>
        /// Updates the status bar text according to this.Count tool count.
        /// </summary>
        public override void SetStatusbarText()
        {
            Unit lengthUnit = Application.DefaultLengthUnit;

            // With no pending point the text depends on the cursor type, numeric refinish and the
            // parallel phase; with a pending point it depends only on the cursor type.
            if (Count == 0)
            {
                if (this.theCursorType == CursorType.TwoPointsSequenced)
                {
                    if (this.numericRefinish)
                    {
                        Application.StatusbarText = string.Format( "{0}: {1}, {2}."
                                                 , ResourceHelper.GetString("strStatusTwoPointsSequenced")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusHintStartPoint")
                                                 , ResourceHelper.GetString("strStatusHintEndRefinish"));
                    }
                    else
                    {
                        Application.StatusbarText = string.Format( "{0}: {1}."
                                                 , ResourceHelper.GetString("strStatusTwoPointsSequenced")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusHintStartPoint"));
                    }
                }
                else
                {
                    // Before a reference line is chosen, parallel mode asks for one; afterwards it
                    // shows the start-point hint with distanceToRefLine in the default length
                    // unit.
                    if (this.parallel && inputDirection == null)
                    {
                        Application.StatusbarText = string.Format( "{0}.", ResourceHelper.GetString("strStatusParallelChooseLine"));
                    }
                    else if(this.parallel && inputDirection != null)
                    {
                        Application.StatusbarText = string.Format("{0}: {1}. {2}: {3}",
                            CyCore.ResourceHelper.GetString("strStatusToolTwoPoints"),
                            CyCore.ResourceHelper.GetString("strStatusHintStartPoint"),
                            ResourceHelper.GetString("strDistanceToRefLine"),
                            lengthUnit.FormatValue(this.distanceToRefLine, false));
                    }
                    else
                    {
                        base.SetStatusbarText();
                    }
                    
                }
                return;
            }

            switch (this.theCursorType)
            {
                case CursorType.TwoPoints:
                    base.SetStatusbarText();
                    break;
                case CursorType.TwoPointsSequenced:
                    // Length of the pending wall, measured from the fixed start point to the
                    // current cursor point.
                    double distance;
                    if (this.numericRefinish)
                    {
                        distance = this.StartPoint.GetDistanceTo(this.CurrentPoint);
                        Application.StatusbarText = string.Format( "{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7}; {8})"
                                                 , ResourceHelper.GetString("strStatusTwoPointsSequenced")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusHintEndPoint")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusToolStartPoint")
                                                 , lengthUnit.FormatValue(this.StartPoint.x, false)
                                                 , lengthUnit.FormatValue(this.StartPoint.y, false)
                                                 , lengthUnit.FormatValue(this.StartPoint.z, false)
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength")
                                                 , lengthUnit.FormatValue(distance, false)
                                                 , ResourceHelper.GetString("strStatusHintEndRefinish"));
                    }
                    else
                    {
                        distance = this.StartPoint.GetDistanceTo(this.CurrentPoint);
                        Application.StatusbarText = string.Format( "{0}: {1}. ({2}  x: {3}, y: {4}, z: {5};  {6}: {7})"
                                                 , ResourceHelper.GetString("strStatusTwoPointsSequenced")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusHintEndPoint")
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusToolStartPoint")
                                                 , lengthUnit.FormatValue(this.StartPoint.x, false)
                                                 , lengthUnit.FormatValue(this.StartPoint.y, false)
                                                 , lengthUnit.FormatValue(this.StartPoint.z, false)
                                                 , Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength")
                                                 , lengthUnit.FormatValue(distance, false));
                    }
                    break;
            }
        }

        /// <summary>
        /// Buidt up the option control of this tool.
        /// </summary>
        protected override void CreateOptionsControl()
        {
            // No options window is created in numeric refinish or parallel mode.
            if (this.numericRefinish || this.parallel)
            {
                return;
            }
            else
            {
                base.CreateOptionsControl();
            }
        }

        /// <summary>
        /// Processes a pressed key.
        /// </summary>
        /// <param name="sender">The CyView sending the event.</param>
        /// <param name="e">The key event arguments.</param>
        /// <param name="viewMap">The IViewMapGeo.</param>
        /// <returns>The tool result.</returns>
        public override Tool.Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
        {
            Tool.Result result = base.OnKeyDown(sender, e, viewMap);
            // A completed result from the base is turned into Continue so wall input goes on.
            if (result == Tool.Result.CompleteNew)
            {
                return Tool.Result.Continue;
            }
            // With no pending point after the key, the options window is closed and, in refinish
            // mode, numeric input opens for the walls drawn so far.
            if (result == Tool.Result.Continue && this.Count == 0)
            {
                if (this.optionsControl != null)
                {
                    Application.CloseToolOptionsWindow();
                }
                if (this.numericRefinish)
                {
                    StartNumInput();
                }
            }
            return result;
        }

        /// <summary>
        /// A right-mouse button press on the CyView is handled by the tool.<br />
        /// </summary>
        /// <param name="sender">The CyView sending the event.</param>
        /// <param name="e">The mouse event arguments.</param>
        /// <param name="viewMap">The IViewMapGeo.</param>
        /// <param name="contextMenu">The context menu for the view.</param>
        /// <returns>Unused. Returns Tool.Result.Continue.</returns>
        public override Tool.Result OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e,
                                              IViewMapGeo viewMap, System.Windows.Forms.ContextMenu contextMenu)
        {
            // Only the right button reaches the base handler; every button yields Continue.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                base.OnMouseUp(sender, e, viewMap, contextMenu);
                return Tool.Result.Continue;
            }

            return Tool.Result.Continue;
        }

        /// <summary>
        ///     Called when the properties of this tool have changed or when the options control has called
        ///     its <see cref="CyDialog.Close(DialogEventArgs)" /> method.
        /// </summary>
        /// <param name="caseID">The id of the tool cases.</param>
        /// <param name="e">The event arguments of the system eventhandler.</param>
        public override void OnPropertiesChanged(int caseID, DialogEventArgs e)
        {
            // Changes apply only on an OK close; the wall thickness is copied from the layout
            // properties so both agree before the cursor is rebuilt.
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                wallProps.Thickness = layoutProps.Thickness;
                UpdateTool();
            }
        }

        public override void OnDeactivate(Tool.Result result)
        {
            // Leaving the tool with an open refinish chain cancels it, deleting the interim walls
            // of a sequenced chain and popping the numeric input tool.
            if (this.numericRefinish && this.Count == 1)
            {
                CancelAll();
            }
            base.OnDeactivate(result);
        }

        private void UpdateTool()
        {
            UpdateAllViews(ViewUpdateReason.None);
            // An existing WallCursor is reinitialised to pick up the changed properties; any
            // cursor that is not a WallCursor is replaced by a new one.
            WallCursor cursorWall = cursor as WallCursor;
            if (cursorWall != null)
            {
                cursorWall.Initialize();
            }
            else
            {
                CreateCursor(false);
            }
            UpdateAllViews(ViewUpdateReason.Other);

        }

        #region private functions

        /// <summary>
        /// Creates the wall and insert it into the document.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        protected virtual void CreateWallAndInsert(Vector3 point)
        {
            
            // Declared outside the try so that the catch block can remove a wall that was already
            // inserted.
            BaseWall theWall = null;
            // View managers stay disabled while the wall and its intersected neighbours are
            // inserted; the finally block re-enables them only if this call disabled them.
            bool enableViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.All);
            try
            {
                // Both ends use the start point's z, so the wall lies flat at the start height.
                double z = this.StartPoint.z;
                Vector2 startPoint2D = new Vector2(this.StartPoint);
                Vector2 endPoint2D = new Vector2(point);
                // Left and Right move both ends by half the thickness along a perpendicular of the
                // drawing direction, Left with PerpendicularedRight and Right with
                // Perpendiculared. Example: thickness 0.3 moves start and end 0.15 sideways, so
                // the picked line lies half a thickness beside the wall's p1–p2 line.
                switch (this.mode)
                {
                    case InputMode.Left:
                        {
                            Vector2 dirLeft = endPoint2D.Subtracted(startPoint2D).Normalized().PerpendicularedRight();
                            startPoint2D.AddToPoint(wallProps.Thickness / 2, dirLeft);
                            endPoint2D.AddToPoint(wallProps.Thickness / 2, dirLeft);
                            break;
                        }
                    case InputMode.Right:
                        {
                            Vector2 dirRight = endPoint2D.Subtracted(startPoint2D).Normalized().Perpendiculared();
                            startPoint2D.AddToPoint(wallProps.Thickness / 2, dirRight);
                            endPoint2D.AddToPoint(wallProps.Thickness / 2, dirRight);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // The start view's foil takes precedence, so a wall is placed on the foil where it
                // was started even if its end was picked in another view.
                BFoil foil = this.CurrentViewMap.ActiveFoil;
                if (this.StartViewMap != null)
                {
                    foil = this.StartViewMap.ActiveFoil;
                }

                BStory story = CyAEC.AECManager.GetStoryFromFoil(document, foil);
                if (story == null)
                {
                    // Caught below and only logged, since no wall exists yet.
                    throw new BaseNullReferenceException("No current story available!");
                }
                // With AutoHeight, the current story's height overwrites the property before each
                // wall.
                if (this.wallProps.AutoHeight)
                {
                    this.wallProps.Height = story.Height;
                }

                // Passes the wall, layout and additional property sets in that order, the same
                // order Properties uses.
                BasePropertiesCollList inputList = new BasePropertiesCollList();
                inputList.Add(this.wallProps);
                inputList.Add(this.layoutProps);
                foreach (var property in this.additionalWallProperties)
                    inputList.Add(property);

                theWall = CreateWall(story, new Vector3(startPoint2D, z), new Vector3(endPoint2D, z), inputList);

                // Outside a chain, walls only ever holds the most recent wall.
                if (this.theCursorType != CursorType.TwoPointsSequenced)
                {
                    this.walls.Clear();
                }

                // Refinish walls are interim, are inserted without undo and are intersected with
                // their neighbours at once; each wall changed by the intersection is removed from
                // the views, rebuilt and reinserted so its display matches.
                if (this.numericRefinish)
                {
                    theWall.IsInterim = true;
                }

                if (this.numericRefinish)
                {
                    this.document.Insert(theWall, foil, Document.UndoMode.Off);
                    BaseObjectCollList additionalObjects = new BaseObjectCollList();
                    WallIntersector.AddOneWall(theWall, this.foil, IntersectionMode.None, true, false, additionalObjects);
                    foreach (IBaseObject wall in additionalObjects)
                    {
                        BaseWall w = (BaseWall)wall;
                        this.document.ViewManRemove(w, false);
                        w.Rebuild(false, false);
                        this.document.ViewManInsert(w, false);
                    }
                }
                else
                    this.document.Insert(theWall, foil, this.undoText);
                this.walls.Add(theWall);
                // walls[0] is the first wall of a chain, or the only wall otherwise; in refinish
                // mode it is marked not to intersect at its beginning.
                if (this.numericRefinish)
                {
                    this.walls[0].intersectAtBeginning = false;
                }
            }
            catch (Exception ex)
            {
                // On failure, a wall that reached the document is taken out again together with
                // one undo entry, and a chain resumes from this point with Count 1.
                Logging.Log(this, ex);
                if (theWall != null && this.document.FindBaseObjectByGuid(theWall.ObjectGuid) != null)
                {
                    this.document.DocUndoManager.RemoveOneEntry();
                    this.document.Remove(theWall, Document.UndoMode.Off);
                    if (this.theCursorType == CursorType.TwoPointsSequenced)
                    {
                        this.count      = 1;
                        this.startPoint = new Vector3(point);
                    }
                   
                }
            }
            finally
            {
                if (enableViewMans)
                {
                    document.EnableAllViewMans(true);
                }
            }
            
            
            
        }

        /// <summary>
        /// The wall from p1 to p2 in the story with the properties of the list.
        /// </summary>
        protected virtual BaseWall CreateWall(BStory story, Vector3 p1, Vector3 p2, BasePropertiesCollList inputList)
        {
            // Overridable hook that builds the wall object from the two points and the property
            // list.
            return new BaseWall(this.document, story, p1, p2, 0, 0, inputList);
        }

        private void StartNumInput()
        {
            // Numeric input needs at least one wall to refine.
            if (this.walls.Count == 0)
            {
                return;
            }
            NumInputWallTool numInput = new NumInputWallTool( this.document, this.foil, null, null, ExclusiveMode.NonModal, this);
            ToolStack toolStack = this.document.ToolStack;
            if (toolStack != null)
            {
                // Without a tool stack nothing is pushed and no numeric input appears.
                toolStack.Push(numInput, true);
            }
        }

        private bool EditParallelDistance(Vector2 checkDirection)
        {
            // Returns false without showing a dialog when the current view is not 2D or no
            // reference line exists.
            if (!(this.CurrentViewMap is ViewMap2D) || snapLine == null)
            {
                return false;
            }
            // Prefills the dialog with the unsigned distance from the clicked point to the
            // reference line.
            toolData.ParallelDistance = Util.Abs(snapLine.GetDistanceTo(checkDirection));
            System.Windows.Forms.DialogResult dlgResult = toolData.ShowDialog();
            distanceSet = false;
            if (dlgResult == System.Windows.Forms.DialogResult.OK)
            {
                double distance = toolData.ParallelDistance;
                // The offset point is startDesignPoint moved the entered distance perpendicular to
                // inputDirection, on the side of the reference line where the click lies; for
                // example, a distance of 2 moves it two units across.
                Vector2 newpoint = startDesignPoint.AddedToPoint(distance, inputDirection.PerpendicularedRight());
                if (checkDirection.OnLeftSide(snapLine.p1, snapLine.p2))
                {
                    newpoint = startDesignPoint.AddedToPoint(distance, inputDirection.Perpendiculared());
                }
                // The reference line is replaced by a line through the offset point, running from
                // ten units ahead along inputDirection to ten units behind; TransferPoint then
                // projects the start point onto it.
                snapLine.p1 = newpoint.AddedToPoint(10, inputDirection);
                snapLine.p2 = newpoint.AddedToPoint(10, inputDirection.Inverted());
                distanceSet = true;
                // Start and count are cleared so the next click is taken as the start point on the
                // offset line.
                startPoint = null;
                count = 0;
                return true;
            }
            return false;
        }

        protected virtual void CreateCursor(bool guideLine)
        {
            // The guide-line cursor is used once a reference line has been chosen and the start is
            // still pending; otherwise the ordinary wall cursor is used.
            if (guideLine)
            {
                cursor = new WallGuideLineCursor(this);
            }
            else
            {
                cursor = new WallCursor(this);
            }
        }

        /// <summary>
        /// Creates the properties and cursor.
        /// </summary>
        /// <param name="wallType">Type of the wall.</param>
        protected virtual void CreatePropertiesAndCursor(WallType wallType)
        {
            // no template found ... setup and use default wall

            BasePropertiesCollList wallTemplates = Application.BaseProps.FindBasePropertiesList(typeof(BaseWall), (int)wallType);
            // Without stored templates, a fresh wall and layout property pair is added with false
            // as the third argument, so the lookups below find them.
            if (wallTemplates.Count == 0)
            {
                wallTemplates.Add(new BaseWallProperties(typeof(BaseWall), (int)wallType, false));
                wallTemplates.Add(new BaseLayoutProperties(typeof(BaseWall), (int)wallType, false));
            }
            // retrieve the properties by typecast from template
            this.wallProps = wallTemplates.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
            this.layoutProps = wallTemplates.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;

            // setup  WallProperties
            if (this.wallProps == null)
            {
                // Missing wall properties are created with true as the third argument and filled
                // from configuration defaults.
                this.wallProps = new BaseWallProperties(typeof(BaseWall), (int)wallType, true);
                this.wallProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.wallProps, false));
            }
            // An empty material list gets the default materials before the visual materials are
            // instantiated.
            if (this.wallProps.Materials.Count == 0)
            {
                this.wallProps.CreateDefaultMaterials();
            }
            this.wallProps.Materials.InstantiateVisuMaterials(true);

            // setup  LayoutProperties
            if (this.layoutProps == null)
            {
                this.layoutProps = new BaseLayoutProperties(typeof(BaseWall), (int)wallType, true);
                this.layoutProps.ReadDefaults(new CyDialogDefaultsEventArgs(this.layoutProps, false));
            }
            this.layoutProps.Materials.InstantiateVisuMaterials(true);

            // Each template entry that implements IAdditionalWallProperty and is also a
            // BaseProperties is cloned, so the tool edits its own copies of those sets.
            var properties = wallTemplates.OfType<IAdditionalWallProperty>();
            this.additionalWallProperties = new List<BaseProperties>();

            foreach (var property in properties)
            {
                if (wallTemplates.GetTypedObject(property.GetType()) != null)
                    if(property is BaseProperties)
                        additionalWallProperties.Add((property as BaseProperties).Clone() as BaseProperties);
            }

            // Ends with a plain WallCursor; CreateCursor may swap it later in parallel mode.
            cursor = new WallCursor(this);
        }

        public  void CancelAll()
        {
            // Only a sequenced refinish chain holds interim walls to delete; they are removed
            // without undo, and AbortDeleted keeps Finish from starting numeric input again.
            if (this.theCursorType == CursorType.TwoPointsSequenced && this.numericRefinish)
            {
                this.finishResult = Tool.Result.AbortDeleted;
                foreach (BaseWall wall in this.walls)
                {
                    this.document.Remove(wall, Document.UndoMode.Off);
                }
                // A view is repainted here only if it is a Form.
                System.Windows.Forms.Form activeView = this.currentViewMap.View as System.Windows.Forms.Form;
                if (activeView != null)
                {
                    activeView.Invalidate();
                }
            }
            // Runs for every cursor type: forgets the walls, drops pending points, and pops the
            // numeric input tool if it is on top of the stack.
            this.walls.Clear();
            this.Count = 0;
            ToolStack toolStack = base.Document.ToolStack;
            if (toolStack != null && toolStack.Peek() is NumInputWallTool)
            {
                toolStack.Pop(Tool.Result.CompleteNew);
            }
        }

        #endregion

        #region public Properties

        public WallToolData ToolData
        {
           get
           {
               return this.toolData;
           }
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Builds a new list on each call, in the same order CreateWallAndInsert uses.
                BasePropertiesCollList properties = new BasePropertiesCollList();
                properties.Add(wallProps);
                properties.Add(layoutProps);

                foreach (var property in additionalWallProperties)
                    properties.Add(property);
                
                return properties;
            }
        }

        public BaseWallProperties WallProps
        {
            get
            {
                return this.wallProps;
            }
        }

        public BaseLayoutProperties LayoutProps
        {
            get
            {
                return this.layoutProps;
            }
        }
        protected List<BaseProperties> AdditionalWallProperties
        {
            get
            {
                return this.additionalWallProperties;
            }
        }

        /// <summary>
        /// Returns the cursor type.
        /// </summary>
        /// <value>The type of the cursor.</value>
        public CursorType TheCursorType
        {
            get
            {
                return this.theCursorType;
            }
        }

        /// <summary>
        /// Returns the input mode where user can decide wich axis to take as current.
        /// </summary>
        /// <value>The input mode.</value>
        public InputMode Mode
        {
            get
            {
                return this.mode;
            }
        }

        public IntersectionMode ISMode
        {
            get
            {
                return intersectionMode;
            }
        }

        public bool NumericRefinish
        {
            get
            {
                return numericRefinish;
            }
        }

        public WallSideNumInput TheWallSide
        {
            get 
            { 
                return theWallSide; 
            }
            set 
            { 
                theWallSide = value; 
            }
        }

        /// <summary>
        /// The live list: in a chain it holds every wall drawn so far, otherwise only the latest.
        /// </summary>
        public BaseWallList Walls
        {
            get
            {
                return walls;
            }
        }

        public double StoryLevel
        {
            get
            {
                return storyLevel;
            }
        }

        public double StoryHeight
        {
            get
            {
                return storyHeight;
            }
        }

        public bool Parallel
        {
            get
            {
                return parallel;
            }
        }

        /// <summary>
        /// Null until a reference line is picked in parallel mode, and again after each wall.
        /// </summary>
        public Vector2 InputDirection
        {
            get
            {
                return inputDirection;
            }
        }

        public bool DistanceSet
        {
            get
            {
                return distanceSet;
            }
        }

        /// <summary>
        /// After an accepted distance dialog this is the offset line rather than the snapped one.
        /// </summary>
        public Line2 SnapLine
        {
            get
            {
                return snapLine;
            }
        }
        /// <summary>
        /// Only feeds the parallel-mode status text.
        /// </summary>
        public double DistanceToRefLine
        {
            get
            {
                return distanceToRefLine;
            }
            set
            {
                distanceToRefLine = value;
            }
        }
        #endregion
    }
}
