// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A node of a construction's raster: a point of the construction's plane.</summary>
    public class RasterNode
    {
        public RasterNode(double nodeX, double nodeY)
        {
            NodeX = nodeX;
            NodeY = nodeY;
        }

        public RasterNode(RasterNode source) : this(source.NodeX, source.NodeY)
        {
        }

        public double NodeX { get; set; }

        public double NodeY { get; set; }
    }
}
