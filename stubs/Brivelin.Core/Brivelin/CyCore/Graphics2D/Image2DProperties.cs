// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>Properties of 2D images: those of a filled rectangle and the image file.</summary>
    [Serializable]
    public class Image2DProperties : Filled2DProperties
    {
        public Image2DProperties(Type objectType, int objectSubType, Filled2DType filled2DType) : base(objectType, objectSubType, filled2DType)
        {
        }
    }
}
