// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of an opening (window, door, window construction).</summary>
    public class BaseOpeningProperties : AECProperties
    {
        public BaseOpeningProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual dynamic RabbetType { get; set; }

        public virtual dynamic RabbetLeft { get; set; }

        public virtual dynamic RabbetRight { get; set; }

        public virtual dynamic RabbetTop { get; set; }

        public virtual dynamic RabbetBottom { get; set; }
    }
}
