// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>A group of elements made by "group"; its members are its children.</summary>
    [Serializable]
    public class BGroup : BaseObject
    {
        public BGroup()
        {
        }

        public BGroup(Document document) : base(document)
        {
        }

        public BGroup(BGroup source) : base(source)
        {
        }

        /// <summary>Adds an object to the group.</summary>
        public virtual void AddBaseObject(BaseObject child)
        {
            child.Document = Document;
            BaseObjectList.Add(child);
        }

        protected BGroup(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
