// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.Chimney
{
    /// <summary>The properties of a chimney.</summary>
    [Serializable]
    public class BaseChimneyProperties : AECProperties
    {
        public BaseChimneyProperties(bool readDefaults) : base(typeof(BaseChimney), 0)
        {
            // A new chimney's cross section.
            Width = Depth = 0.5;
        }

        public BaseChimneyProperties() : this(false)
        {
        }

        public virtual double Rotation { get; set; }

        public virtual double Width { get; set; }

        public virtual double Height { get; set; }

        public virtual double Depth { get; set; }

        public virtual int FluesCount { get; set; }

        public virtual double FlueDimension { get; set; }

        public virtual bool WithVentilation { get; set; }

        public virtual bool UseSymbol { get; set; }

        public virtual string SymbolFile { get; set; }

        public virtual bool FixedHeight { get; set; }
    }
}
