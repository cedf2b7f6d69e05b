// Stand-in for the program's missing core framework.
namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// The outcome of moving data between a dialog and its model.
	/// </summary>
	public enum UpdateDialogDataResult
	{
		None,
		NoChange = None,
		UpdateNotNecessary = None,
		NotUpdated = None,
		Ignored = None,
		Nothing = None,
		CancelUpdate = None,
		Null = None,
		Continue,
		DataToDialog,
		Updated = DataToDialog,
		DataValid = DataToDialog,
		UpdateControlValues = DataToDialog,
		UpdateFromData = DataToDialog,
		DialogUpdated = DataToDialog,
		Success,
		Successful = Success,
		DialogToData,
		UpdatedFromDialog = DialogToData,
		DataUpdated = DialogToData,
		UpdateDataValues = DialogToData,
		UpdateFromDialog = DialogToData,
		Success_Redraw,
		Failure,
		Failed = Failure,
		DataNotCompatible = Failure,
		DataInvalid = Failure,
		ParameterError = Failure,
		NoSource = Failure,
		GetDataErrorOccurred,
		ValidationSuccess,
		ValidationFailed,
		NoChanges,
		DataChanged,
		DialogRefreshed,
		Error,
		/// <summary>Flags added to a result: the wizard may go on, or back.</summary>
		AllowNext = 1024,
		AllowBack = 2048
	}
}
