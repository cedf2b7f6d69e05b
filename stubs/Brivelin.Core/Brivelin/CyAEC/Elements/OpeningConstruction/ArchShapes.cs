// Stand-in for the program's missing core framework.
using System;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>Outlines of round and arched casements, as polygons.</summary>
    internal static class ArchShapes
    {
        private const int segments = 32;

        public static ElementShape Ellipse(double x1, double y1, double x2, double y2)
        {
            var contour = new Poly2();
            double cx = (x1 + x2) / 2, cy = (y1 + y2) / 2, rx = (x2 - x1) / 2, ry = (y2 - y1) / 2;
            for (int i = 0; i < segments; i++)
            {
                double angle = 2 * Math.PI * i / segments;
                contour.AddPoint(cx + rx * Math.Cos(angle), cy + ry * Math.Sin(angle));
            }
            return new ElementShape(contour);
        }

        /// <summary>
        /// A box whose top is an arch: a round arch rises by half the width (a half arch by the whole width),
        /// a pointed arch meets in a point; the arch never rises above the box.
        /// </summary>
        public static ElementShape Arch(double x1, double y1, double x2, double y2, ArchType archType, bool half)
        {
            double width = x2 - x1;
            double rise = Math.Min(half ? width : width / 2, y2 - y1);
            double springing = y2 - rise;
            double cx = half ? x1 : (x1 + x2) / 2, rx = half ? width : width / 2;
            double end = half ? Math.PI / 2 : Math.PI;
            var contour = new Poly2();
            contour.AddPoint(x1, y1);
            contour.AddPoint(x2, y1);
            if (archType == ArchType.Pointed)
            {
                contour.AddPoint(x2, springing);
                contour.AddPoint(cx, y2);
                if (!half)
                    contour.AddPoint(x1, springing);
            }
            else
                for (int i = 0; i <= segments; i++)
                {
                    double angle = end * i / segments;
                    contour.AddPoint(cx + rx * Math.Cos(angle), springing + rise * Math.Sin(angle));
                }
            if (half && springing > y1)
                contour.AddPoint(x1, y2);
            return new ElementShape(contour);
        }
    }
}
