// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.PlugIn
{
    public class MenuEntryList : List<MenuEntry>
    {
    }
}
