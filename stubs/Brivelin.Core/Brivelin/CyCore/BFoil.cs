// Stand-in for the program's missing core framework.
using Brivelin.CyAEC.Elements;
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>A foil (layer): the elements inserted into it are its children.</summary>
    [Serializable]
    public class BFoil : BaseObject
    {
        private bool m_isSelectable = true;
        private bool m_isVisible = true;

        public BFoil()
        {
        }

        public BFoil(Document document, string name) : base(document)
        {
            Name = name;
        }

        public BFoil(BFoil source) : base(source)
        {
            m_isSelectable = source.m_isSelectable;
            m_isVisible = source.m_isVisible;
        }

        protected BFoil(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_isSelectable = info.GetBoolean("IsSelectable");
            m_isVisible = info.GetBoolean("IsVisible");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("IsSelectable", m_isSelectable);
            info.AddValue("IsVisible", m_isVisible);
        }

        public bool IsSelectable
        {
            get { return m_isSelectable; }
            set { m_isSelectable = value; }
        }

        public bool IsVisible
        {
            get { return m_isVisible; }
            set { m_isVisible = value; }
        }

		public virtual dynamic WorkingPlane { get; set; }

		public virtual void RemoveBaseObject(AECElement child)
		{
		}

		public virtual void AddBaseObject(AECElement child)
		{
		}
	}
}
