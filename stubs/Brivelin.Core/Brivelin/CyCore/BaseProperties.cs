// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties : CyDialogData
    {
        /// <summary>Raised when a properties dialog collects its pages; the plug-ins add theirs.</summary>
        public static event AddDialogPagesEventHandler AddingDialogPages;

        private readonly PropertiesMaterials materials = new PropertiesMaterials();

        public BaseProperties()
        {
        }

        public BaseProperties(Type objectType)
        {
            BaseObjectType = objectType;
        }

        public string ObjectName { get; set; }

        /// <summary>The type of object these properties are for.</summary>
        public Type BaseObjectType { get; set; }

        /// <summary>The materials the object is drawn with.</summary>
        public PropertiesMaterials Materials
        {
            get { return materials; }
        }

        /// <summary>What the properties belong to (a document, a building ...).</summary>
        [NonSerialized] private object parent;

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>A copy of the properties (the same values).</summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>Copies the values of every field into properties of the same type.</summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null || !GetType().IsInstanceOfType(destination))
                return;
            for (Type type = GetType(); type != typeof(CyDialogData); type = type.BaseType)
            {
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly)
                        field.SetValue(destination, field.GetValue(this));
                }
            }
        }

        /// <summary>Asks the plug-ins for the pages of a dialog that edits <paramref name="properties"/>.</summary>
        public static void OnAddingDialogPages(object properties, AddDialogPagesEventArgs e)
        {
            if (AddingDialogPages != null)
                AddingDialogPages(properties, e);
        }
    }
}
