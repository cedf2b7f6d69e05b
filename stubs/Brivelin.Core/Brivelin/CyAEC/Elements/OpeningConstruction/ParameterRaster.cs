// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A dimension between raster nodes; it sets the fields it spans (Raster.ApplyParameters).</summary>
    [Serializable]
    public class ParameterRaster : Parameter
    {
        public ParameterRaster(Construction construction, string name, int node0X, int node0Y, int node1X, int node1Y, int node2X, int node2Y, double length, double distance)
            : base(construction, name, node0X, node0Y, node1X, node1Y, node2X, node2Y, length, distance)
        {
        }

        /// <summary>A dimension between two nodes on the given side, measuring the raster between them.</summary>
        public ParameterRaster(Construction construction, string name, int node0X, int node0Y, int node1X, int node1Y, int side, double distance)
            : base(construction, name, node0X, node0Y, node1X, node1Y, -1, -1, 0.0, distance)
        {
            Side = side;
            if (HasValidRasterNodes)
                Length = CreateBaseLine().Length;
        }

        /// <summary>The side of the construction the dimension lies on.</summary>
        public int Side { get; private set; }
    }
}
