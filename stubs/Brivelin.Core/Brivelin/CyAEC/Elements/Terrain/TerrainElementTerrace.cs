// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A terrain terrace.</summary>
    [Serializable]
    public class TerrainElementTerrace : BaseTerrainElement
    {
        public TerrainElementTerrace(Document document, TerrainElementTerraceProperties props) : base(document, props)
        {
        }

        protected TerrainElementTerrace(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainElementTerraceProperties Props
        {
            get { return (TerrainElementTerraceProperties)ElementProps; }
        }

    }
}
