// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Text;

namespace Brivelin.CyCore.Sections
{
    /// <summary>The label of a section line.</summary>
    [Serializable]
    public class BSectionText : BChildText
    {
        public BSectionText(Document document, BaseObject parent) : base(document, parent)
        {
        }

        protected BSectionText(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
