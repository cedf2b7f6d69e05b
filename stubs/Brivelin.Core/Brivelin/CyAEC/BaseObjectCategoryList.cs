// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyAEC
{
    public class BaseObjectCategoryList : List<BaseObjectCategory>
    {
        /// <summary>The category of that name; a new one is added when there is none and create is set, else null.</summary>
        public BaseObjectCategory FindCategoryByName(string name, bool create)
        {
            BaseObjectCategory category = Find(c => c.Name == name);
            if (category == null && create)
            {
                category = new BaseObjectCategory(name);
                Add(category);
            }
            return category;
        }

        public void AddCategory(BaseObjectCategory category)
        {
            if (!Contains(category))
                Add(category);
        }
    }
}
