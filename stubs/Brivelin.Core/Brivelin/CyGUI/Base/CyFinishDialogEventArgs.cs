// Stand-in for the program's missing core framework.
using System;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Passed to a dialog when a closing button is pressed; Cancel keeps the dialog open.
	/// </summary>
	public class CyFinishDialogEventArgs : EventArgs
	{
		public CyFinishDialogEventArgs(DialogResult result)
		{
			this.Result = result;
		}

		public DialogResult Result { get; private set; }

		public bool Cancel { get; set; }
	}
}
