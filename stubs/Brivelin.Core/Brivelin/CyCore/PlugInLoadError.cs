// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>A plug-in that could not be loaded or initialised: its assembly or class and the error.</summary>
    public class PlugInLoadError
    {
        public PlugInLoadError(string source, Exception error)
        {
            Source = source;
            Error = error;
        }

        public string Source { get; }
        public Exception Error { get; }
    }
}
