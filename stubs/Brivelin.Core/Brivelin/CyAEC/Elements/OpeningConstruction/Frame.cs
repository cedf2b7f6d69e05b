// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The frame of a window construction: its outer shape and its elements (posts, transoms).</summary>
    [Serializable]
    public class Frame : FrameBase, ICloneable
    {
        [NonSerialized] private Construction parent;

        public Frame()
        {
        }

        public Frame(Construction construction)
        {
            parent = construction;
        }

        public Construction Parent
        {
            get { return parent; }
        }

        public ElementShape Shape { get; } = new ElementShape();

        public List<ElementBase> Elements { get; } = new List<ElementBase>();

        /// <summary>The outline of the frame in the plane.</summary>
        public Poly3List CreateSolidOutlines(Brivelin.CyMath.Util.PlaneType plane)
        {
            var list = new Poly3List();
            if (!Shape.IsEmpty)
                list.Add(ElementShape.ToPoly3(Shape.Contour));
            return list;
        }

        public void CopyValuesFrom(Frame source)
        {
            Shape.CopyValuesFrom(source.Shape);
            Profile = source.Profile;
        }

        public void ReconstructReferences(Construction construction)
        {
            parent = construction;
            foreach (ElementBase element in Elements)
                element.ReconstructReferences(this);
        }

        public object Clone()
        {
            var clone = new Frame(parent);
            clone.CopyValuesFrom(this);
            return clone;
        }
    }
}
