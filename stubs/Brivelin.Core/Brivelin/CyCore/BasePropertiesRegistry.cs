// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>Looks up the default properties registered for an object type (Application.BaseProps).</summary>
    public class BasePropertiesRegistry
    {
        /// <summary>The registered properties of the type and sub type, or null.</summary>
        public BaseProperties FindBaseProperties(Type objectType, int subType)
        {
            foreach (object registered in Application.BasePropertiesObjects)
            {
                BaseProperties properties = registered as BaseProperties;
                if (properties != null && properties.ObjectType == objectType && properties.ObjectSubType == subType)
                    return properties;
            }
            return null;
        }

        /// <summary>The registered properties of the type and sub type that are of <paramref name="propertiesType"/>, or null.</summary>
        public BaseProperties FindBaseProperties(Type objectType, int subType, Type propertiesType)
        {
            foreach (object registered in Application.BasePropertiesObjects)
            {
                BaseProperties properties = registered as BaseProperties;
                if (properties != null && properties.ObjectType == objectType && properties.ObjectSubType == subType && propertiesType.IsInstanceOfType(properties))
                    return properties;
            }
            return null;
        }

        /// <summary>All properties registered for the type and sub type (a new list of the registered objects).</summary>
        public Collections.BasePropertiesCollList FindBasePropertiesList(Type objectType, int subType)
        {
            var list = new Collections.BasePropertiesCollList();
            foreach (object registered in Application.BasePropertiesObjects)
            {
                BaseProperties properties = registered as BaseProperties;
                if (properties != null && properties.ObjectType == objectType && properties.ObjectSubType == subType)
                    list.Add(properties);
            }
            return list;
        }

        public Collections.BasePropertiesCollList FindBasePropertiesList(Type objectType)
        {
            return FindBasePropertiesList(objectType, 0);
        }

        public BaseProperties FindBaseProperties(Type objectType)
        {
            return FindBaseProperties(objectType, 0);
        }

        /// <summary>All registered properties, as a list.</summary>
        public static implicit operator BasePropertiesCollList(BasePropertiesRegistry registry)
        {
            BasePropertiesCollList list = new BasePropertiesCollList();
            foreach (object registered in Application.BasePropertiesObjects)
            {
                BaseProperties properties = registered as BaseProperties;
                if (properties != null)
                    list.Add(properties);
            }
            return list;
        }
    }
}
