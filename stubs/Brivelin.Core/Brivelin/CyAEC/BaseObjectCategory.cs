// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
    /// <summary>A named category of object types (with their display names); categories nest under a parent.</summary>
    public class BaseObjectCategory
    {
        private readonly BaseObjectTypeNames baseObjectTypes = new BaseObjectTypeNames();
        private readonly BaseObjectCategoryList subCategories = new BaseObjectCategoryList();

        public BaseObjectCategory(string name)
        {
            Name = name;
        }

        /// <summary>A category under parent (none where parent is null); the flags say how the category is shown.</summary>
        public BaseObjectCategory(BaseObjectCategory parent, string name, bool visible, bool selectable, bool expandable)
            : this(name)
        {
            Parent = parent;
            if (parent != null)
                parent.SubCategories.Add(this);
        }

        public string Name { get; private set; }

        public BaseObjectCategory Parent { get; private set; }

        public BaseObjectCategoryList SubCategories
        {
            get { return subCategories; }
        }

        public BaseObjectTypeNames BaseObjectTypes
        {
            get { return baseObjectTypes; }
        }

        /// <summary>The object types and their display names; adding a type again renames it.</summary>
        public class BaseObjectTypeNames : Dictionary<Type, string>
        {
            public new void Add(Type type, string name)
            {
                this[type] = name;
            }
        }
    }
}
