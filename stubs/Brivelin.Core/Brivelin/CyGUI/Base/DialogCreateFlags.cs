// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// What a <see cref="CyDialog"/> creates besides its content and its OK and Cancel buttons.
	/// </summary>
	[Flags]
	public enum DialogCreateFlags
	{
		None = 0,
		StdButtons = 1,
		Apply = 2,
		OK = 4,
		HelpButton = 8,
		StatusBar = 16,
		OKButton = OK,
		OkButton = OK,
		Ok = OK,
		AddButtonOK = OK,
		ApplyButton = Apply,
		APPLY = Apply,
		Cancel = 32,
		CANCEL = Cancel,
		CancelButton = Cancel,
		AddButtonCancel = Cancel,
		EscapeButton = Cancel,
		CancelHelpButton = Cancel | HelpButton,
		OWNERCENTER = 64,
		DefaultToSubPages = 128,
		AttributesPage = 256,
		DesignerPage = 512,
		PreviewPage = 1024,
		Sizeable = 2048,
		SizeBox = Sizeable,
		Dialog = 4096,
		IsFullDialog = Dialog,
		EditBox = 8192,
		IconLargeColor = 16384,
		SetupButton = 32768
	}
}
