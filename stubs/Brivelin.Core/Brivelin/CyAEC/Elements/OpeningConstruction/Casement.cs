// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A casement of a window construction: a sash over the raster's nodes, its profile and filling.</summary>
    [Serializable]
    public abstract class Casement : ICloneable
    {
        [NonSerialized] private Construction parent;

        protected Casement(Construction construction)
        {
            parent = construction;
            Raster raster = construction == null ? null : construction.Raster;
            NodeLeftBottom = new RasterNode(raster, 0, 0);
            NodeRightTop = new RasterNode(raster, 0, 0);
            Filling = new Filling();
            if (construction != null && construction.Profiles.Count > 0)
                Profile = construction.Profiles[0];
        }

        public string Name { get; set; }

        public Construction Parent
        {
            get { return parent; }
        }

        public Profile Profile { get; private set; }

        /// <summary>Whether the casement has a frame of its profile (else only its filling).</summary>
        public bool CreateFrame { get; set; } = true;

        public double Overlap { get; set; }

        public double DepthOffset { get; set; }

        public RasterNode NodeLeftBottom { get; private set; }

        public RasterNode NodeRightTop { get; private set; }

        /// <summary>The casement's outer outline.</summary>
        public ElementShape Shape { get; private set; } = new ElementShape();

        public Filling Filling { get; set; }

        /// <summary>The casement's own elements (bars).</summary>
        public List<ElementBase> Elements { get; private set; } = new List<ElementBase>();

        public void SetProfile(Profile profile)
        {
            Profile = profile;
        }

        /// <summary>The width of the casement's profile (the construction's default bar width without one).</summary>
        public double ProfileWidth
        {
            get { return Profile != null && Profile.Width > 0 ? Profile.Width : ElementBase.DefaultBarWidth; }
        }

        /// <summary>Computes the outline between the nodes and the filling inside the profile.</summary>
        public bool Compute()
        {
            if (!NodeLeftBottom.IsValid || !NodeRightTop.IsValid)
                return false;
            Vector2 p1 = NodeLeftBottom.Position, p2 = NodeRightTop.Position;
            Shape.CopyValuesFrom(CreateShape(p1.X - Overlap, p1.Y - Overlap, p2.X + Overlap, p2.Y + Overlap));
            if (Filling != null)
                Filling.Shape.CopyValuesFrom(CreateShape(p1.X + ProfileWidth, p1.Y + ProfileWidth, p2.X - ProfileWidth, p2.Y - ProfileWidth));
            return true;
        }

        /// <summary>The outline of the casement's form in the box.</summary>
        protected virtual ElementShape CreateShape(double x1, double y1, double x2, double y2)
        {
            var shape = new ElementShape();
            shape.SetRectangle(x1, y1, x2, y2);
            return shape;
        }

        /// <summary>The inner outline of the casement (that of its filling).</summary>
        public Poly2 CreateInnerContour()
        {
            return Filling == null ? new Poly2(Shape.Contour) : new Poly2(Filling.Shape.Contour);
        }

        /// <summary>The outline of the casement in the plane.</summary>
        public Poly3List CreateSolidOutlines(Brivelin.CyMath.Util.PlaneType plane)
        {
            var list = new Poly3List();
            if (!Shape.IsEmpty)
                list.Add(ElementShape.ToPoly3(Shape.Contour));
            return list;
        }

        /// <summary>The lines of the symbol that shows how the casement opens (none for a fixed casement).</summary>
        public virtual Line2List CreateTypeSymbol()
        {
            return new Line2List();
        }

        public virtual string GetTypeName()
        {
            return GetType().Name;
        }

        public void CopyValuesFrom(Casement source)
        {
            Name = source.Name;
            Profile = source.Profile;
            Overlap = source.Overlap;
            CreateFrame = source.CreateFrame;
            DepthOffset = source.DepthOffset;
            NodeLeftBottom.CopyValuesFrom(source.NodeLeftBottom);
            NodeRightTop.CopyValuesFrom(source.NodeRightTop);
            Shape.CopyValuesFrom(source.Shape);
            Filling = source.Filling == null ? null : source.Filling.Clone();
            Elements.Clear();
            foreach (ElementBase element in source.Elements)
                Elements.Add((ElementBase)element.Clone());
        }

        public void CopyValuesTo(Casement destination)
        {
            destination.CopyValuesFrom(this);
        }

        public void ReconstructReferences(Construction construction)
        {
            parent = construction;
            NodeLeftBottom.Raster = construction.Raster;
            NodeRightTop.Raster = construction.Raster;
        }

        public object Clone()
        {
            var clone = (Casement)MemberwiseClone();
            clone.NodeLeftBottom = new RasterNode();
            clone.NodeRightTop = new RasterNode();
            clone.Shape = new ElementShape();
            clone.Elements = new List<ElementBase>();
            clone.CopyValuesFrom(this);
            return clone;
        }
    }
}
