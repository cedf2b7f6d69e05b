// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>A foil with a dressing of its own (the terrain's).</summary>
    [Serializable]
    public class BDressedFoil : BFoil
    {
        public BDressedFoil(Document document, string name) : base(document, name)
        {
        }

        protected BDressedFoil(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
