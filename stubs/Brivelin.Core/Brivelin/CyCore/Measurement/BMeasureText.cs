// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Text;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>The figure of a dimension.</summary>
    [Serializable]
    public class BMeasureText : BChildText
    {
        public BMeasureText(Document document, BaseObject parent) : base(document, parent)
        {
        }

        protected BMeasureText(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
