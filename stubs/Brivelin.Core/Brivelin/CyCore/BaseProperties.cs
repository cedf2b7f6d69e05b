// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties
    {
        public BaseProperties()
        {
        }

        /// <summary>Default properties of an object type and sub type (registered with the application).</summary>
        public BaseProperties(Type objectType, int objectSubType)
        {
            ObjectType = objectType;
            ObjectSubType = objectSubType;
        }

        public BaseProperties(Type objectType) : this(objectType, 0)
        {
        }

        public Type ObjectType { get; }

        private readonly PropertiesMaterials materials = new PropertiesMaterials();

        /// <summary>The materials the object is drawn with.</summary>
        public PropertiesMaterials Materials
        {
            get { return materials; }
        }

        /// <summary>A copy of the properties (the same values).</summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>Raised when a properties dialog is built for properties: plug-ins add their pages for them.</summary>
        public static event AddDialogPagesEventHandler AddingDialogPages;

        /// <summary>Asks the plug-ins for the pages of these properties.</summary>
        public void AddDialogPages(AddDialogPagesEventArgs args)
        {
            AddingDialogPages?.Invoke(this, args);
        }

        public int ObjectSubType { get; }

        public string ObjectName { get; set; }

        /// <summary>What the properties belong to (a document, a building ...).</summary>
        [NonSerialized] private object parent;

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }
    }
}
