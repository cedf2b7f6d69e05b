// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC;

namespace Brivelin.CyPlugIn
{
    /// <summary>The host's registrations in the form that takes a category object.</summary>
    public static class PlugInHostExtensions
    {
        /// <summary>Registers the object type under the category's name and in the category's own list.</summary>
        public static void RegisterBaseObjectType(this IPlugInHost host, BaseObjectCategory category, Type objectType, string typeName, bool visible)
        {
            if (category != null)
                category.BaseObjectTypes.Add(objectType, typeName);
            host.RegisterBaseObjectType(category != null ? category.Name : null, objectType, typeName, visible);
        }
    }
}
