// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Floor
{
    /// <summary>The properties of a floor.</summary>
    public class BaseFloorProperties : AECProperties
    {
        public BaseFloorProperties() : base(typeof(BaseFloor), 0)
        {
        }

        public BaseFloorProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
