using System;

using Tao.OpenGl;

namespace OpenGlRendering
{
    /// <summary>What the current GL context can do.</summary>
    internal class GlCapabilities
    {
        /// <summary>True once read from a context.</summary>
        public bool Read { get; private set; }

        /// <summary>Frame buffer objects, float textures and GLSL (OpenGL 3.0 or later).</summary>
        public bool CanDoShadowMapping { get; private set; }

        public void ReadFromContext()
        {
            string version = Gl.glGetString(Gl.GL_VERSION) ?? "";
            int major;
            CanDoShadowMapping = version.Length > 0 && int.TryParse(version.Substring(0, 1), out major) && major >= 3;
            Read = true;
        }
    }
}
