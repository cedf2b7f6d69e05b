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
		NotUpdated = None,
		Ignored = None,
		Null = None,
		Continue,
		DataToDialog,
		Updated = DataToDialog,
		DialogUpdated = DataToDialog,
		Success,
		DialogToData,
		UpdatedFromDialog = DialogToData,
		Success_Redraw,
		Failure,
		Failed = Failure,
		GetDataErrorOccurred,
		ValidationSuccess,
		ValidationFailed,
		NoChanges,
		DataChanged,
		DialogRefreshed,
		Error,
		/// <summary>Flags added to a result: the wizard may go on, or back.</summary>
		AllowNext = 1024,
		AllowBack = 2048,
		Changed,
		Canceled,
		Invalid,
		UpToDate,
		NONE,
		NOK,
		DATA_2_CONTROLS,
		CONTROLS_2_DATA,
		Nothing,
		Close,
		Closed,
		DataWritten,
		DataRead,
		INVALID_DIALOG_DATA,
		DIALOG_DATA_UPDATED,
		DATA_OBJECT_UPDATED,
		SuccessfulData,
		SuccessfulDialog,
		DialogAll,
		DialogNotInitialized,
		Successful,
		InvalidDialogData
}
}
