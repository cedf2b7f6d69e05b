// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A horizontal bar (transom) of the frame.</summary>
    [Serializable]
    public class ElementFrameTransom : ElementFrame
    {
        public ElementFrameTransom(Frame frame) : base(frame)
        {
        }

        public override object Clone()
        {
            var clone = new ElementFrameTransom(Frame);
            clone.CopyValuesFrom(this);
            return clone;
        }
    }
}
