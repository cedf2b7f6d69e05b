// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Dialog data that keeps its defaults in the configuration.
	/// </summary>
	public interface ICyDialogDefaultsProvider
	{
		bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs);

		bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs);
	}
}
