using System;
using System.Runtime.Serialization;

namespace Brivelin.PlugIns.SolarPlants.Flat.Internals
{
    /// <summary>
    /// The grid of a solar area: fields of the module size laid from the grid's origin along its
    /// directions over the area's contour.
    /// </summary>
    [Serializable]
    public abstract class Grid : ICloneable, ISerializable
    {
        protected Grid(SolarAreaProperties props)
        {
        }

        protected Grid(Grid source)
        {
        }

        protected Grid(SerializationInfo info, StreamingContext context)
        {
        }

        public abstract object Clone();

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
