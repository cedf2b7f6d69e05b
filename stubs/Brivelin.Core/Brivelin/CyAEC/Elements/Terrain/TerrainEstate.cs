// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>An estate: the plot of land the terrain lies on, by its outline.</summary>
    [Serializable]
    public class TerrainEstate : BaseTerrainElement
    {
        public TerrainEstate(Document document, TerrainEstateProperties props) : base(document, props)
        {
        }

        protected TerrainEstate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public TerrainEstateProperties Props
        {
            get { return (TerrainEstateProperties)ElementProps; }
        }

    }
}
