// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Foundation
{
    /// <summary>The properties of a foundation of one type.</summary>
    public class BaseFoundationProperties : AECProperties
    {
        public BaseFoundationProperties(FoundationType type, bool readDefaults) : base(typeof(BaseFoundation), (int)type)
        {
            FoundationType = type;
        }

        public FoundationType FoundationType { get; set; }

        /// <summary>Whether the foundation narrows to the top (a cone or frustum).</summary>
        public bool IsConus { get; set; }

        /// <summary>Sets the foundation's type and shape.</summary>
        public void InitType(FoundationType type, bool isConus)
        {
            FoundationType = type;
            IsConus = isConus;
        }

        public virtual dynamic GetTypeName(params object[] args)
        {
            return null;
        }

        public virtual dynamic OnThicknessChanged { get; set; }

        public virtual dynamic LineProps { get; set; }

        public virtual dynamic TextureTransform { get; set; }

        public virtual dynamic Level { get; set; }

        /// <summary>The foundation's thickness.</summary>
        public virtual double Thickness { get; set; }
    }
}
