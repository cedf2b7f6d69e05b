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
            Document = doc;
            Foil = foil;
            UndoText = undoText;
            Cursor = cursor;
            Exclusive = exclusiveMode;
        }

        public Document Document { get; }
        public BFoil Foil { get; set; }
        public string UndoText { get; set; }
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
            m_points.Add(point);
            return TransferPoint(point);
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
	}
}
