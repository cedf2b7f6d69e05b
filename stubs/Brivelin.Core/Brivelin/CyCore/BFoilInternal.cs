// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
    /// <summary>A foil the program keeps for itself (viewpoints and other view data), not shown in the foil lists.</summary>
    [Serializable]
    public class BFoilInternal : BFoil
    {
        public BFoilInternal(Document document, string name) : base(document, name)
        {
        }

        protected BFoilInternal(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
