using System;
using System.Collections.Generic;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Typed list of QuantitiesVisibility items; the order of the items is the order in which they
    /// are shown and drawn.
    /// </summary>
    [Serializable]
    public class QuantitiesVisibilityCollList : List<QuantitiesVisibility>, IQuantitiesVisibilityList
    {
        private readonly int dataVersion;

        public QuantitiesVisibilityCollList()
        {
        }

        public QuantitiesVisibilityCollList(int dataVersion)
        {
            this.dataVersion = dataVersion;
        }

        public int DataVersion
        {
            get { return dataVersion; }
        }

        /// <summary>
        /// Returns a list of clones, so changing the copy's items leaves this list unchanged.
        /// </summary>
        public QuantitiesVisibilityCollList Copy()
        {
            QuantitiesVisibilityCollList copy = new QuantitiesVisibilityCollList(dataVersion);
            foreach (QuantitiesVisibility visibility in this)
            {
                copy.Add((QuantitiesVisibility)visibility.Clone());
            }
            return copy;
        }

        /// <summary>
        /// True when at least one item is visible.
        /// </summary>
        public bool AnyItemVisible()
        {
            return Exists(visibility => visibility.Visible);
        }

        /// <summary>
        /// Takes the visible flag of each item of the source that stands at the same place with the
        /// same visibility id; all other values stay as they are.
        /// </summary>
        public void CopyVisibleFlagsFrom(QuantitiesVisibilityCollList source)
        {
            if (source == null)
                return;

            for (int i = 0; i < Count && i < source.Count; i++)
            {
                if (this[i].VisibilityID == source[i].VisibilityID)
                {
                    this[i].Visible = source[i].Visible;
                }
            }
        }

        #region IQuantitiesVisibilityList implementation

        bool IQuantitiesVisibilityList.IsFixedSize
        {
            get { return false; }
        }

        bool IQuantitiesVisibilityList.IsReadOnly
        {
            get { return false; }
        }

        bool IQuantitiesVisibilityCollection.IsSynchronized
        {
            get { return false; }
        }

        object IQuantitiesVisibilityCollection.SyncRoot
        {
            get { return this; }
        }

        int IQuantitiesVisibilityList.Add(QuantitiesVisibility value)
        {
            Add(value);
            return Count - 1;
        }

        void IQuantitiesVisibilityList.Remove(QuantitiesVisibility value)
        {
            Remove(value);
        }

        IQuantitiesVisibilityEnumerator IQuantitiesVisibilityCollection.GetEnumerator()
        {
            return new VisibilityEnumerator(this);
        }

        private class VisibilityEnumerator : IQuantitiesVisibilityEnumerator
        {
            private readonly QuantitiesVisibilityCollList list;
            private int index = -1;

            public VisibilityEnumerator(QuantitiesVisibilityCollList list)
            {
                this.list = list;
            }

            public QuantitiesVisibility Current
            {
                get { return list[index]; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }

        #endregion IQuantitiesVisibilityList implementation
    }
}
