// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Tools.Relative
{
    /// <summary>The data of a tool that places an object relative to another.</summary>
    public class EventArgsRelativeTo : EventArgs
    {

    public virtual object data { get; set; }
    }
}
