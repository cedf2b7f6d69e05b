// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// The kind of a log entry.
	/// </summary>
	public enum LoggingType
	{
		Debug,
		Information,
		Warning,
		Error,
		Exception,
		Fatal,
		ErrorDialog,
		Development,
		CONSOLE,
		DEBUGGING,
		ERROR = Error
	}
}
