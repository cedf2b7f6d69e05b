// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>The buttons a dialog is created with.</summary>
    [Flags]
    public enum DialogCreateFlags
    {
        None = 0,
        OkButton = 1,
        CancelButton = 2
    }
}
