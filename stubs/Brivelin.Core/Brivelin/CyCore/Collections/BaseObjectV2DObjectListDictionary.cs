// Stand-in for the program's missing core framework.
using System.Collections;
using System.Collections.Generic;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The 2D objects a view made of each base object: looked up by the object, enumerated as pairs.</summary>
    public class BaseObjectV2DObjectListDictionary : IEnumerable<BaseObjectV2DObjectListPair>
    {
        private readonly List<BaseObjectV2DObjectListPair> m_pairs = new List<BaseObjectV2DObjectListPair>();

        public int Count
        {
            get { return m_pairs.Count; }
        }

        /// <summary>The 2D objects of the object; a missing object throws, as a dictionary does.</summary>
        public V2DObjectList this[BaseObject key]
        {
            get
            {
                BaseObjectV2DObjectListPair pair = m_pairs.Find(p => p.Key == key);
                if (pair == null)
                    throw new KeyNotFoundException();
                return (V2DObjectList)pair.Value;
            }
            set
            {
                m_pairs.RemoveAll(p => p.Key == key);
                Add(new BaseObjectV2DObjectListPair(key, value));
            }
        }

        public void Add(BaseObjectV2DObjectListPair pair)
        {
            m_pairs.Add(pair);
        }

        public void AddRange(IEnumerable<BaseObjectV2DObjectListPair> pairs)
        {
            m_pairs.AddRange(pairs);
        }

        /// <summary>Takes out the object's 2D objects.</summary>
        public void Remove(BaseObject key)
        {
            m_pairs.RemoveAll(p => p.Key == key);
        }

        public void Clear()
        {
            m_pairs.Clear();
        }

        public IEnumerator<BaseObjectV2DObjectListPair> GetEnumerator()
        {
            return m_pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
