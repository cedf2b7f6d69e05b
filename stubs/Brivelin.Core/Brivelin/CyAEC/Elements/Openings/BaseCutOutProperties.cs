// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>The properties of a cut-out.</summary>
    [Serializable]
    public class BaseCutOutProperties : AECProperties
    {
        public BaseCutOutProperties() : base(typeof(BaseCutOut), 0)
        {
        }

        public BaseCutOutProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
