// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The filling (glass, panel) of a casement and the bars laid over it.</summary>
    [Serializable]
    public class Filling
    {
        public ElementShape Shape { get; private set; } = new ElementShape();

        public BarArrangement BarArrangement { get; private set; } = new BarArrangement();

        public Filling Clone()
        {
            var clone = new Filling();
            clone.Shape.CopyValuesFrom(Shape);
            clone.BarArrangement.CopyResultsFrom(BarArrangement);
            return clone;
        }
    }
}
