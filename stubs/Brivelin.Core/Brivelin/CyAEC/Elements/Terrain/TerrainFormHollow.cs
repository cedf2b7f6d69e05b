// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A hollow in a rectangle: the terrain sinks by its height in the middle, a sine dip rising to 0 at the edges.</summary>
    [Serializable]
    public class TerrainFormHollow : BaseTerrainShaper
    {
        public TerrainFormHollow(Document document, TerrainFormHollowProperties props) : base(document, props)
        {
        }

        protected TerrainFormHollow(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormHollowProperties Props
        {
            get { return (TerrainFormHollowProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            return -Props.Height * Bump(Props.Rect, point);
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
