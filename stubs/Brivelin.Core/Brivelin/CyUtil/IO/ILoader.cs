// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// A loader registered for a file type; it names the file extensions that it reads.
	/// </summary>
	public interface ILoader
	{
		string[] Extensions { get; }
	}
}
