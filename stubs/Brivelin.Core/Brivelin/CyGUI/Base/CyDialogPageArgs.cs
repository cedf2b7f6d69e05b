// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public class CyDialogPageArgs : EventArgs
	{
		public virtual dynamic PageDialog { get; set; }

		public virtual dynamic ParentPageNode { get; set; }

		public virtual dynamic PageContainer { get; set; }
	}
}
