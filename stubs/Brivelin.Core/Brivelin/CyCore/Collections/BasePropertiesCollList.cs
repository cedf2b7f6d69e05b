// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore.Collections
{
    /// <summary>The properties a list dialog shows, one page each.</summary>
    public class BasePropertiesCollList : List<BaseProperties>
    {
        public BasePropertiesCollList()
        {
        }

        /// <summary>A list for the properties of an owner (or none), with room for the given number.</summary>
        public BasePropertiesCollList(object owner, int capacity) : base(capacity)
        {
            Owner = owner;
        }

        public object Owner { get; }

        /// <summary>The first properties object that is of <paramref name="type"/>, or null.</summary>
        public BaseProperties GetTypedObject(Type type)
        {
            foreach (BaseProperties properties in this)
            	if (type.IsInstanceOfType(properties))
            		return properties;
            return null;
        }
    }
}
