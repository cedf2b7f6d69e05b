// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>An element (post, transom, ...) of a window construction: a bar between its two edges.</summary>
    [Serializable]
    public abstract class ElementBase : ICloneable
    {
        /// <summary>The width of a bar's profile when the construction names none.</summary>
        public const double DefaultBarWidth = 0.08;

        public string Name { get; set; }

        /// <summary>The two long edges of the bar.</summary>
        public Line2 Edge1 { get; } = new Line2(0, 0, 0, 0);

        public Line2 Edge2 { get; } = new Line2(0, 0, 0, 0);

        public bool IsComputed { get; protected set; }

        /// <summary>Computes the edges from the element's position; false when it has none.</summary>
        public abstract bool Compute();

        public virtual string GetTypeName()
        {
            return GetType().Name;
        }

        /// <summary>The bar's outline, grown by the offset on each side.</summary>
        public virtual Poly2 CreateOutlinePoly2(double offset)
        {
            Line2 edge1 = offset == 0 ? Edge1 : Edge1.CreateParallel(-offset);
            Line2 edge2 = offset == 0 ? Edge2 : Edge2.CreateParallel(offset);
            return new Poly2(new[] { new Vector2(edge1.p1), new Vector2(edge1.p2), new Vector2(edge2.p2), new Vector2(edge2.p1) });
        }

        /// <summary>The outlines of the bar's solid, in the plane.</summary>
        public virtual Poly3List CreateSolidOutlines(Brivelin.CyMath.Util.PlaneType plane)
        {
            var list = new Poly3List();
            if (IsComputed)
                list.Add(ElementShape.ToPoly3(CreateOutlinePoly2(0)));
            return list;
        }

        public virtual void CopyValuesFrom(ElementBase source)
        {
            Name = source.Name;
            Edge1.CopyValuesFrom(source.Edge1);
            Edge2.CopyValuesFrom(source.Edge2);
            IsComputed = source.IsComputed;
        }

        public void CopyValuesTo(ElementBase destination)
        {
            destination.CopyValuesFrom(this);
        }

        public abstract void ReconstructReferences(Frame frame);

        public abstract object Clone();
    }
}
