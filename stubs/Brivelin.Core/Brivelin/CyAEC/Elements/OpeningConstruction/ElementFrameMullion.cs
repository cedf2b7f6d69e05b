// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A vertical bar (post) of the frame.</summary>
    [Serializable]
    public class ElementFrameMullion : ElementFrame
    {
        public ElementFrameMullion(Frame frame) : base(frame)
        {
        }

        public override object Clone()
        {
            var clone = new ElementFrameMullion(Frame);
            clone.CopyValuesFrom(this);
            return clone;
        }
    }
}
