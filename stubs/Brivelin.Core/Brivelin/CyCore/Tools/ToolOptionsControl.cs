// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools
{
    /// <summary>A control that shows a running tool's options.</summary>
    public class ToolOptionsControl : UserControl
    {
    }
}
