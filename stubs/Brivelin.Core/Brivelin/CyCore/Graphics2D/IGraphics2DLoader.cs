// Stand-in for the program's missing core framework.
using Brivelin.CyCore.V2D;
using Brivelin.CyUtil.IO;

namespace Brivelin.CyCore.Graphics2D
{
	/// <summary>
	/// A loader of 2D drawings.
	/// </summary>
	public interface IGraphics2DLoader : IFileLoader
	{
		/// <summary>The 2D objects of the file, or null.</summary>
		new V2DObjectList Load(string fileName);
	}
}
