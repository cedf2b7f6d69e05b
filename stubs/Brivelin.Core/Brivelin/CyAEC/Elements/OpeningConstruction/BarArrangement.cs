// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>The bars laid over a casement's filling, and their computed outlines.</summary>
    [Serializable]
    public class BarArrangement
    {
        /// <summary>Whether the bars' outlines were computed.</summary>
        public bool IsComputed { get; set; }

        public List<Poly2> BarContours { get; } = new List<Poly2>();

        public List<Line2> BarEdges { get; } = new List<Line2>();

        /// <summary>Takes the computed outlines of the source.</summary>
        public void CopyResultsFrom(BarArrangement source)
        {
            IsComputed = source.IsComputed;
            BarContours.Clear();
            foreach (Poly2 contour in source.BarContours)
                BarContours.Add(new Poly2(contour));
            BarEdges.Clear();
            foreach (Line2 edge in source.BarEdges)
                BarEdges.Add(new Line2(edge));
        }
    }
}
