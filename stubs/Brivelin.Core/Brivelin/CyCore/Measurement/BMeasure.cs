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

        /// <summary>Puts the dimension lines into the dimension's foil.</summary>
        public virtual void InsertLines(Document.UndoMode undoMode)
        {
            if (Document != null && Foil != null)
                Document.Insert(m_lines.ConvertAll(l => (IBaseObject)l), Foil, undoMode);
        }

        /// <summary>Takes the dimension lines out of the document.</summary>
        public virtual void RemoveLines(Document.UndoMode undoMode)
        {
            if (Document != null)
                Document.Remove(new Collections.BaseObjectCollList(m_lines), undoMode);
        }

        /// <summary>Builds the dimension lines anew for the view (all views for none): the stand-in draws no dimension lines, so there are none.</summary>
        public virtual void CreateLines(IView view)
        {
            m_lines.Clear();
        }
    }
}
