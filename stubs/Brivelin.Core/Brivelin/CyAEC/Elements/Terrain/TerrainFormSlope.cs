// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A slope over a rectangle: at its height along the edge it falls from, down to 0 at the opposite edge.</summary>
    [Serializable]
    public class TerrainFormSlope : BaseTerrainShaper
    {
        public TerrainFormSlope(Document document, TerrainFormSlopeProperties props) : base(document, props)
        {
        }

        protected TerrainFormSlope(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormSlopeProperties Props
        {
            get { return (TerrainFormSlopeProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            var r = Props.Rect;
            double u, v;
            if (!InRect(r, point, out u, out v))
                return double.NaN;
            Vector2 d = Props.Direction.Normalized();
            double extent = Math.Abs(d.x) * r.width + Math.Abs(d.y) * r.height;
            var centre = new Vector2(r.origin.x + r.width / 2, r.origin.y + r.height / 2);
            // Distance along the direction from the edge the slope falls from.
            double t = ((point.x - centre.x) * d.x + (point.y - centre.y) * d.y + extent / 2) / extent;
            return Props.Height * (1 - t);
        }

        public override List<Vertex3> HeightPoints
        {
            get
            {
                return GridPoints(Props.Rect, 2);
            }
        }
    }
}
