// Stand-in for the program's missing core framework.
using System;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Passed to a dialog when it initialises, before it is shown.
	/// </summary>
	public class CyInitDialogEventArgs : EventArgs
	{
	}
}
