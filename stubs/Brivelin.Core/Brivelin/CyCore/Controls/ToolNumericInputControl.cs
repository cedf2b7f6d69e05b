// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Controls
{
    /// <summary>The options control of a tool that takes lengths and angles typed in.</summary>
    public class ToolNumericInputControl : ToolOptionsControl
    {
        public ToolNumericInputControl(Tool parentTool) : base(parentTool)
        {
        }

        public virtual double CurrentLength { get; set; }

        public virtual double CurrentAngle { get; set; }
    }
}
