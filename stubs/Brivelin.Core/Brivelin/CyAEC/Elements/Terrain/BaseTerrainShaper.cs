// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>A form that shapes the terrain (hill, hollow, slope ...).</summary>
    [Serializable]
    public class BaseTerrainShaper : BaseObject
    {
        public BaseTerrainShaper()
        {
        }

        public BaseTerrainShaper(Document document) : base(document)
        {
        }

        protected BaseTerrainShaper(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
