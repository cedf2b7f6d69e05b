// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
    /// <summary>A named category of object types (with their display names).</summary>
    public class BaseObjectCategory
    {
        private readonly BaseObjectTypeNames baseObjectTypes = new BaseObjectTypeNames();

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

        public BaseObjectTypeNames BaseObjectTypes
        {
            get { return baseObjectTypes; }
        }

        /// <summary>The object types and their display names; adding a type again renames it (plug-ins register once per start).</summary>
        public class BaseObjectTypeNames : Dictionary<Type, string>
        {
            public new void Add(Type type, string name)
            {
                this[type] = name;
            }
        }
    }
}
