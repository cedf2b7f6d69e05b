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
    }
}
