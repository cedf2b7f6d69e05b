// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The data objects a document keeps besides its model (its addresses, report settings and the like).</summary>
    [Serializable]
    public class DataObjectList : List<CyDialogData>
    {
        /// <summary>The first data object of the given type, or null.</summary>
        public CyDialogData GetTypedObject(Type type)
        {
            return Find(data => type.IsInstanceOfType(data));
        }
    }
}
