// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Ceiling
{
    /// <summary>The properties of a ceiling.</summary>
    public class BaseCeilingProperties : AECProperties
    {
        public BaseCeilingProperties() : base(typeof(BaseCeiling), 0)
        {
        }

        public BaseCeilingProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }
    }
}
