// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A terrain bed.</summary>
    [Serializable]
    public class TerrainElementBed : BaseTerrainElement
    {
        public TerrainElementBed(Document document, TerrainElementBedProperties props) : base(document, props)
        {
        }

        protected TerrainElementBed(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainElementBedProperties Props
        {
            get { return (TerrainElementBedProperties)ElementProps; }
        }

    }
}
