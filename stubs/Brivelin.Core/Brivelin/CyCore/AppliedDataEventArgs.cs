// Stand-in for the program's missing core framework.
using System;
using System.Collections;

namespace Brivelin.CyCore
{
    /// <summary>The data that a properties dialog applied to an object.</summary>
    public class AppliedDataEventArgs : EventArgs
    {
        public AppliedDataEventArgs(IList data)
        {
            Data = data;
        }

        public IList Data { get; private set; }

        /// <summary>The dialog's change that applied the data (null where the data came from elsewhere).</summary>
        public Brivelin.CyGUI.Base.CyDialogChangeEventArgs EventArgs { get; set; }

        /// <summary>The applied data under the name the roof library reads it by.</summary>
        public IList DataObjects
        {
            get { return Data; }
        }
    }
}
