// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The properties a list dialog shows, one page each.</summary>
    public class BasePropertiesCollList : List<BaseProperties>
    {
        public BasePropertiesCollList()
        {
        }

        public BasePropertiesCollList(IEnumerable<BaseProperties> properties) : base(properties)
        {
        }

        /// <summary>The first properties for objects of that type; null when there are none.</summary>
        public BaseProperties FindBaseProperties(System.Type objectType)
        {
            return FindBaseProperties(objectType, 0);
        }

        /// <summary>The properties for objects of that type with that index among them; null when there are none.</summary>
        public BaseProperties FindBaseProperties(System.Type objectType, int index)
        {
            List<BaseProperties> found = FindAll(p => p.BaseObjectType == objectType);
            return index >= 0 && index < found.Count ? found[index] : null;
        }

        /// <summary>A list for the properties of an owner (or none), with room for the given number.</summary>
        public BasePropertiesCollList(object owner, int capacity) : base(capacity)
        {
            Owner = owner;
        }

        public object Owner { get; }
    }
}
