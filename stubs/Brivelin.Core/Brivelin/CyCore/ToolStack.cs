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

        /// <summary>The tool the stack hands an event to (a point, a key, a double click ...), or null.</summary>
        private Tool m_handling;

        /// <summary>The tools that a running tool pushed on top of itself.</summary>
        private readonly HashSet<Tool> m_stacked = new HashSet<Tool>();

        /// <summary>The options control last shown in the tool options window.</summary>
        private ToolOptionsControl m_shown;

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
            // Rendering: the stand-in's views draw no tool cursor.
        }

        public void DrawOldCursor(System.Drawing.Graphics graphics, IViewMap viewMap)
        {
            // Rendering: the stand-in's views draw no tool cursor, so there is no old one to draw.
        }

        public Tool Peek()
        {
            return m_tools.Count == 0 ? null : m_tools[m_tools.Count - 1];
        }

        /// <summary>Puts a tool on top; with abortOthers the running tools are aborted first, except under a tool that
        /// works nested on the working plane (a selection that hands its result to the tool below) and except when a
        /// running tool pushes it while it takes an event (the wall tool's numeric input): then it runs on top of that
        /// tool, which runs again once it is taken off. Returns true (the tool runs).</summary>
        public bool Push(Tool tool, bool abortOthers)
        {
            if (abortOthers && tool.Exclusive != Tool.ExclusiveMode.WORKING_PLANE)
            {
                if (m_handling != null && m_tools.Contains(m_handling))
                {
                    m_stacked.Add(tool);
                }
                else
                {
                    AbortAllTools();
                }
            }
            Tool previous = Peek();
            if (previous != null)
            {
                previous.OnDeactivate();
            }
            m_tools.Add(tool);
            tool.EnsureOptionsControl();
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
            m_stacked.Remove(tool);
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

        /// <summary>Aborts and removes the running tools, top first. Each is taken off before it is finished, so a tool
        /// whose Finish starts another tool (the wall tool's numeric input) leaves that one running.</summary>
        public void AbortAllTools()
        {
            Tool[] running = m_tools.ToArray();
            for (int i = running.Length - 1; i >= 0; i--)
            {
                Tool tool = running[i];
                if (m_tools.Contains(tool))
                {
                    Remove(tool, Tool.Result.Abort);
                    tool.Finish(true);
                }
            }
        }

        /// <summary>Hands a point of the model to the top tool (the default tool while none runs) and acts on its answer (Settle).</summary>
        public Tool.Result TransferPoint(IViewMap viewMap, Vector3 point)
        {
            Tool tool = Peek() ?? DefaultTool;
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            return Settle(tool, Hand(tool, () => tool.HandlePoint(viewMap, point)));
        }

        /// <summary>The end of a click in a view: the top tool's mouse-up, its answer acted on.</summary>
        public Tool.Result MouseUp(IViewMap viewMap)
        {
            Tool tool = Peek();
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            return Settle(tool, Hand(tool, () => tool.OnMouseUp(viewMap, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0), viewMap as IViewMapGeo, null)));
        }

        /// <summary>The pointer moved to a point of a view: the top tool's OnMouseMove (what is under the cursor), then its
        /// cursor is put there (ModifyCursorOnReplace) and its status bar text shown (SetStatusbarText).</summary>
        public void MouseMove(IViewMap viewMap, Vector3 point)
        {
            Tool tool = Peek();
            if (tool != null)
            {
                System.Drawing.Point pixel = viewMap.WCtoDC(point);
                tool.OnMouseMove(viewMap, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, pixel.X, pixel.Y, 0), viewMap as IViewMapGeo);
                // The view puts the tool's cursor at the new place.
                tool.ModifyCursorOnReplace(viewMap as IViewMapGeo);
                // The status bar shows the tool's text for the new place.
                tool.SetStatusbarText();
            }
        }

        /// <summary>A key pressed in a view (Enter, Escape, Backspace ...): the top tool's OnKeyDown (the default tool's while none runs), its answer acted on.</summary>
        public Tool.Result KeyDown(IViewMap viewMap, System.Windows.Forms.KeyEventArgs e)
        {
            Tool tool = Peek() ?? DefaultTool;
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            return Settle(tool, Hand(tool, () => tool.OnKeyDown(viewMap, e, viewMap as IViewMapGeo)));
        }

        /// <summary>A double click in a view ends the top tool's input: the tool is finished and its answer acted on; a
        /// tool that a running tool pushed on top of itself is then taken off (the tool below runs again).</summary>
        public Tool.Result DoubleClick(IViewMap viewMap)
        {
            Tool tool = Peek();
            if (tool == null)
            {
                return Tool.Result.Ignored;
            }
            Tool.Result result = Hand(tool, () => tool.Finish(false));
            if (result == Tool.Result.Finished && Peek() == tool && m_stacked.Contains(tool))
            {
                Remove(tool, result);
                return result;
            }
            return Settle(tool, result);
        }

        /// <summary>Hands an event to a tool: a tool that it pushes meanwhile runs on top of it.</summary>
        private Tool.Result Hand(Tool tool, Func<Tool.Result> handle)
        {
            Tool outer = m_handling;
            m_handling = tool;
            try
            {
                return handle();
            }
            finally
            {
                m_handling = outer;
                if (outer == null)
                {
                    // A tool may build its options control while it takes an event.
                    ShowOptionsWindow(false);
                }
            }
        }

        /// <summary>What a tool's answer means for the stack (see Tool.Result): an aborted tool is taken off and finished
        /// as aborted; one that completed an object and starts anew restarts; a tool stacked on another
        /// that has its result is taken off, finished, and hands its resulting object to the tool below, which takes it
        /// (OnDataReceived, then TransferObject, whose answer is acted on in turn). A tool that
        /// goes on, took the event, finished an object or failed a step stays.</summary>
        private Tool.Result Settle(Tool tool, Tool.Result result)
        {
            if (Peek() != tool)
            {
                // The tool has taken itself off or started another on top of it.
                return result;
            }
            switch (result)
            {
                case Tool.Result.Abort:
                    Remove(tool, result);
                    tool.Finish(true);
                    break;
                case Tool.Result.CompleteNew:
                    tool.Restart();
                    break;
                case Tool.Result.FinishedContinue:
                    Remove(tool, result);
                    tool.Finish(false);
                    Tool below = Peek();
                    if (below != null)
                    {
                        below.ResultingObject = tool.ResultingObject;
                        below.OnDataReceived(result);
                        // The tool takes the object handed (unless it stacked another tool on itself).
                        Settle(below, Hand(below, below.TransferObject));
                    }
                    break;
            }
            return result;
        }

        /// <summary>Takes a tool off the stack with a result.</summary>
        private void Remove(Tool tool, Tool.Result result)
        {
            tool.OnDeactivate(result);
            m_tools.Remove(tool);
            m_stacked.Remove(tool);
            tool.OnDeactivate();
            Tool next = Peek();
            if (next != null)
            {
                next.OnActivate();
            }
            OnActiveToolChanged();
        }

        /// <summary>Shows the top tool's options control in the tool options window, owned by the main window and not
        /// modal; the window is closed when the top tool has no options control with content (or none runs). After an
        /// event (activated false) a control whose window the tool closed itself is not shown again.</summary>
        private void ShowOptionsWindow(bool activated)
        {
            Tool tool = Peek();
            ToolOptionsControl control = tool == null ? null : tool.OptionsControl;
            if (control != null && (control.Parent is ToolOptionsWindow && control.Parent.Visible || !activated && control == m_shown))
            {
                return;
            }
            m_shown = null;
            Application.CloseToolOptionsWindow();
            if (control == null || control.IsDisposed || control.Controls.Count == 0 || Application.MDIForm == null || !Application.MDIForm.Visible)
            {
                return;
            }
            var window = new ToolOptionsWindow { Text = tool.UndoText, ClientSize = control.Size };
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            window.Controls.Add(control);
            window.Show(Application.MDIForm);
            m_shown = control;
        }

        private void OnActiveToolChanged()
        {
            ShowOptionsWindow(true);
            var handler = ActiveToolChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

	}
}
