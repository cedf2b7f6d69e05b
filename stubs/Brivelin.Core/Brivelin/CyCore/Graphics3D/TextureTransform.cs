// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>How a texture lies on a surface: offset, scale and rotation.</summary>
    [Serializable]
    public class TextureTransform
    {
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double Angle { get; set; }
    }
}
