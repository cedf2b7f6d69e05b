using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements;

namespace DortaRo.Elements.Edit
{
    /// <summary>
    /// Properties of a trim cut of bars on one or two planes: the gap left at the cut.
    /// </summary>
    [Serializable()]
    public class TrimCutProperties : AECProperties
    {
        public TrimCutProperties(Type baseObjectType, int subType) : base(baseObjectType, subType)
        {
        }

        public TrimCutProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Gap between the cut bar and the plane it is trimmed on.
        /// </summary>
        public double Gap { get; set; }
    }
}
