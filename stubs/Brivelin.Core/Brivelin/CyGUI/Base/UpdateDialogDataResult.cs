// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The outcome of moving data between a dialog and its model.
	/// </summary>
	[System.Flags]
	public enum UpdateDialogDataResult
	{
		None = 0,
		Continue = 1,
		ValidationSuccess = 2,
		Success = ValidationSuccess,
		ValidationFailed = 4,
		Failure = ValidationFailed,
		AllowNext = 8,
		AllowBack = 16
	}
}
