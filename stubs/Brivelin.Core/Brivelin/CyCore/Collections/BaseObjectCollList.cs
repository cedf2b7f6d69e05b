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

		/// <summary>The object whose guid is <paramref name="baseObjectReference"/>, or null.</summary>
		public virtual IBaseObject GetByKey(Guid baseObjectReference)
		{
			int index = IndexOfKey(baseObjectReference);
			return index < 0 ? null : this[index];
		}

		/// <summary>The index of the object whose guid is <paramref name="wallGuid"/>, or -1.</summary>
		public virtual int IndexOfKey(Guid wallGuid)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i] != null && this[i].ObjectGuid.Equals(wallGuid))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
