// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>The categories of the object types registered with the application.</summary>
    public class Categories
    {
        private readonly Brivelin.CyAEC.BaseObjectCategoryList categories = new Brivelin.CyAEC.BaseObjectCategoryList();

        /// <summary>The top categories the plug-ins registered their object types under.</summary>
        public Brivelin.CyAEC.BaseObjectCategoryList CategoryList
        {
            get { return categories; }
        }

        /// <summary>The category of that name at any depth; with create a new top category where there is none, else null.</summary>
        public Brivelin.CyAEC.BaseObjectCategory FindCategoryByName(string name, bool create)
        {
            Brivelin.CyAEC.BaseObjectCategory category = categories.FindCategoryByName(name);
            if (category == null && create)
            {
                category = new Brivelin.CyAEC.BaseObjectCategory(name);
                categories.Add(category);
            }
            return category;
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
