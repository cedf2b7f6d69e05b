// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools
{
    /// <summary>
    /// An interactive tool: pushed on a document's tool stack, it takes the points that the active view
    /// hands it (TransferPoint) until it has what it needs and inserts its result into the document.
    /// </summary>
    public abstract class Tool
    {
        /// <summary>What a tool step returned; the parts spell several values two ways, which are one value here.</summary>
        public enum Result
        {
            Continue,
            Active = Continue,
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
            Handled,
            KeyHandled = Handled,
            Ready = Handled,
            IterationFinished,
            Finished,
            Finish = Finished,
            FINISHED = Finished,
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
            NewObject = Finished,
            CompleteNew,
            Abort,
            ABORT = Abort,
            Cancel = Abort,
            AbortDeleted = Abort,
            FORCED_ABORT = Abort,
            Error,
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
            Cursor = cursor;
            Exclusive = exclusiveMode;
        }

        protected Document document;
        protected BFoil foil;
        protected string undoText;
        /// <summary>The tool's own cursor in the views (a preview of what it builds).</summary>
        protected Brivelin.CyCore.Cursors.Cursor cursor;
        /// <summary>The view that handed the last point, and that point.</summary>
        protected IViewMapGeo currentViewMap;
        protected Vector3 currentPoint;

        public Document Document { get { return document; } }
        public BFoil Foil { get { return foil; } set { foil = value; } }
        public string UndoText { get { return undoText; } set { undoText = value; } }
        public Vector3 CurrentPoint { get { return currentPoint; } }
        public Cursor Cursor { get; set; }
        public ExclusiveMode Exclusive { get; }

        /// <summary>The points taken so far.</summary>
        public List<Vector3> Points
        {
            get { return m_points; }
        }

        public Vector3 StartPoint
        {
            get { return m_points.Count > 0 ? m_points[0] : null; }
        }

        public IViewMap StartViewMap { get; private set; }
        public IViewMap CurrentViewMap { get; private set; }

        /// <summary>A point handed by a view: recorded, then passed to TransferPoint.</summary>
        public Result HandlePoint(IViewMap viewMap, Vector3 point)
        {
            if (m_points.Count == 0)
            {
                StartViewMap = viewMap;
            }
            CurrentViewMap = viewMap;
            currentViewMap = viewMap as IViewMapGeo;
            currentPoint = point;
            m_points.Add(point);
            return TransferPoint(point);
        }

        /// <summary>The properties the tool builds its object with.</summary>
        public virtual Collections.BasePropertiesCollList Properties
        {
            get { return new Collections.BasePropertiesCollList(); }
        }

        /// <summary>Enter finishes the tool, Escape aborts it; other keys are left to the view.</summary>
        public virtual Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            if (e.KeyCode == Keys.Return)
                return Result.Finished;
            if (e.KeyCode == Keys.Escape)
                return Result.Abort;
            return Result.Continue;
        }

        public virtual Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
        {
            return Result.Continue;
        }

        /// <summary>Called when another view becomes the one that hands the points.</summary>
        public virtual void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
        }

        /// <summary>Shows what the tool does in the status bar.</summary>
        public virtual void SetStatusbarText()
        {
            Application.StatusbarText = undoText;
        }

        /// <summary>Switches to the tool's next input mode (the TAB key).</summary>
        public virtual void ToggleInputMode()
        {
        }

        /// <summary>Shows the properties the tool builds with, for the user to change.</summary>
        public virtual void Menu_PropertiesClick(object sender, Brivelin.CyUtil.Windows.Forms.DialogEventArgs e)
        {
            foreach (BaseProperties properties in Properties)
                e.Result = PropertiesDialog.Show(properties, undoText);
        }

        protected void UpdateAllViews(ViewUpdateReason reason)
        {
            if (document != null)
                document.UpdateAllViews(reason, currentViewMap);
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
    }
}
