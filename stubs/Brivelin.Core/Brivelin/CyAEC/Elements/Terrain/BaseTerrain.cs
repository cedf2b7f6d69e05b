// Stand-in for the program's missing core framework.
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
    /// <summary>The terrain of an estate.</summary>
    [Serializable]
    public class BaseTerrain : BaseObject
    {
        public BaseTerrain()
        {
        }

        public BaseTerrain(Document document) : base(document)
        {
        }

        protected BaseTerrain(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>The terrain's body and its volume; building the body needs the solid kernel's terrain mesh, so there is none.</summary>
        public virtual Brivelin.CyCore.Quantities.VolumeResult GetVolumeResult(object[] args)
        {
            return null;
        }
    }
}
