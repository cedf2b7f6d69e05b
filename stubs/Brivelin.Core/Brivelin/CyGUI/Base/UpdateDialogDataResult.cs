// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The outcome of moving data between a dialog and its model.
	/// </summary>
	public enum UpdateDialogDataResult
	{
		None,
		Continue,
		ValidationSuccess,
		ValidationFailed,
		NoChanges,
		DataChanged,
		DialogRefreshed,
		Error
	}
}
