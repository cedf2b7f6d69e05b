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

        /// <summary>The window opens beside the main window without taking the focus from it.</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>The tool's options control is handed back to the tool, not disposed with the window.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Controls.Clear();
            base.OnFormClosed(e);
        }
    }
}
