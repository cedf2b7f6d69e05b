// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>A container of foils (of a document or of a story); its children are BFoil objects.</summary>
    [Serializable]
    public class BFoilShell : BFoil
    {
        public BFoilShell()
        {
        }

        public BFoilShell(Document document) : base(document, null)
        {
        }

        protected BFoilShell(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
