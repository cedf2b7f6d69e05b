// Stand-in for the program's missing core framework.
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Base of every object of a document's model. Objects are written to and read from document files
    /// through their serialisation (GetObjectData and the serialisation constructor).
    /// </summary>
    [Serializable]
    public class BaseObject : IBaseObject, ISerializable, ICloneable, IDeserializationCallback
    {
        [NonSerialized] private Document m_document;
        [NonSerialized] private IBaseObject m_parent;
        [NonSerialized] private IBaseObject[] m_deserializedChildren;
        private Guid m_objectGuid = Guid.NewGuid();
        private string m_name;
        private BaseObjectList m_baseObjectList;

        public BaseObject()
        {
            m_baseObjectList = new BaseObjectList(this);
        }

        public BaseObject(Document document) : this()
        {
            m_document = document;
        }

        /// <summary>Copy: the same values and copies of the children, under a new id.</summary>
        public BaseObject(BaseObject source) : this(source.Document)
        {
            m_name = source.m_name;
            foreach (IBaseObject child in source.BaseObjectList)
            {
                var clone = child is ICloneable ? ((ICloneable)child).Clone() as IBaseObject : null;
                if (clone != null)
                {
                    m_baseObjectList.Add(clone);
                }
            }
        }

        protected BaseObject(SerializationInfo info, StreamingContext context)
        {
            m_objectGuid = (Guid)info.GetValue("ObjectGuid", typeof(Guid));
            m_name = info.GetString("Name");
            m_baseObjectList = new BaseObjectList(this);
            // The children are complete only when the whole graph is read: they join the list then.
            m_deserializedChildren = (IBaseObject[])info.GetValue("Children", typeof(IBaseObject[]));
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (m_deserializedChildren == null)
            {
                return;
            }
            foreach (IBaseObject child in m_deserializedChildren)
            {
                m_baseObjectList.Add(child);
            }
            m_deserializedChildren = null;
            OnDeserializationFinished();
        }

        /// <summary>Called when the object and its children are read.</summary>
        protected virtual void OnDeserializationFinished()
        {
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ObjectGuid", m_objectGuid);
            info.AddValue("Name", m_name);
            info.AddValue("Children", m_baseObjectList.ToArray());
        }

        public Guid ObjectGuid
        {
            get { return m_objectGuid; }
            set { m_objectGuid = value; }
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>The document; setting it hands it down to the children.</summary>
        public Document Document
        {
            get { return m_document; }
            set
            {
                m_document = value;
                foreach (IBaseObject child in m_baseObjectList)
                {
                    child.Document = value;
                    child.Parent = this;
                }
            }
        }

        public IBaseObject Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>Takes <paramref name="child"/> out of this object's children.</summary>
        public virtual void RemoveChildElement(IBaseObject child, bool createUndo)
        {
            if (child != null && child.Parent == this)
                child.Parent = null;
        }

        /// <summary>The foil the object lies in, or null.</summary>
        public BFoil Foil
        {
            get { return m_parent as BFoil; }
        }

        /// <summary>Whether the object belongs to one view only, not to the model.</summary>
        public virtual bool IsViewSpecific { get; set; }

        /// <summary>Whether the object allows the change.</summary>
        public virtual bool IsMutableBy(Modifications modification)
        {
            return true;
        }

        public BaseObjectList BaseObjectList
        {
            get { return m_baseObjectList; }
        }

        /// <summary>The order in which views draw the object (higher on top).</summary>
        public int DrawingPriority { get; set; }

        /// <summary>Shows the object's properties.</summary>
        public virtual System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            using (var dialog = new PropertiesDialog(this, ToString()))
            {
                return dialog.ShowDialog(owner);
            }
        }

        /// <summary>A copy under new ids (used by copy and paste).</summary>
        public virtual object Clone()
        {
            var clone = (BaseObject)CloneUndo();
            clone.RenewGuids();
            return clone;
        }

        /// <summary>A copy with the same ids, kept by the undo manager to restore this object's state.</summary>
        public virtual object CloneUndo()
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, this);
                stream.Position = 0;
                var clone = (BaseObject)formatter.Deserialize(stream);
                clone.Document = m_document;
                return clone;
            }
        }

        private void RenewGuids()
        {
            m_objectGuid = Guid.NewGuid();
            foreach (IBaseObject child in m_baseObjectList)
            {
                var baseObject = child as BaseObject;
                if (baseObject != null)
                {
                    baseObject.RenewGuids();
                }
            }
        }

        /// <summary>Transforms the object's geometry; the base transforms its children.</summary>
        public virtual void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            if (createUndoEntry && m_document != null)
            {
                m_document.DocUndoManager.AddElement(this);
            }
            foreach (IBaseObject child in m_baseObjectList)
            {
                var baseObject = child as BaseObject;
                if (baseObject != null)
                {
                    baseObject.Transform(matrix, false);
                }
            }
        }

        public override string ToString()
        {
            return m_name ?? GetType().Name;
        }

		/// <summary>The object's properties objects.</summary>
		public virtual Brivelin.CyCore.Collections.BasePropertiesCollList Properties { get; set; } = new Brivelin.CyCore.Collections.BasePropertiesCollList();
	}
}
