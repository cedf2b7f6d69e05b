// Stand-in for the program's missing core framework.
using Brivelin.CyCore.Collections;
using System;
using Brivelin.CyCore.Collections;
using Brivelin.CyUtil.Collections;

namespace Brivelin.CyCore
{
    /// <summary>The child objects of a model object; adding a child makes the owner its parent.</summary>
    [Serializable]
    public class BaseObjectList : BaseObjectCollList
    {
        private IBaseObject m_owner;

        public BaseObjectList()
        {
        }

        public BaseObjectList(IBaseObject owner)
        {
            m_owner = owner;
        }

        public IBaseObject Owner
        {
            get { return m_owner; }
            internal set { m_owner = value; }
        }

        public new void Add(IBaseObject item)
        {
            Insert(Count, item);
        }

        public new void Insert(int index, IBaseObject item)
        {
            base.Insert(index, item);
            item.Parent = m_owner;
            if (m_owner != null && m_owner.Document != null)
            {
                item.Document = m_owner.Document;
            }
        }

        public void Sort(System.Collections.IComparer comparer)
        {
            Sort((a, b) => comparer.Compare(a, b));
        }

        /// <summary>The object of the given id in this list or below, or null.</summary>
        public IBaseObject FindByGuid(Guid guid)
        {
            foreach (IBaseObject item in this)
            {
                if (item.ObjectGuid == guid)
                {
                    return item;
                }
                IBaseObject found = item.BaseObjectList == null ? null : item.BaseObjectList.FindByGuid(guid);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
