// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public class AddDialogPagesEventArgs : EventArgs
	{
		public AddDialogPagesEventArgs()
		{
		}

		public AddDialogPagesEventArgs(CyDialogPageArgs args)
		{
		}
	}
}
