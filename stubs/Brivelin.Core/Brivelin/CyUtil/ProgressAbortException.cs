// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyUtil
{
    /// <summary>Thrown when the user aborts a long operation from its progress display.</summary>
    public class ProgressAbortException : Exception
    {
    }
}
