// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>A line of a dimension.</summary>
    [Serializable]
    public class BMeasureLine : BaseObject
    {
        public BMeasureLine(Document document) : base(document)
        {
        }

        protected BMeasureLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Makes the dimension the line's parent.</summary>
        public void SetParent(BMeasure measure)
        {
            Parent = measure;
        }

        public override bool IsViewSpecific
        {
            get { return true; }
        }
    }
}
