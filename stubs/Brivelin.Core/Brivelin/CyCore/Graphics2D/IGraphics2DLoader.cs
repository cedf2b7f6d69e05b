// Stand-in for the program's missing core framework.
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>
	/// A loader of 2D drawings.
	/// </summary>
	public interface IGraphics2DLoader : IFileLoader
	{
	}
}
