// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore
{
    /// <summary>An object type registered with the application: its category and display name.</summary>
    public class ObjectTypeRegistration
    {
        public ObjectTypeRegistration(string category, Type objectType, string typeName, bool visible)
        {
            Category = category;
            ObjectType = objectType;
            TypeName = typeName;
            Visible = visible;
        }

        public string Category { get; }
        public Type ObjectType { get; }
        public string TypeName { get; }
        public bool Visible { get; }
    }
}
