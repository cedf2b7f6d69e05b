// Stand-in for the program's missing core framework.
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Text
{
    /// <summary>A text that belongs to another object (a label, a dimension's figure ...).</summary>
    [Serializable]
    public class BChildText : BaseObject
    {
        [NonSerialized] private BaseObject m_parentObject;

        public BChildText(Document document, BaseObject parent) : base(document)
        {
            m_parentObject = parent;
        }

        public BChildText(Document document, BaseObject parent, IView view, TextProperties properties, bool viewSpecific, Type objectType, int objectSubType)
            : this(document, parent)
        {
        }

        public BChildText(BChildText source) : base(source)
        {
            m_parentObject = source.m_parentObject;
        }

        protected BChildText(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The object the text belongs to.</summary>
        public new BaseObject Parent
        {
            get { return m_parentObject; }
            set { m_parentObject = value; }
        }

        public override bool IsViewSpecific
        {
            get { return true; }
        }

    }
}
