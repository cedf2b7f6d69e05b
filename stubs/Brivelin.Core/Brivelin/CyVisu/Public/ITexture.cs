// Stand-in for the program's missing core framework.
using System.Drawing;

namespace Brivelin.CyVisu.Public
{
	/// <summary>A texture image.</summary>
	public interface ITexture
	{
		Bitmap Image { get; }
		bool AlphaChannel { get; }
	}
}
