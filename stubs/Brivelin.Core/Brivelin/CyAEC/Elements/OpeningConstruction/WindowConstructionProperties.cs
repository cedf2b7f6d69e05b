// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The properties of a window built from a construction.</summary>
    public class WindowConstructionProperties : AECProperties
    {
    public WindowConstructionProperties() : base(typeof(BaseWindowConstruction), 0)
        {
        }

        public WindowConstructionProperties(Type objectType, int objectSubType) : base(objectType, objectSubType)
        {
        }

        public virtual dynamic Width { get; set; }

        public virtual dynamic Height { get; set; }

        public virtual dynamic ParapetHeight { get; set; }

        public virtual dynamic ConstructionFile { get; set; }

        public virtual dynamic Construction { get; set; }

        public virtual dynamic LoadConstructionFile(params object[] args)
        {
            return null;
        }
    }
}
