// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>A ceiling.</summary>
    [Serializable]
    public class BaseCeiling : BConstructionalElement
    {
        public BaseCeiling()
        {
        }

        public BaseCeiling(Document document) : base(document)
        {
        }

        protected BaseCeiling(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public virtual dynamic Automatic { get; set; }

        public virtual dynamic Thickness { get; set; }

        public virtual dynamic CeilingProps { get; set; }

        public virtual dynamic Contour { get; set; }
    }
}
