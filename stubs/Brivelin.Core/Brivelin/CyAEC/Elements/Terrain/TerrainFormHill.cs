// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A hill over a rectangle: the terrain rises to its height in the middle, a sine bump falling to 0 at the edges.</summary>
    [Serializable]
    public class TerrainFormHill : BaseTerrainShaper
    {
        public TerrainFormHill(Document document, TerrainFormHillProperties props) : base(document, props)
        {
        }

        protected TerrainFormHill(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormHillProperties Props
        {
            get { return (TerrainFormHillProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            var r = Props.Rect;
            double u = r.width > 0 ? (point.x - r.origin.x) / r.width : -1, v = r.height > 0 ? (point.y - r.origin.y) / r.height : -1;
            if (u < -1e-9 || u > 1 + 1e-9 || v < -1e-9 || v > 1 + 1e-9)
                return double.NaN;
            return Props.Height * Math.Sin(Math.PI * u) * Math.Sin(Math.PI * v);
        }

        public override List<Vertex3> HeightPoints
        {
            get
            {
                return GridPoints(Props.Rect, 5);
            }
        }
    }
}
