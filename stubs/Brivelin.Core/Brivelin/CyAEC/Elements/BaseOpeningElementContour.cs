// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements
{
    /// <summary>The outline of an opening element (hole, window, door): shapes placed from its origin.</summary>
    [Serializable]
    public class BaseOpeningElementContour
    {
        /// <summary>The origin the shapes are placed from.</summary>
        public virtual Vector2 Origin { get; set; } = new Vector2();

        /// <summary>The outlines, relative to the origin.</summary>
        public Poly2List Polygons { get; } = new Poly2List();

        /// <summary>A circle of the radius whose box starts at the origin.</summary>
        public virtual void AddCircle(double radius)
        {
            Poly2 circle = new Circle2(new Vector2(radius, radius), radius).Discretize(36);
            Polygons.Add(circle);
        }

        /// <summary>The polygon, given in the contour's own coordinates.</summary>
        public virtual void AddPoly(Poly2 poly)
        {
            Poly2 relative = new Poly2(poly);
            relative.Translate(-Origin.x, -Origin.y);
            Polygons.Add(relative);
        }

        /// <summary>A rectangle of the size from the origin.</summary>
        public virtual void AddRect(double width, double height)
        {
            Polygons.Add(new BBox2(0, 0, width, height).CreatePolygon());
        }

        /// <summary>The box of the outlines in the contour's own coordinates.</summary>
        public virtual BBox2 GetBBox()
        {
            BBox2 box = new BBox2();
            foreach (Poly2 poly in Polygons)
                foreach (Vector2 p in poly.Points)
                    box.Add(new Vector2(p.x + Origin.x, p.y + Origin.y));
            return box;
        }
    }
}
