// Stand-in for the program's missing core framework.

namespace Brivelin.CyGUI.Base
{
    /// <summary>A page that a plug-in adds to a dialog.</summary>
    public class CyUserDialogPage : CyDialogPage
    {
    }
}
