// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
    public class CyPageNodeCollection : List<CyPageNode>
    {
    }
}
