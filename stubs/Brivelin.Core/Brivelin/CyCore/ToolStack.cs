// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>A document's running tools; the top one takes the points that the views hand on.</summary>
    public class ToolStack
    {
        private readonly List<Tool> m_tools = new List<Tool>();

        public event EventHandler ActiveToolChanged;

        /// <summary>The tool that takes the views' clicks while no other runs: the document's selection.</summary>
        internal Tool DefaultTool { get; set; }

        public bool IsEmpty
        {
            get { return m_tools.Count == 0; }
        }

        public int Count
        {
            get { return m_tools.Count; }
        }

        /// <summary>The top tool, or null.</summary>
        /// <summary>Takes the active tool's cursor off the view (the stand-in's views draw no tool cursor).</summary>
        public void ClearCursor(System.Drawing.Graphics graphics, IViewMap viewMap)
        {
        }

        /// <summary>Draws the active tool's cursor at its new place (the stand-in's views draw none).</summary>
        public void ReplaceCursor(System.Drawing.Graphics graphics, IViewMap viewMap)
        {
        }

        public void DrawCursor(System.Drawing.Graphics graphics, IViewMap viewMap)
        {
        }

        public void DrawOldCursor(System.Drawing.Graphics graphics, IViewMap viewMap)
        {
        }

        public Tool Peek()
        {
            return m_tools.Count == 0 ? null : m_tools[m_tools.Count - 1];
        }

        /// <summary>Puts a tool on top; with abortOthers the running tools are aborted first, except under a tool that
        /// works nested on the working plane (a selection that hands its result to the tool below). Returns true (the tool runs).</summary>
        public bool Push(Tool tool, bool abortOthers)
        {
            if (abortOthers && tool.Exclusive != Tool.ExclusiveMode.WORKING_PLANE)
            {
                AbortAllTools();
            }
            Tool previous = Peek();
            if (previous != null)
            {
                previous.OnDeactivate();
            }
            m_tools.Add(tool);
            tool.OnActivate();
            OnActiveToolChanged();
            return true;
        }

        public void Push(Tool tool)
        {
            Push(tool, false);
        }

        /// <summary>Takes the top tool off without finishing it.</summary>
        public Tool Pop()
        {
            Tool tool = Peek();
            if (tool == null)
            {
                return null;
            }
            m_tools.RemoveAt(m_tools.Count - 1);
            tool.OnDeactivate();
            Tool next = Peek();
            if (next != null)
            {
                next.OnActivate();
            }
            OnActiveToolChanged();
            return tool;
        }

        /// <summary>Ends the top tool with a result and takes it off.</summary>
        public Tool Pop(Tool.Result result)
        {
            Tool tool = Peek();
            if (tool != null)
            {
                tool.OnDeactivate(result);
            }
            return Pop();
        }

        /// <summary>Aborts and removes every tool, top first.</summary>
        public void AbortAllTools()
        {
            while (m_tools.Count > 0)
            {
                Tool tool = Peek();
                try
                {
                    tool.Finish(true);
                }
                finally
                {
                    Pop();
                }
            }
        }

        /// <summary>Hands a point of the model to the top tool; a tool that is done is finished and removed.</summary>
        public Tool.Result TransferPoint(IViewMap viewMap, Vector3 point)
        {
            Tool tool = Peek() ?? DefaultTool;
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            return Settle(tool, tool.HandlePoint(viewMap, point));
        }

        /// <summary>The end of a click in a view: the top tool's mouse-up; a tool that is done is finished and removed.</summary>
        public Tool.Result MouseUp(IViewMap viewMap)
        {
            Tool tool = Peek();
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            return Settle(tool, tool.OnMouseUp(viewMap, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0), viewMap as IViewMapGeo, null));
        }

        /// <summary>What a tool's answer means for the stack: a finished, aborted or failed tool is removed,
        /// one that completed an object and goes on starts anew.</summary>
        private Tool.Result Settle(Tool tool, Tool.Result result)
        {
            switch (result)
            {
                case Tool.Result.Finished:
                    tool.Finish(false);
                    Pop();
                    break;
                case Tool.Result.Abort:
                case Tool.Result.Error:
                    tool.Finish(true);
                    Pop();
                    break;
                case Tool.Result.CompleteNew:
                    tool.Restart();
                    break;
                case Tool.Result.FinishedContinue:
                    tool.Finish(false);
                    Pop();
                    Tool below = Peek();
                    if (below != null)
                    {
                        below.ResultingObject = tool.ResultingObject;
                        below.OnDataReceived(result);
                    }
                    break;
            }
            return result;
        }

        private void OnActiveToolChanged()
        {
            var handler = ActiveToolChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

		public virtual void Push(object tool, bool boolean)
		{
		}

	}
}
