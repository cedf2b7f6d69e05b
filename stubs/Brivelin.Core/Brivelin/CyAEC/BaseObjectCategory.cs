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

        /// <summary>A category (below its parent, if any), added to the application's categories.</summary>
        public BaseObjectCategory(BaseObjectCategory parent, string name, bool visible, bool selectable, bool editable)
            : this(name)
        {
            Parent = parent;
            CyCore.Application.Categories.Add(this);
        }

        public BaseObjectCategory Parent { get; private set; }

        /// <summary>The names of the sub types of an object type of the category (a sub type is its index).</summary>
        public Dictionary<Type, string[]> BaseObjectSubTypes { get; } = new Dictionary<Type, string[]>();

        public string Name { get; private set; }

        public Dictionary<Type, string> BaseObjectTypes
        {
            get { return baseObjectTypes; }
        }
    }
}
