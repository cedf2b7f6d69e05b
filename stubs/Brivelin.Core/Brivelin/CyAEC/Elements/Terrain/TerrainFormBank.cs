// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A bank along a line: the terrain rises to its height on the line, falling to 0 at half its width beside it.</summary>
    [Serializable]
    public class TerrainFormBank : BaseTerrainShaper
    {
        public TerrainFormBank(Document document, TerrainFormBankProperties props) : base(document, props)
        {
        }

        protected TerrainFormBank(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainFormBankProperties Props
        {
            get { return (TerrainFormBankProperties)ShaperProps; }
        }

        public override double HeightAt(Vector2 point)
        {
            return Props.Height * Band(Props.Line, Props.Width, point);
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
