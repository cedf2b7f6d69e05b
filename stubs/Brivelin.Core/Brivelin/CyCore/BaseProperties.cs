// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Base;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using System.Reflection;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties : CyDialogData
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

        public Type ObjectType { get; }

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

        public override void CopyValuesTo(CyDialogData destination)
        {
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Properties are stored field by field, as plain serializable objects are: the data of
        /// every derived class goes along without a constructor of its own (see <see cref="FieldData"/>).
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MemberInfo[] members = FormatterServices.GetSerializableMembers(GetType(), context);
            info.SetType(typeof(FieldData));
            info.AddValue("Type", GetType().AssemblyQualifiedName);
            info.AddValue("Values", FormatterServices.GetObjectData(this, members));
        }

        /// <summary>What properties are stored as; read back, it turns into the properties object it was written from.</summary>
        [Serializable]
        private sealed class FieldData : ISerializable, IObjectReference
        {
            private readonly Type type;
            private readonly object[] values;

            private FieldData(SerializationInfo info, StreamingContext context)
            {
                type = Type.GetType(info.GetString("Type"), true);
                values = (object[])info.GetValue("Values", typeof(object[]));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                throw new NotSupportedException();
            }

            public object GetRealObject(StreamingContext context)
            {
                object properties = FormatterServices.GetUninitializedObject(type);
                FormatterServices.PopulateObjectMembers(properties, FormatterServices.GetSerializableMembers(type, context), values);
                return properties;
            }
        }
    }
}
