// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>How a texture lies on a surface (the renderer's; the stand-in keeps none of its values).</summary>
    [Serializable]
    public class TextureTransform
    {
    }
}
