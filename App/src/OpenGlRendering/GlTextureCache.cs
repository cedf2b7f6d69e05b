using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Tao.OpenGl;
using Brivelin.CyVisu.Public;

namespace OpenGlRendering
{
    /// <summary>The GL textures of textures and normal maps, uploaded on first use.</summary>
    internal class GlTextureCache
    {
        private readonly Dictionary<ITexture, int> textures = new Dictionary<ITexture, int>();

        /// <summary>The GL texture of the texture; -1 when it has no image.</summary>
        public int TextureToGL(ITexture texture)
        {
            int id;
            if (textures.TryGetValue(texture, out id))
                return id;
            if (texture.Image == null)
                return -1;

            Bitmap image = texture.Image;
            byte[] pixels = new byte[image.Width * image.Height * 4];
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int row = 0; row < image.Height; row++)
                Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * image.Width * 4, image.Width * 4);
            image.UnlockBits(data);

            int[] ids = new int[1];
            Gl.glGenTextures(1, ids);
            Gl.glBindTexture(Gl.GL_TEXTURE_2D, ids[0]);
            Gl.glTexImage2D(Gl.GL_TEXTURE_2D, 0, Gl.GL_RGBA, image.Width, image.Height, 0, Gl.GL_BGRA, Gl.GL_UNSIGNED_BYTE, pixels);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_LINEAR);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_S, Gl.GL_REPEAT);
            Gl.glTexParameteri(Gl.GL_TEXTURE_2D, Gl.GL_TEXTURE_WRAP_T, Gl.GL_REPEAT);
            textures[texture] = ids[0];
            return ids[0];
        }

        /// <summary>The GL texture of a normal map (its red, green and blue hold x, y and z).</summary>
        public int NormalMapToGL(ITexture normalMap)
        {
            return TextureToGL(normalMap);
        }
    }
}
