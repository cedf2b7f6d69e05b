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
		OkButton = OK,
		HelpButton = 8,
		StatusBar = 16,
		CancelButton = 32
	}
}
