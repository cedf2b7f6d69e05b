// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>An element laid into the terrain (bed, path, water ...).</summary>
    [Serializable]
    public class BaseTerrainElement : BaseObject
    {
        public BaseTerrainElement()
        {
        }

        public BaseTerrainElement(Document document) : base(document)
        {
        }

        protected BaseTerrainElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
