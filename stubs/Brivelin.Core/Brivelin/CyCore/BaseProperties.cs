// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
    /// <summary>Base of an object's properties, as the property dialogs show them.</summary>
    [Serializable]
    public class BaseProperties : CyDialogData, IBaseObjectProperties
    {
        /// <summary>The sub-types properties are registered under for an object type.</summary>
        public enum AppProperties
        {
            /// <summary>The object type's general properties.</summary>
            genericProperties = 0,
        }

        public BaseProperties()
        {
        }

        /// <summary>Properties of objects of the given type.</summary>
        public BaseProperties(Type objectType) : this(objectType, 0)
        {
        }

        public BaseProperties(Type objectType, int objectSubType)
        {
            this.objectType = objectType;
            ObjectSubType = objectSubType;
        }

        /// <summary>Properties of objects of the given type, whose pages dock at the location.</summary>
        public BaseProperties(Type objectType, DockLocation dockLocation) : this(objectType)
        {
        }

        /// <summary>Called once the document the properties were read with is complete: they find the objects they name.</summary>
        public virtual void OnReconstructReferences()
        {
        }

        /// <summary>Called when the properties have been read.</summary>
        public virtual void OnDeserializationFinished()
        {
        }

        public BaseProperties(BaseProperties source) : base(source)
        {
            objectName = source.objectName;
            objectType = source.objectType;
            ObjectSubType = source.ObjectSubType;
        }

        protected BaseProperties(SerializationInfo info, StreamingContext context)
        {
            objectName = info.GetString("ObjectName");
        }

        [NonSerialized] private Type objectType;

        /// <summary>The type of the objects these properties belong to.</summary>
        public Type ObjectType
        {
            get { return objectType; }
        }

        private readonly PropertiesMaterials materials = new PropertiesMaterials();

        /// <summary>The materials the object is drawn with.</summary>
        public PropertiesMaterials Materials
        {
            get { return materials; }
        }

        /// <summary>A copy of the properties (the same values).</summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>Raised when a properties dialog is built for properties: plug-ins add their pages for them.</summary>
        public static event AddDialogPagesEventHandler AddingDialogPages;

        /// <summary>A fresh start of the core has no page handlers: the plug-ins' Initialize adds theirs.</summary>
        internal static void ForgetPageHandlers()
        {
            AddingDialogPages = null;
        }

        /// <summary>
        /// Asks the plug-ins for the pages of these properties, in the order they subscribed; a plug-in that found no
        /// pages to hang its own under (it added none to an empty dialog) is asked again once the others have added theirs.
        /// A plug-in that subscribed again (when the core was started again) is asked once.
        /// </summary>
        public void AddDialogPages(AddDialogPagesEventArgs args)
        {
            if (AddingDialogPages == null)
                return;
            var waiting = new List<AddDialogPagesEventHandler>();
            foreach (AddDialogPagesEventHandler handler in System.Linq.Enumerable.Distinct(AddingDialogPages.GetInvocationList()))
            {
                int before = PageCount(args);
                handler(this, args);
                if (before == 0 && PageCount(args) == 0)
                    waiting.Add(handler);
            }
            if (PageCount(args) > 0)
                foreach (AddDialogPagesEventHandler handler in waiting)
                    handler(this, args);
        }

        /// <summary>The pages of the dialog and under the page that new pages go under.</summary>
        private static int PageCount(AddDialogPagesEventArgs args)
        {
            return (args.PageDialog == null ? 0 : PageCount(args.PageContainer.PageNodes)) + (args.ParentPageNode == null ? 0 : PageCount(args.ParentPageNode.PageNodes));
        }

        private static int PageCount(CyPageNodeCollection nodes)
        {
            int count = nodes.Count;
            foreach (CyPageNode node in nodes)
                count += PageCount(node.PageNodes);
            return count;
        }

        public int ObjectSubType { get; private set; }

        /// <summary>The sub type of the objects the properties are made for (the name the plug-ins read it by).</summary>
        public int BaseObjectSubType
        {
            get { return ObjectSubType; }
        }

        /// <summary>The sub type (the name the properties of the plug-ins read it by).</summary>
        protected int subType
        {
            get { return ObjectSubType; }
        }

        protected string objectName;

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>What the properties belong to (a document, a building ...).</summary>
        [NonSerialized] private object parent;

        public override object Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ObjectName", ObjectName);
            // Properties are written field by field: their classes' constructors that read them read only some of their values.
            MemberInfo[] members = FormatterServices.GetSerializableMembers(GetType());
            info.SetType(typeof(FieldSerializedProperties));
            info.AddValue("Type", GetType());
            info.AddValue("Values", FormatterServices.GetObjectData(this, members));
        }

        /// <summary>Reads properties written field by field back into an object of their type.</summary>
        [Serializable]
        private sealed class FieldSerializedProperties : ISerializable, IObjectReference, IDeserializationCallback
        {
            private readonly Type type;
            private readonly object[] values;
            private object result;

            private FieldSerializedProperties(SerializationInfo info, StreamingContext context)
            {
                type = (Type)info.GetValue("Type", typeof(Type));
                values = (object[])info.GetValue("Values", typeof(object[]));
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                throw new NotSupportedException();
            }

            public object GetRealObject(StreamingContext context)
            {
                result = result ?? FormatterServices.GetUninitializedObject(type);
                return FormatterServices.PopulateObjectMembers(result, FormatterServices.GetSerializableMembers(type), values);
            }

            /// <summary>Sets the fields again once the whole graph is read: values read after this holder (arrays, lists) are complete only then.</summary>
            public void OnDeserialization(object sender)
            {
                if (result != null)
                {
                    FormatterServices.PopulateObjectMembers(result, FormatterServices.GetSerializableMembers(type), values);
                }
            }
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            BaseProperties target = destination as BaseProperties;
            if (target != null && target != this)
            {
                target.ObjectName = ObjectName;
            }
        }

        private Type baseObjectType;

        /// <summary>The object type the properties are for: the one set, else ObjectType.</summary>
        public virtual Type BaseObjectType

        {
            get { return baseObjectType ?? ObjectType; }
            set { baseObjectType = value; }
        }
    }
}
