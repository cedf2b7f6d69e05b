// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>The categories of the object types registered with the application.</summary>
    public class Categories
    {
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
