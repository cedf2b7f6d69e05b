// Stand-in for the program's missing core framework.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneGraph
{
	/// <summary>A texture over a bitmap.</summary>
	[Serializable]
	public class Texture : ITexture
	{
		public Texture(Bitmap image)
		{
			Image = image;
		}

		public Bitmap Image { get; private set; }

		public bool AlphaChannel { get { return Image != null && Image.PixelFormat == PixelFormat.Format32bppArgb; } }
	}
}
