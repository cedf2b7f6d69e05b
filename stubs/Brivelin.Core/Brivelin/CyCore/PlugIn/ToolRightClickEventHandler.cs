// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Right click on a plug-in tool.</summary>
    public delegate void ToolRightClickEventHandler(IView activeView, Guid toolGuid);
}
