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
            return Props.Height * Bump(Props.Rect, point);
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
