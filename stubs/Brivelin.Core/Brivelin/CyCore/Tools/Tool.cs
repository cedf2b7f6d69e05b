// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// An interactive tool: pushed on a document's tool stack, it takes the points that the active view
    /// hands it (TransferPoint) until it has what it needs and inserts its result into the document.
    /// </summary>
    public abstract class Tool
    {
        /// <summary>
        /// What a tool answered to a point, key or click, and what the tool stack does on it. The parts spell
        /// each meaning several ways (the names a base tool's answer is compared with); they are one value here.
        /// </summary>
        public enum Result
        {
            /// <summary>The tool goes on taking input.</summary>
            Continue = 0,
            Active = Continue,
            Running = Continue,
            NoUpdate = Continue,
            None = Continue,
            NONE = Continue,
            DEFAULT = Continue,
            REGULAR = Continue,
            NotDefined = Continue,
            Nothing = Continue,
            Unhandled = Continue,
            Ignored = Continue,
            NewPoint = Continue,
            Data = Continue,
            Evaluate = Continue,
            CreateState = Continue,
            INITIALIZE = Continue,
            Replacing = Continue,
            Reset = Continue,
            DOUBLE_CLICKED = Continue,
            Standard = Continue,
            InProcess = Continue,
            CONTINUE = Continue,
            Wait = Continue,
            Repeat = Continue,
            ContinuePicking = Continue,
            NotHit = Continue,
            /// <summary>The tool took the event (a key, a click); it goes on.</summary>
            Handled = 1,
            KeyHandled = Handled,
            Ready = Handled,
            Consumed = Handled,
            /// <summary>The tool's input for an object is complete (a base tool's last point, Enter, a closing point) or
            /// the tool has done its step; the tool stays for the next object until the user ends it.</summary>
            Finished = 2,
            Finish = Finished,
            FINISHED = Finished,
            FINISH = Finished,
            Done = Finished,
            End = Finished,
            Complete = Finished,
            COMPLETE = Finished,
            Completed = Finished,
            Success = Finished,
            Successful = Finished,
            success = Finished,
            OK = Finished,
            Ok = Finished,
            NoError = Finished,
            FINISHEDWITHOUTFLUSH = Finished,
            UserAborted = Finished,
            FinishTool = Finished,
            LastPoint = Finished,
            IterationFinished = Finished,
            OK_FinishNow = Finished,
            /// <summary>The object is complete and the tool starts over (the stack calls Restart).</summary>
            CompleteNew = 3,
            /// <summary>A tool stacked on another (a chooser, a selection) has its result: the stack takes it off and
            /// hands its ResultingObject to the tool below (OnDataReceived).</summary>
            FINISHED_CONTINUE = 4,
            FinishedContinue = FINISHED_CONTINUE,
            NewObject = FINISHED_CONTINUE,
            /// <summary>The tool is aborted (Escape): the stack finishes it as aborted and takes it off.</summary>
            Abort = 5,
            ABORT = Abort,
            Cancelled = Abort,
            Cancel = Abort,
            AbortDeleted = Abort,
            FORCED_ABORT = Abort,
            Aborted = Abort,
            CreationCanceled = Abort,
            /// <summary>The tool's step failed (nothing was done); the tool stays.</summary>
            Error = 6,
            Failed = Error,
            FAILED = Error,
            failed = Error,
            WrongTool = Error,
        }

        /// <summary>How a tool shares the tool stack with the tools below it.</summary>
        public enum ExclusiveMode
        {
            None,
            NONE = None,
            NotSet = None,
            NoExclusive = None,
            NonModal = None,
            AllowNonExclusiveUpdate = None,
            Standard,
            Constant,
            Exclusive,
            ExclusiveLock,
            Solo,
            LastNodeExclusive,
            OnlyOneGlobal,
            YieldToCurrentTool,
            ToPickAnythingExceptObject,
            AllowExclusiveUpdateIfNotAlreadyCopied,
            Cancelable,
            MouseMove,
            NotAllowed,
            Silent,
            SingleView,
            ToolOnly,
            Viewman,
            WORKING_PLANE,
        }

        private readonly List<Vector3> m_points = new List<Vector3>();

        protected Tool(Document doc, BFoil foil, string undoText)
            : this(doc, foil, undoText, null, ExclusiveMode.None)
        {
        }

        protected Tool(Document doc, BFoil foil, string undoText, Cursor cursor)
            : this(doc, foil, undoText, cursor, ExclusiveMode.None)
        {
        }

        protected Tool(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
        {
            document = doc;
            this.foil = foil;
            this.undoText = undoText;
            this.cursor = cursor;
            exclusivityMode = exclusiveMode;
            // A tool starts in the active view, as the view that started it.
            startViewMap = Application.ActiveViewMap;
            currentViewMap = startViewMap;
        }

        protected Document document;
        protected BFoil foil;
        protected string undoText;
        protected Cursor cursor;
        protected IViewMap startViewMap;
        protected IViewMap currentViewMap;
        protected Vector3 currentPoint;
        protected Vector3 lastCurrentPoint;
        protected int count;
        protected bool restrictToWorkingPlane = true;
        protected bool restrictToStartViewMap;
        protected SnapOnObjectFlags adjustAtObjectFlags;
        protected ExclusiveMode exclusivityMode;
        private readonly ToolConstraintStack toolConstraintStack = new ToolConstraintStack();
        protected SnapInfo snapInfo = new SnapInfo();
        /// <summary>The object a tool stacked above this one handed down (see OnDataReceived).</summary>
        protected object resultingObject;
        protected ToolOptionsControl optionsControl;
        protected ToolFlags flags;
        /// <summary>The context menu the tool fills on a right click.</summary>
        protected ContextMenu menu;

        /// <summary>What a tool accepts besides points.</summary>
        [Flags]
        public enum ToolFlags
        {
            None = 0,
            AcceptsLocalSelections = 1,
            ContinousUsage = 2,
            OPERATES_ON_VIEWMAP = 8,
            RightMouseClickTransfersPoint = 16,
            NoToolStack = 0x4
        }

        /// <summary>The constraints that move the tool's points.</summary>
        public ToolConstraintStack ToolConstraintStack
        {
            get { return toolConstraintStack; }
        }

        /// <summary>Takes the current point from a position of a view.</summary>
        protected void UpdateCurrentFields(IViewMap viewMap, int x, int y)
        {
            currentViewMap = viewMap;
            lastCurrentPoint = currentPoint;
            currentPoint = viewMap.DCtoWC(new System.Drawing.Point(x, y));
        }

        /// <summary>Looks for what the cursor snaps to at the current point: in a plan view, the nearest 2D line under it (its
        /// edge, in the view manager's coordinates). Other snaps (end points, 3D faces) need the CAD engine: none.</summary>
        protected void UpdateSnapInfo()
        {
            snapInfo.Clear();
            ViewMap2D viewMap = currentViewMap as ViewMap2D;
            ViewMan2D viewMan = viewMap == null ? null : viewMap.ViewMan as ViewMan2D;
            if (viewMan == null || currentPoint == null)
            {
                return;
            }
            foreach (Selection hit in viewMap.ObjectsAtPoint(currentPoint))
            {
                Graphics2D.BaseLine line = hit.BaseObject as Graphics2D.BaseLine;
                if (line != null)
                {
                    var edge = new Brivelin.CyMath.Geo2D.Line2(new Vector2(viewMan.WCtoViewManC(line.StartPoint)), new Vector2(viewMan.WCtoViewManC(line.EndPoint)));
                    snapInfo.Add(new SnapData { Type = SnapData.SnapType.Edge, SnapLine = edge, SnapPointWC = currentPoint, SnapPoint = new Vector2(viewMan.WCtoViewManC(currentPoint)) });
                    return;
                }
            }
        }

        public Document Document { get { return document; } }
        public BFoil Foil { get { return foil; } set { foil = value; } }
        public string UndoText { get { return undoText; } set { undoText = value; } }
        public Cursor Cursor { get { return cursor; } set { cursor = value; } }
        public ExclusiveMode Exclusive { get { return exclusivityMode; } }

        /// <summary>The points relative to the cursor that the user may switch the cursor to.</summary>
        public List<Vector3> ToggleOffsets
        {
            get { return toggleOffsets; }
        }

        /// <summary>Whether the tool's points are held in the working plane.</summary>
        public bool RestrictToWorkingPlane
        {
            get { return restrictToWorkingPlane; }
            set { restrictToWorkingPlane = value; }
        }

        /// <summary>What of objects the tool's cursor snaps to.</summary>
        public SnapOnObjectFlags AdjustAtObjectFlags
        {
            get { return adjustAtObjectFlags; }
            set { adjustAtObjectFlags = value; }
        }

        /// <summary>Whether the tool may take points from the view map; any view map unless a tool says otherwise.</summary>
        public virtual bool IsContextValid(IViewMapGeo candidateViewMap)
        {
            return true;
        }

        /// <summary>Called when the tool's properties dialog was closed.</summary>
        public virtual void OnPropertiesChanged(int caseID, Brivelin.CyUtil.Windows.Forms.DialogEventArgs e)
        {
        }

        /// <summary>Builds the tool's options control: the base one offers the properties the tool builds with (its
        /// button opens their dialog, whose close reaches OnPropertiesChanged); empty when the tool has none.</summary>
        protected virtual void CreateOptionsControl()
        {
            optionsControl = new ToolOptionsControl(this);
            if (Properties.Count > 0)
            {
                var button = new Button { Text = "Properties...", AutoSize = true, Location = new System.Drawing.Point(6, 6) };
                button.Click += delegate { Menu_PropertiesClick(button, new Brivelin.CyUtil.Windows.Forms.DialogEventArgs()); };
                optionsControl.Controls.Add(button);
                optionsControl.Size = new System.Drawing.Size(160, 40);
            }
        }

        /// <summary>The tool stack builds the options control of a tool that has none yet when it starts the tool.</summary>
        internal void EnsureOptionsControl()
        {
            if (optionsControl == null)
            {
                CreateOptionsControl();
            }
        }

        /// <summary>Shows the objects of the type in the view again where the view hides them (a tool that works on them needs them seen).</summary>
        public static void EnsureVisibiliy(IView view, Type type)
        {
            if (view != null && view.ViewMap != null && view.ViewMap.ViewMan != null)
                view.ViewMap.ViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Remove(type);
        }

        /// <summary>Called on the active tool after an undo or redo step.</summary>
        public virtual void OnUndoRedo(Brivelin.CyCore.UndoRedo.UndoRedoData undoRedoData)
        {
        }

        /// <summary>The standard cross-hair cursor.</summary>
        protected void CreateDefaultCursor(bool drawCrossWireAlways)
        {
            cursor = new Cursors.CursorStandard(this, Cursors.CursorStandard.CursorType.Standard) { DrawCrossWireAlways = drawCrossWireAlways };
        }

        /// <summary>A point after a complete set of <paramref name="numberOfPoints"/> starts the next object: the count and
        /// the points restart with it (the newest point, just taken, stays).</summary>
        protected void RestartAfterCompleteSet(int numberOfPoints)
        {
            if (count >= numberOfPoints)
            {
                count = 0;
                m_points.RemoveRange(0, Math.Max(0, m_points.Count - 1));
            }
        }

        /// <summary>The points taken so far.</summary>
        public List<Vector3> Points
        {
            get { return m_points; }
        }

        public Vector3 StartPoint
        {
            get { return m_points.Count > 0 ? m_points[0] : null; }
        }

        /// <summary>The last point the tool took.</summary>
        public Vector3 CurrentPoint
        {
            get { return currentPoint; }
        }

        /// <summary>How many points the tool has taken for its current object.</summary>
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public IViewMap StartViewMap { get { return startViewMap; } }
        public IViewMap CurrentViewMap { get { return currentViewMap; } }

        /// <summary>Where the cursor snapped at the current point.</summary>
        public SnapInfo SnapInfo
        {
            get { return snapInfo; }
        }

        /// <summary>Where the cursor snapped at the last point taken.</summary>
        public SnapInfo LastSnapInfo
        {
            get { return snapInfo; }
        }

        /// <summary>The objects whose properties the tool's new objects take.</summary>
        public virtual BasePropertiesCollList Properties
        {
            get { return new BasePropertiesCollList(); }
        }

        /// <summary>The control that shows the tool's options, or null.</summary>
        public ToolOptionsControl OptionsControl
        {
            get { return optionsControl; }
        }

        /// <summary>A point handed by a view: recorded, then passed to TransferPoint.</summary>
        public Result HandlePoint(IViewMap viewMap, Vector3 point)
        {
            if (m_points.Count == 0 || startViewMap == null)
            {
                startViewMap = viewMap;
            }
            currentViewMap = viewMap;
            lastCurrentPoint = currentPoint;
            toolConstraintStack.ConstrainPoint(this, ref point);
            currentPoint = point;
            RecordPoint(point);
            return TransferPoint(point);
        }

        /// <summary>Adds the point handed by a view to the points taken.</summary>
        protected virtual void RecordPoint(Vector3 point)
        {
            m_points.Add(point);
        }

        /// <summary>Redraws the views of the tool's document.</summary>
        protected void UpdateAllViews()
        {
            UpdateAllViews(ViewUpdateReason.EntireView);
        }

        public virtual void UpdateAllViews(ViewUpdateReason reason)
        {
            if (document != null)
            {
                document.UpdateAllViews(reason, currentViewMap);
            }
        }

        /// <summary>Takes the data that a tool stacked above this one hands down when it ends (resultingObject).</summary>
        public virtual void OnDataReceived(Result result)
        {
        }

        /// <summary>Takes the object a tool stacked above this one handed down (after OnDataReceived); the stack acts on the answer.</summary>
        public virtual Result TransferObject()
        {
            return Result.Continue;
        }

        /// <summary>What the tool hands to the tool below it on the stack when it ends.</summary>
        public object ResultingObject
        {
            get { return resultingObject; }
            set { resultingObject = value; }
        }

        public virtual Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            return Result.Continue;
        }

        /// <summary>The context menu's exit entry.</summary>
        public virtual void Menu_ExitClick(object sender, EventArgs e)
        {
        }

        public virtual Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Escape)
            {
                return Result.Abort;
            }
            return Result.Continue;
        }

        /// <summary>A mouse button released in a view (the end of a click).</summary>
        public virtual Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            return Result.Continue;
        }

        /// <summary>Switches to the tool's next input mode (the TAB key).</summary>
        public virtual void ToggleInputMode()
        {
        }

        /// <summary>Shows the properties the tool builds with, for the user to change.</summary>
        public virtual void Menu_PropertiesClick(object sender, Brivelin.CyUtil.Windows.Forms.DialogEventArgs e)
        {
            e.Result = PropertiesDialog.ShowPages(Application.MDIForm, Properties, undoText, false);
            OnPropertiesChanged(0, e);
        }

        /// <summary>The cursor moved: the current point and what it snaps to follow it.</summary>
        public virtual Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
        {
            if (viewMap != null)
            {
                UpdateCurrentFields(viewMap, e.X, e.Y);
                UpdateSnapInfo();
            }
            return Result.Continue;
        }

        public virtual Result OnMouseEnter(object sender, EventArgs e, IViewMapGeo viewMap)
        {
            return Result.Continue;
        }

        public virtual Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap)
        {
            return Result.Continue;
        }

        /// <summary>What a mouse button going down means for the tool.</summary>
        public virtual Result MouseDownResult()
        {
            return Result.Continue;
        }

        /// <summary>Lets the tool adapt its cursor when the cursor moves to a new point of a view.</summary>
        public virtual void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
        }

        /// <summary>Shows the tool's next step in the status bar.</summary>
        public virtual void SetStatusbarText()
        {
        }

        /// <summary>Takes the next point; returns Continue until the tool has what it needs.</summary>
        protected virtual Result TransferPoint(Vector3 point)
        {
            return Result.Continue;
        }

        /// <summary>Ends the tool, finished or aborted.</summary>
        public virtual Result Finish(bool aborted)
        {
            return aborted ? Result.Abort : Result.Finished;
        }

        /// <summary>Starts the tool over for its next object (after CompleteNew).</summary>
        public virtual void Restart()
        {
            m_points.Clear();
        }

        public virtual void OnActivate()
        {
        }

        public virtual void OnDeactivate()
        {
        }

		public Tool()
		{
		}
        /// <summary>The tool is taken off the stack with the given result.</summary>
        public virtual void OnDeactivate(Result result)
        {
        }


        /// <summary>The offset the cursor is held at: none unless the tool lets the user switch to one (ToolOnePoint).</summary>
        public virtual Vector3 ToggleOffset
        {
            get { return new Vector3(); }
        }


        /// <summary>The pixel of the current point in the view it came from.</summary>
        public virtual System.Drawing.Point CurrentPixPoint
        {
            get { return currentViewMap == null || currentPoint == null ? System.Drawing.Point.Empty : currentViewMap.WCtoDC(currentPoint); }
        }

        /// <summary>The mouse cursor the views show while the tool is active.</summary>
        public virtual System.Windows.Forms.Cursor FormCursor { get; set; } = System.Windows.Forms.Cursors.Default;

        /// <summary>The last point handed to TransferPoint.</summary>
        protected Vector3 lastTransferPoint;

        /// <summary>The offsets the cursor may be held at (the user switches between them).</summary>
        protected List<Vector3> toggleOffsets = new List<Vector3>();

        /// <summary>The height above the foil at which the tool takes its points.</summary>
        protected double workingPlaneOffset;

        public double WorkingPlaneOffset
        {
            get { return workingPlaneOffset; }
            set { workingPlaneOffset = value; }
        }
    }
}
