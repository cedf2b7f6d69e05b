// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Raised when a dialog finishes; setting Cancel keeps it open.
	/// </summary>
	public class CyFinishDialogEventArgs : EventArgs
	{
		public CyFinishDialogEventArgs(DialogResult result)
		{
			Result = result;
		}

		public DialogResult Result { get; private set; }

		public bool Cancel { get; set; }
	}
}
