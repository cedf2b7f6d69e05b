// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A terrain path.</summary>
    [Serializable]
    public class TerrainElementPath : BaseTerrainElement
    {
        public TerrainElementPath(Document document, TerrainElementPathProperties props) : base(document, props)
        {
        }

        protected TerrainElementPath(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainElementPathProperties Props
        {
            get { return (TerrainElementPathProperties)ElementProps; }
        }

        protected override bool IsAlongLine
        {
            get { return true; }
        }
    }
}
