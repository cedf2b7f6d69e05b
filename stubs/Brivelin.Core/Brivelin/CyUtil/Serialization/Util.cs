// Stand-in for the program's missing core framework.
using System;
using System.Reflection;
using Brivelin.CyUtil.Attributes;

namespace Brivelin.CyUtil.Serialization
{
    /// <summary>Helpers of serialization.</summary>
    public static class Util
    {
        /// <summary>The class version (ClassVersionAttribute) of the loaded type of that full name; 0 when it has none.</summary>
        public static int GetCurrentClassVersion(string typeFullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeFullName, false);
                if (type != null)
                {
                    ClassVersionAttribute attribute = (ClassVersionAttribute)Attribute.GetCustomAttribute(type, typeof(ClassVersionAttribute));
                    return attribute == null ? 0 : attribute.Version;
                }
            }
            return 0;
        }

        /// <summary>The type's full name with its assembly's short name, which Type.GetType finds again whatever the assembly's version.</summary>
        public static string GetSmartTypeDescription(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }
    }
}
