// Stand-in for the program's missing core framework (the settings dialogs' storage in the user's configuration).
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Brivelin.CyUtil;
using Brivelin.CyUtil.Configuration;

namespace Brivelin.CyCore.Settings
{
    /// <summary>
    /// Keeps settings objects in a category of the user's configuration (UserConfig.xml): each public
    /// value that can be set is an option, each nested settings object a sub-category of its name.
    /// </summary>
    internal static class SettingsConfig
    {
        /// <summary>Reads the values kept under the category's name into the settings.</summary>
        public static void Read(object settings, string categoryName)
        {
            Read(settings, GlobalConfig.UserConfig.Categories[categoryName, false]);
        }

        /// <summary>Writes the settings' values under the category's name and saves the user's configuration.</summary>
        public static void Write(object settings, string categoryName)
        {
            Write(settings, GlobalConfig.UserConfig.Categories[categoryName, true]);
            GlobalConfig.UserConfig.PersistChanges();
        }

        /// <summary>Lets the property grid open the nested settings of the settings.</summary>
        public static void MakeExpandable(object settings)
        {
            foreach (PropertyInfo property in Properties(settings))
            {
                object value = property.GetValue(settings, null);
                if (IsNested(property, value))
                {
                    TypeDescriptor.AddAttributes(value.GetType(), new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                    MakeExpandable(value);
                }
            }
        }

        private static void Read(object settings, CyConfigCategory category)
        {
            if (category == null)
                return;
            foreach (PropertyInfo property in Properties(settings))
            {
                object value = property.GetValue(settings, null);
                CyConfigOption option = category.Options[property.Name];
                if (IsValue(property) && option != null && option.Value != null)
                {
                    Type type = property.PropertyType;
                    property.SetValue(settings, type.IsInstanceOfType(option.Value) ? option.Value : Convert.ChangeType(option.Value, type), null);
                }
                else if (IsNested(property, value))
                {
                    Read(value, category.FindCategory(property.Name));
                }
            }
        }

        private static void Write(object settings, CyConfigCategory category)
        {
            foreach (PropertyInfo property in Properties(settings))
            {
                object value = property.GetValue(settings, null);
                if (IsValue(property))
                    category.SetValue(property.Name, value);
                else if (IsNested(property, value))
                    Write(value, category.Categories[property.Name, true]);
            }
        }

        /// <summary>The public properties that the property grid shows.</summary>
        private static PropertyInfo[] Properties(object settings)
        {
            return Array.FindAll(settings.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public),
                                 p => p.GetIndexParameters().Length == 0 && p.CanRead
                                      && Array.TrueForAll(p.GetCustomAttributes(typeof(BrowsableAttribute), true), a => ((BrowsableAttribute)a).Browsable));
        }

        /// <summary>A value the grid edits: settable, a plain value or a text.</summary>
        private static bool IsValue(PropertyInfo property)
        {
            return property.GetSetMethod() != null && (property.PropertyType.IsValueType || property.PropertyType == typeof(string));
        }

        /// <summary>Nested settings: an object of the core's own classes that is no list.</summary>
        private static bool IsNested(PropertyInfo property, object value)
        {
            return value != null && !(value is IEnumerable) && !property.PropertyType.IsValueType
                   && value.GetType().Assembly == typeof(SettingsConfig).Assembly;
        }
    }
}
