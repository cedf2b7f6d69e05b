// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Chimney
{
    /// <summary>The properties of a chimney.</summary>
    public class BaseChimneyProperties : AECProperties
    {
        public BaseChimneyProperties(bool readDefaults) : base(typeof(BaseChimney), 0)
        {
        }

        public BaseChimneyProperties() : this(false)
        {
        }

        public virtual dynamic Rotation { get; set; }

        public virtual dynamic Width { get; set; }

        public virtual dynamic Height { get; set; }

        public virtual dynamic Depth { get; set; }

        public virtual dynamic FluesCount { get; set; }

        public virtual dynamic FlueDimension { get; set; }

        public virtual dynamic WithVentilation { get; set; }

        public virtual dynamic UseSymbol { get; set; }

        public virtual dynamic SymbolFile { get; set; }

        public virtual dynamic FixedHeight { get; set; }
    }
}
