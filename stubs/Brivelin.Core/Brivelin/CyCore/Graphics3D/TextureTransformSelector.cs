// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyCore.Graphics3D
{
    /// <summary>Sets how a texture lies on a surface.</summary>
    public class TextureTransformSelector : UserControl
    {

    public virtual object TextureTransform { get; set; }

    public event EventHandler TextureTransformed;
    }
}
