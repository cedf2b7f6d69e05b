// Stand-in for the program's missing core framework.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Brivelin.CyCore
{
    /// <summary>
    /// The children of one kind of an object (the buildings of an environment, the stories of a
    /// building). Removing, inserting and sorting through it change the owner's children.
    /// </summary>
    public class ChildObjectList<T> : List<T> where T : class, IBaseObject
    {
        private readonly BaseObject m_owner;

        public ChildObjectList(BaseObject owner) : base(owner.BaseObjectList.OfType<T>())
        {
            m_owner = owner;
        }

        public new void RemoveAt(int index)
        {
            m_owner.BaseObjectList.Remove(this[index]);
            base.RemoveAt(index);
        }

        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            WriteBack();
        }

        public void Sort(IComparer comparer)
        {
            base.Sort((a, b) => comparer.Compare(a, b));
            WriteBack();
        }

        /// <summary>Puts the children of this kind back into the owner, in this list's order, where the first of them stood.</summary>
        private void WriteBack()
        {
            BaseObjectList children = m_owner.BaseObjectList;
            int first = children.Count;
            for (int i = children.Count - 1; i >= 0; i--)
            {
                if (children[i] is T)
                {
                    first = i;
                    children.RemoveAt(i);
                }
            }
            first = Math.Min(first, children.Count);
            for (int i = 0; i < Count; i++)
                children.Insert(first + i, this[i]);
        }
    }
}
