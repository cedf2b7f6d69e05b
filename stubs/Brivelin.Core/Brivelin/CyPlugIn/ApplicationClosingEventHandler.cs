// Stand-in for the program's missing core framework.
using System.ComponentModel;

namespace Brivelin.CyPlugIn
{
    /// <summary>The program is closing; setting Cancel keeps it open.</summary>
    public delegate void ApplicationClosingEventHandler(CancelEventArgs e);
}
