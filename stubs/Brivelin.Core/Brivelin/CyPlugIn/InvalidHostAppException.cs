// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyPlugIn
{
    /// <summary>Thrown by a plug-in's Initialize when the host application is not the one it was made for.</summary>
    public class InvalidHostAppException : Exception
    {
        public InvalidHostAppException() : base("The plug-in does not run in this application.")
        {
        }
    }
}
