// Stand-in for the program's missing core framework.
using System.Collections;
using System.ComponentModel;

namespace Brivelin.CyCore
{
    /// <summary>The data a properties dialog is about to apply to an object; Cancel keeps the object as it is.</summary>
    public class ApplyingDataCancelEventArgs : CancelEventArgs
    {
        public ApplyingDataCancelEventArgs(IList dataObjects)
        {
            DataObjects = dataObjects;
        }

        public IList DataObjects { get; private set; }
    }
}
