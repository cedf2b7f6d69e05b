// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// How much the core logs.
	/// </summary>
	public enum LoggingLevelType
	{
		None,
		Error,
		Warning,
		Information,
		Debug
	}
}
