// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties : CyDialogData
    {
        public BaseProperties()
        {
        }

        /// <summary>Properties of objects of the given type.</summary>
        public BaseProperties(Type objectType)
        {
            ObjectType = objectType;
        }

        public BaseProperties(BaseProperties source) : base(source)
        {
            ObjectName = source.ObjectName;
            ObjectType = source.ObjectType;
        }

        protected BaseProperties(SerializationInfo info, StreamingContext context)
        {
            ObjectName = info.GetString("ObjectName");
        }

        protected string objectName;

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>The type of the objects these properties belong to.</summary>
        [NonSerialized] private Type objectType;

        public Type ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        /// <summary>What the properties belong to (a document, a building ...).</summary>
        [NonSerialized] private object parent;

        public object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ObjectName", ObjectName);
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            BaseProperties target = destination as BaseProperties;
            if (target != null && target != this)
            {
                target.ObjectName = ObjectName;
            }
        }

        public override object Clone()
        {
            return new BaseProperties(this);
        }
    }
}
