// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>An object copied or pasted: the source it was copied from.</summary>
    public class CopyObjectsEventArgs : EventArgs
    {
        public CopyObjectsEventArgs(object sourceObject)
        {
            SourceObject = sourceObject;
        }

        public object SourceObject { get; private set; }
    }
}
