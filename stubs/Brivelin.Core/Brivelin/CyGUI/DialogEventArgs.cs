// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI
{
    /// <summary>How a dialog was closed.</summary>
    public class DialogEventArgs : EventArgs
    {
        public DialogEventArgs(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public DialogResult DialogResult { get; private set; }
    }
}
