// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>A dimension: its dimension lines and figures.</summary>
    [Serializable]
    public class BMeasure : BaseObject
    {
        [NonSerialized] private List<BMeasureLine> m_lines = new List<BMeasureLine>();

        public BMeasure(Document document) : base(document)
        {
        }

        protected BMeasure(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_lines = new List<BMeasureLine>();
        }

        public List<BMeasureLine> Lines
        {
            get { return m_lines; }
        }

        public override bool IsViewSpecific
        {
            get { return true; }
        }

        public virtual dynamic InsertLines(params object[] args)
        {
            return null;
        }

        public virtual dynamic RemoveLines(params object[] args)
        {
            return null;
        }

        public virtual dynamic CreateLines(params object[] args)
        {
            return null;
        }
    }
}
