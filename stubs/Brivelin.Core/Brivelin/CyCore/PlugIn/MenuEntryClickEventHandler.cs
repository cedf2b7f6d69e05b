// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Called when a plug-in's menu entry is clicked: the active view, the entry's id, its check state.</summary>
    public delegate void MenuEntryClickEventHandler(IView view, Guid entryID, bool isChecked);
}
