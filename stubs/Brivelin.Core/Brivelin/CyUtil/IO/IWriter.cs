// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// A writer registered for a file type.
	/// </summary>
	public interface IWriter
	{
	}
}
