// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>Click on a temporary tool button: its id and an argument.</summary>
    public delegate void ButtonClickEventHandler(Guid buttonGuid, object argument);
}
