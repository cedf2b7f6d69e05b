// Stand-in for the program's missing core framework.
using System.Windows.Forms;

namespace Brivelin.CyCore.Tools
{
    /// <summary>The floating window in which a running tool shows its options.</summary>
    public class ToolOptionsWindow : Form
    {
        public ToolOptionsWindow()
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
        }
    }
}
