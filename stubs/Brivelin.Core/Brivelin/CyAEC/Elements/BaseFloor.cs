// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>The floor area of a room, on the foil the room was drawn on.</summary>
    [Serializable]
    public class BaseFloor : BaseObject
    {
        protected BaseFloor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public BaseFloor(Document document, BRoom room) : base(document)
        {
            Room = room;
        }

        public BRoom Room { get; private set; }

        /// <summary>The floor's properties (its materials ...).</summary>
        public AECProperties FloorProps { get; } = new AECProperties(typeof(BaseFloor), 0);

        /// <summary>The floor's layers: one (a layout made with its layer) until another is set.</summary>
        public Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties Layout { get; set; } = new Brivelin.CyAEC.Elements.Layer.BaseLayoutProperties(typeof(BaseFloor), 0, true);
    }
}
