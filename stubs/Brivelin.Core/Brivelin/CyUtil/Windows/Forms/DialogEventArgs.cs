// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Windows.Forms
{
    /// <summary>The event data of a dialog started from a menu: its result once it is closed.</summary>
    public class DialogEventArgs : EventArgs
    {
        public System.Windows.Forms.DialogResult Result { get; set; }
    }
}
