// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil.Configuration
{
	/// <summary>
	/// The kinds of configuration files the user's local storage holds.
	/// </summary>
	public enum CyConfigStorageType
	{
		UserConfigFile,
		AppConfigFile,
		AppCultureConfigFile
	}
}
