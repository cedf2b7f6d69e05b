// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyCore
{
    /// <summary>Lets through objects of the included types (none included: all).</summary>
    public class ObjectTypeFilter
    {
        public List<Type> IncludeTypes { get; } = new List<Type>();

        public bool Matches(IBaseObject obj)
        {
            if (obj == null)
                return false;
            if (IncludeTypes.Count == 0)
                return true;
            foreach (Type type in IncludeTypes)
            {
                if (type.IsInstanceOfType(obj))
                    return true;
            }
            return false;
        }
    }
}
