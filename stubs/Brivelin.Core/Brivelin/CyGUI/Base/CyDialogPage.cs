// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
    /// <summary>A page of a dialog.</summary>
    public class CyDialogPage : CyUserDialogPage
    {
    }
}
