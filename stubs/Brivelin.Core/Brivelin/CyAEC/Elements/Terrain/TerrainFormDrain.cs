// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A drain along a line: the terrain sinks by its height on the line, rising to 0 at half its width beside it.</summary>
    [Serializable]
    public class TerrainFormDrain : BaseTerrainShaper
    {
        public TerrainFormDrain(Document document, TerrainFormDrainProperties props) : base(document, props)
        {
        }

        protected TerrainFormDrain(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormDrainProperties Props
        {
            get { return (TerrainFormDrainProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            return -Props.Height * Band(Props.Line, Props.Width, point);
        }

        public override List<Vertex3> HeightPoints
        {
            get
            {
                return BandPoints(Props.Line, Props.Width);
            }
        }
    }
}
