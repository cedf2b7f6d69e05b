// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil.Windows.Forms
{
    /// <summary>The event data of a dialog started from a menu: its result once it is closed.</summary>
    public class DialogEventArgs : EventArgs
    {
        public System.Windows.Forms.DialogResult Result { get; set; }

        /// <summary>The same result under the name the tools read.</summary>
        public System.Windows.Forms.DialogResult DialogResult
        {
            get { return Result; }
            set { Result = value; }
        }
    }
}
