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
    public class BaseObject : IBaseObject, ISerializable, ICloneable
    {
        [NonSerialized] private Document m_document;
        [NonSerialized] private IBaseObject m_parent;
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
            var children = (IBaseObject[])info.GetValue("Children", typeof(IBaseObject[]));
            foreach (IBaseObject child in children)
            {
                m_baseObjectList.Add(child);
            }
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

        public BaseObjectList BaseObjectList
        {
            get { return m_baseObjectList; }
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

		public virtual List<BaseProperties> Properties { get; set; }
	}
}
