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

        public virtual dynamic OnThicknessChanged { get; set; }

        public virtual dynamic Level { get; set; }

        public virtual dynamic Thickness { get; set; }

        public virtual dynamic UseMaterialFillProps { get; set; }

        public virtual dynamic LineProps { get; set; }

        public virtual dynamic TextureTransform { get; set; }
    }
}
