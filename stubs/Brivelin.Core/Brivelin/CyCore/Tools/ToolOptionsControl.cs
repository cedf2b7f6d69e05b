// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A control that shows a running tool's options.</summary>
    public class ToolOptionsControl : UserControl
    {
        public ToolOptionsControl() : this(null)
        {
        }

        public ToolOptionsControl(Tool parentTool)
        {
            ParentTool = parentTool;
        }

        /// <summary>The tool whose options the control shows.</summary>
        public Tool ParentTool { get; }
    }
}
