// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
    /// <summary>The data of the pages of a wizard, in their order.</summary>
    public class CyDialogDataList : List<CyDialogData>
    {
    }
}
