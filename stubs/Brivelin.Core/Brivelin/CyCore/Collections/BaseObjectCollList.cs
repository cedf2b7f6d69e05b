// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A collection of references to model objects (a selection, a search result); it does not own them.</summary>
    [Serializable]
    public class BaseObjectCollList : BaseList<IBaseObject>
    {
        public BaseObjectCollList()
        {
        }

        public BaseObjectCollList(int capacity) : base(capacity)
        {
        }

        public BaseObjectCollList(IEnumerable<IBaseObject> items) : base(items)
        {
        }

		public virtual dynamic GetByKey(object baseObjectReference)
		{
			return null;
		}

		public virtual int IndexOfKey(object wallGuid)
		{
			return default(int);
		}
	}
}
