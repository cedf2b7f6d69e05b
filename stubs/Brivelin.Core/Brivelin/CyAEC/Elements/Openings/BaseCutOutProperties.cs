// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a cut-out: its size and its height above the floor, as a door's or window's.</summary>
    [Serializable]
    public class BaseCutOutProperties : OpeningObjectProperties
    {
        /// <summary>A cut-out 1 m by 1 m until it is given its size.</summary>
        public BaseCutOutProperties() : base(typeof(BaseCutOut), 0)
        {
            Width = Height = 1.0;
        }

        public BaseCutOutProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
