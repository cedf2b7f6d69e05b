// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The current selection of the selection tool.</summary>
    public class SelectionCollList : List<Selection>
    {
    }
}
