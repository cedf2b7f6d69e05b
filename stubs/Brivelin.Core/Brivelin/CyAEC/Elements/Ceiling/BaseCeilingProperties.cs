// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Ceiling
{
    /// <summary>The properties of a ceiling.</summary>
    public class BaseCeilingProperties : AECProperties
    {
        public BaseCeilingProperties(bool readDefaults) : this(typeof(BaseCeiling), readDefaults)
        {
        }

        public BaseCeilingProperties(Type objectType, bool readDefaults) : base(objectType, 0)
        {
        }

        public BaseCeilingProperties() : base(typeof(BaseCeiling), 0)
        {
        }

        public BaseCeilingProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual dynamic LineProps { get; set; }

        public virtual dynamic TextureTransform { get; set; }

        public virtual double Level { get; set; }

        /// <summary>The ceiling's thickness (its top lies at the story's height).</summary>
        public virtual double Thickness { get; set; }

        public virtual dynamic OnThicknessChanged { get; set; }

        public virtual dynamic UseMaterialFillProps { get; set; }
    }
}
