// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>The categories of the object types registered with the application.</summary>
    public class Categories
    {
        private readonly List<CyAEC.BaseObjectCategory> categories = new List<CyAEC.BaseObjectCategory>();

        public void Add(CyAEC.BaseObjectCategory category)
        {
            categories.Add(category);
        }

        public void Clear()
        {
            categories.Clear();
        }

        /// <summary>The category of that name; with subCategories also those below a parent, else only the top ones.</summary>
        public CyAEC.BaseObjectCategory FindCategoryByName(string name, bool subCategories)
        {
            return categories.Find(c => c.Name == name && (subCategories || c.Parent == null));
        }

        /// <summary>The display name an object type is registered with, or null when it is not registered.</summary>
        public string FindBaseObjectTypeName(System.Type objectType)
        {
            foreach (ObjectTypeRegistration registration in Application.BaseObjectTypes)
                if (registration.ObjectType == objectType)
                    return registration.TypeName;
            return null;
        }

        /// <summary>A list of all registered object types.</summary>
        public TypeList CreateTypeList()
        {
            TypeList list = new TypeList();
            foreach (ObjectTypeRegistration registration in Application.BaseObjectTypes)
                list.Add(registration.ObjectType);
            return list;
        }
    }
}
