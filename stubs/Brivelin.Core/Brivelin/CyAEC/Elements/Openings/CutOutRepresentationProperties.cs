// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Openings
{
    /// <summary>How a cut-out is drawn in the plan.</summary>
    [Serializable]
    public class CutOutRepresentationProperties : AECProperties
    {
        public CutOutRepresentationProperties() : base(typeof(BaseCutOut), 0)
        {
        }

        public CutOutRepresentationProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        /// <summary>In which views the cut-out is drawn.</summary>
        public virtual OpeningRepresentationType RepresentationType { get; set; }
    }
}
