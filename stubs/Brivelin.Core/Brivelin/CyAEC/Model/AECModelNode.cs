// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
    /// <summary>A node of the building model (building, story) with a level.</summary>
    [Serializable]
    public abstract class AECModelNode : BaseObject
    {
        protected AECModelNode(Document document) : base(document)
        {
        }

        protected AECModelNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The height of the node's bottom above the project's zero.</summary>
        public abstract override double Level { get; }
    }
}
