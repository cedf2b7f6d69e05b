// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
    /// <summary>A named category of object types (with their display names).</summary>
    public class BaseObjectCategory
    {
        private readonly Dictionary<Type, string> baseObjectTypes = new Dictionary<Type, string>();

        public BaseObjectCategory(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Dictionary<Type, string> BaseObjectTypes
        {
            get { return baseObjectTypes; }
        }
    }
}
