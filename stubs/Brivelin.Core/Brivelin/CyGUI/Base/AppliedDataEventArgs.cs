// Stand-in for the program's missing core framework.
using System;
using System.Collections.Generic;

namespace Brivelin.CyGUI.Base
{
	public class AppliedDataEventArgs : EventArgs
	{
		public virtual dynamic DataObjects { get; set; }
	}
}
