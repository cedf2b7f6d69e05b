// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>A list of object types.</summary>
    [Serializable]
    public class TypeList : List<Type>
    {
        public TypeList()
        {
        }

        public TypeList(int capacity) : base(capacity)
        {
        }

        public TypeList(IEnumerable<Type> source) : base(source)
        {
        }
    }
}
