// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Left click on a plug-in tool.</summary>
    public delegate void ToolClickEventHandler(IView activeView, Guid toolGuid);
}
