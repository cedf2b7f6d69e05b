// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// The kinds of files that the IO registry has loaders and writers for.
	/// </summary>
	public enum CyFileType
	{
		Cyy,
		/// <summary>The symbol file is the Cyy file.</summary>
		SymbolsFile = Cyy,
		Graphics2D
	}
}
