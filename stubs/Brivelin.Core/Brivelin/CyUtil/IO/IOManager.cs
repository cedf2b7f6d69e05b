// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// The program's file IO: the registry of loaders and writers by file type.
	/// </summary>
	public static class IOManager
	{
		private static readonly IORegistry registry = new IORegistry();

		public static IORegistry IORegistry
		{
			get { return registry; }
		}
	}
}
