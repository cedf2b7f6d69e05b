// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A terrain water.</summary>
    [Serializable]
    public class TerrainElementWater : BaseTerrainElement
    {
        public TerrainElementWater(Document document, TerrainElementWaterProperties props) : base(document, props)
        {
        }

        protected TerrainElementWater(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>Still water (an outline; the water tool calls it Simple) or a river (a middle line: a polyline or a spline through it).</summary>
        public enum Style
        {
            Still,
            Simple = Still,
            River,
            Spline,
        }

        public TerrainElementWaterProperties Props
        {
            get { return (TerrainElementWaterProperties)ElementProps; }
        }

        protected override bool IsAlongLine
        {
            get { return Props.Style != Style.Still; }
        }
    }
}
