// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
    /// <summary>A dimension parameter of a construction between two raster points.</summary>
    public class ParameterRaster : Parameter
    {
        public ParameterRaster(Construction construction, string name, double x1, double y1, double x2, double y2, int side, double offset)
        {
            Construction = construction;
            Name = name;
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
            Side = side;
            Offset = offset;
        }

        public Construction Construction { get; }

        public string Name { get; }

        public double X1 { get; }

        public double Y1 { get; }

        public double X2 { get; }

        public double Y2 { get; }

        public int Side { get; }

        /// <summary>How far the dimension line lies from the construction.</summary>
        public double Offset { get; }
    }
}
