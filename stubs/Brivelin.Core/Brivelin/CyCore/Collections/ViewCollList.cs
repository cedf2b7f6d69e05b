// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A document's views.</summary>
    public class ViewCollList : List<IView>
    {
        /// <summary>The view with that id, or null.</summary>
        /// <summary>The view of the id, or null.</summary>
        public IView this[Guid viewGuid]
        {
            get { return GetByKey(viewGuid); }
        }

        public IView GetByKey(Guid viewGuid)
        {
            return Find(v => v.ViewGuid == viewGuid);
        }
    }
}
