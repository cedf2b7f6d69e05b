// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC;

namespace Brivelin.CyPlugIn
{
    /// <summary>The host's registrations in the form that takes a category object.</summary>
    public static class PlugInHostExtensions
    {
        /// <summary>Registers the object type under the category (a top category joins the application's categories) and in the category's own list.</summary>
        public static void RegisterBaseObjectType(this IPlugInHost host, BaseObjectCategory category, Type objectType, string typeName, bool visible)
        {
            BaseObjectCategory top = category;
            while (top != null && top.Parent != null)
                top = top.Parent;
            if (top != null)
                Brivelin.CyCore.Application.Categories.CategoryList.AddCategory(top);
            if (category != null)
                category.BaseObjectTypes.Add(objectType, typeName);
            host.RegisterBaseObjectType(category != null ? category.Name : null, objectType, typeName, visible);
        }
    }
}
