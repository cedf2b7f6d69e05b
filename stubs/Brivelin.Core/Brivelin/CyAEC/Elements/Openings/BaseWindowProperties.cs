// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a window.</summary>
    [Serializable]
    public class BaseWindowProperties : OpeningObjectProperties
    {
        public BaseWindowProperties() : base(typeof(BaseWindow), 0)
        {
        }

        public BaseWindowProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
